/*
 * Declares an empty UIWindow subclass and two empty classes with no base.
 */
using UnityEngine;

public class UIRoom : UIWindow
{

}

public class RoomItem
{

}
public class ProductItem
{

}
