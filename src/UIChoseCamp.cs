/*
 * Camp-choice prompt. Show stores the script ID and places or hides a recommendation marker.
 * Clicking a camp button sends that choice with the script ID over the game network, then destroys
 * the window.
 */
using UnityEngine;

public class UIChoseCamp : UIWindow
{

    int scriptID;
    public void Show(int sID, bool show, int commend)
    {
        base.Show();
        scriptID = sID;
        Transform T = base.transform.FindChild("ObjRecommend");
        // A value of 1 or 2 places the marker at one of two fixed spots; any other value hides it.
        if (commend == 1)
        {
            T.localPosition = new Vector3(64f, 10f, -15f);
        }
        else if (commend == 2)
        {
            T.localPosition = new Vector3(-381f, 10f, -15f);
        }
        else
        {
            T.gameObject.SetActive(false);
        }
    }
    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (name)
        {
            case "Camp_01":
                // Button names do not map to reply values in order: Camp_01 sends 2 and Camp_02
                // sends 1.
                SendMsg(2);
                break;
            case "Camp_02":
                SendMsg(1);
                break;
            case "Camp_03":
                SendMsg(3);
                break;
            default:
                break;
        }
    }
    void SendMsg(int rvalue)
    {
        MSGC2S_SCRIPT_MSGBOX send = new MSGC2S_SCRIPT_MSGBOX();
        send.nReturn = rvalue;
        send.nScriptID = scriptID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
        // Destroyed rather than hidden, so each prompt needs a new instance.
        GameObject.Destroy(base.gameObject);
    }

}
