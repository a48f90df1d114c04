/*
 * Declares an empty window type that adds nothing beyond its base UIWindow.
 */
using UnityEngine;

public class UIActiveRoom : UIWindow
{
    public UIActiveRoom()
    {
    }
}
