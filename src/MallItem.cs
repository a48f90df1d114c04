/*
 * Window type derived from UIWindow that declares no members of its own.
 */
using UnityEngine;



public class MallItem : UIWindow
{

}
