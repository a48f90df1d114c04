/*
 * Shows one of two countdown panels chosen by the static ShowType: 0 counts down to leaving the
 * room, 1 counts down to a revive request, and any other value hides the window. Show looks up the
 * child objects on every call, ShowbyType turns on the matching panel, and FixedUpdate rereads
 * ShowType each second to pick which countdown steps.
 */
using UnityEngine;

public class UIOutXuwu : UIWindow
{
    public static int ShowType;
    UILabel labBtn;
    UILabel labBtn2;
    GameObject objOut;
    GameObject objRevive;
    bool bTimeGo = false;
    int ClickTime = 0;
    float useTime = 1f;
    UILabel labstate;
    public override void Show()
    {
        base.Show();
        objOut = transform.FindChild("Out").gameObject;
        objRevive = transform.FindChild("Revive").gameObject;
        labBtn = transform.FindChild("Out/btn_Level/Label").GetComponent<UILabel>();
        labBtn2 = transform.FindChild("Revive/btn_Revive/Label").GetComponent<UILabel>();
        labstate = transform.FindChild("Revive/_lab4").GetComponent<UILabel>();
        ShowbyType();
    }

    void ShowbyType()
    {
        objOut.SetActive(false);
        objRevive.SetActive(false);
        switch (ShowType)
        {
            case 0:
                // From 10, the first step runs at once and shows 9; the request is sent when the
                // count reaches 0, about 9 seconds later.
                ClickTime = 10; 
                _UpdateClickTime();
                bTimeGo = true;
                objOut.SetActive(true);
                break;
            case 1:
                ClickTime = 10;
                _UpdateClickTime2();
                bTimeGo = true;
                objRevive.SetActive(true);
                // Only map ids 904, 1002 and 1402 set labstate; on other maps it keeps whatever
                // text it already had.
                if(SceneManager.CurMapID == 904)
                {
                    labstate.text = UnitySingleton<DataManager>.Instance.GetString(531258);
                }
                if (SceneManager.CurMapID == 1002 || SceneManager.CurMapID == 1402)
                {
                    labstate.text = UnitySingleton<DataManager>.Instance.GetString(531261);
                }
                break;
            default:
                this.Hide();
                break;
        }
    }

    void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 1f;
                // ShowType is reread on every tick, so changing it while the window is open
                // switches the countdown or hides the window.
                switch (ShowType)
                {
                    case 0:
                        _UpdateClickTime();
                        break;
                    case 1:
                        _UpdateClickTime2();
                        break;
                    default:
                        this.Hide();
                        break;
                }
            }
        }
	}

    void _UpdateClickTime()
    {
        if (ClickTime <= 0)
            return;
        ClickTime--;
        labBtn.text = UnitySingleton<DataManager>.Instance.GetString(92166);
        if (ClickTime == 0)
        {
            SendLevelRoom();
        }
        else
        {
            labBtn.text += "(" + ClickTime.ToString() + ")";
        }
    }

    void _UpdateClickTime2()
    {
        if (ClickTime <= 0)
            return;
        ClickTime--;
        labBtn2.text = UnitySingleton<DataManager>.Instance.GetString(531259);
        if (ClickTime == 0)
        {
            SendRevive();
        }
        else
        {
            labBtn2.text += "(" + ClickTime.ToString() + ")";
        }
    }
    public void SendLevelRoom()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAVECOPYROOM>();
        Hide();
    }

    //復活
    public void SendRevive()
    {
        // type is set to 2 before serializing, and the window closes right after sending without
        // waiting for a reply.
        MSGC2S_RELIVE_SELECT sendmsg = new MSGC2S_RELIVE_SELECT();
        sendmsg.type = 2;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(sendmsg));
        Hide();
    }
}
