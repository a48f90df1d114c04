/*
 * Declares three UI types, none with members of its own.
 */
using UnityEngine;

public class Collect_Items : UIWindow
{
}
public class ItemCollectGoods : MonoBehaviour
{
}

public class UICollectGoods : UIWindow
{
}
