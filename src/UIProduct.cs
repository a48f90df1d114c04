/*
 * Declares two empty UIWindow subclasses and one empty class with no base.
 */
using UnityEngine;

public class UIShare : UIWindow
{
}
public class UIPresentGem
{
}
public class UIPractice : UIWindow
{
}
