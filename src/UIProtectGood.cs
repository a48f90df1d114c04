/*
 * Declares a UIWindow subclass that adds no members of its own.
 */
using UnityEngine;

public class UIProtectGood : UIWindow
{
}
