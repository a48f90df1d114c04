/*
 * UIWindow subclass whose single OpenByMsg method has an empty body.
 */
using UnityEngine;

public class UIAttackValueShow : UIWindow
{
    public void OpenByMsg(MSGS2C_GETFIGHTPOWER msg)
    {
    }
}
