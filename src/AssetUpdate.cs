/*
 * An empty UIWindow subclass; it declares no members of its own.
 */
using UnityEngine;

public class AssetUpdate : UIWindow
{

}
