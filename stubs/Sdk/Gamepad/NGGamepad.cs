// Stand-in for the NGGame (Niuwa) gamepad SDK (NGGamepad): no pads are attached to this host.
using UnityEngine;

/// <summary>
/// The pad service. It would send pad events to the named object's onKeyDown/onKeyUp/... methods
/// while a listener is set; this host has no pads, so the pad list is empty, no key is down and no
/// event is ever sent. The settings given are kept.
/// </summary>
public class NGGamepad
{
    readonly string listenerObject;
    bool listening;
    int mfiEnabled;
    int vibrateController;
    float vibrateLeft, vibrateRight;

    public NGGamepad(string gameObjectName)
    {
        listenerObject = gameObjectName;
    }

    public void setListener()
    {
        listening = true;
        Debug.Log("[NGGamepad] listening for " + listenerObject + " (no pads on this host)");
    }

    public void removeListener()
    {
        listening = false;
    }

    public void enableMFI(int enable)
    {
        mfiEnabled = enable;
    }

    public void setVibrate(int controllerId, float left, float right)
    {
        vibrateController = controllerId;
        vibrateLeft = left;
        vibrateRight = right;
    }

    public AndroidJavaObject[] getPadList()
    {
        return new AndroidJavaObject[0];
    }

    public bool isKeyDown(int controllerId, int[] keyCodes)
    {
        return false;
    }
}
