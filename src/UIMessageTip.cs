/*
 * Provides message-tip entry points on a UIWindow: five IntData overloads plus ShowTradeInvide,
 * ShowTeamInvide and SetBox. Each of them ignores its arguments. When LOG.LogError is true it
 * writes a fixed error message to the Unity log, and it changes no UI state.
 */
using UnityEngine;

public class UIMessageTip : UIWindow
{
    /// <summary>
    /// The root argument is not read, and the call has no effect unless error logging is on.
    /// </summary>
    public void IntData(bool bTip, int type, UIController root)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }

    public void IntData(bool bTip, int type, string str, UIController root)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }

    public void IntData(bool bTip, int type)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }

    public void IntData(bool bTip, int type, string str)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }

    public void IntData(bool bTip, int type, string str, float time)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }


    public void ShowTradeInvide()
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }

    public void ShowTeamInvide()
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }
    public void SetBox(int scriptid, int boxtype)
    {
        if (LOG.LogError)
        {
            Debug.LogError("TODO ........................");
        }
    }
}
