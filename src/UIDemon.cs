/*
 * Declares a window and a behaviour type, neither with members of its own.
 */
using UnityEngine;

public class UIDemon : UIWindow
{



}

public class UIDemonGoods : MonoBehaviour
{

}
