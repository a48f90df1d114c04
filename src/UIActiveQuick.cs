/*
 * Declares an empty UIWindow subclass that adds no members of its own.
 */
using UnityEngine;

public class UIActiveQuick : UIWindow
{
}
