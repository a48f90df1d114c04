/*
 * Declares a UIWindow subclass that adds no members; it gets all its behaviour from UIWindow.
 */
using UnityEngine;

public class UILogItem : UIWindow
{
}
