/*
 * Shows the final cross-server arena result from MyKFBattleFieldInfo.CurrResult each time the
 * window opens. It then runs a whole-second countdown on the OK button label and calls Exit when
 * the countdown ends. Show also re-enables the main player's skills and movement. Exit sends the
 * arena leave message and hides the top battle bar only while the current scene is the arena; in
 * every case it hides this window.
 */
using UnityEngine;
using System.Text;

public class UIKfBattleFResult : UIWindow
{
    bool bInit = false;
    //gameobject
    UILabel labDan;
    UILabel labHonour;
    UILabel labTime;
    GameObject win;
    GameObject lose;
    GameObject ping;

    //other
    int CountDownTime = 0;
    float useTime = 1;
    bool bTimeGo = false;
    //func
    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labDan = transform.FindChild("labDan").GetComponent<UILabel>();
        labHonour = transform.FindChild("labHonour").GetComponent<UILabel>();
        labTime = transform.FindChild("Btn_OK/Lab").GetComponent<UILabel>();

        win = transform.FindChild("win").gameObject;
        lose = transform.FindChild("lose").gameObject;
        ping = transform.FindChild("Ping").gameObject;
    }

    public override void InitUI()
    {
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        base.Show();

        SetData();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetSkill();
        UnitySingleton<PlayerManager>.Instance.MainPlayer.SetMove();
    }

    void SetData()
    { 
        MSGS2C_MSERVERARENA_TOTALRESULT msg = MyKFBattleFieldInfo.CurrResult;

        // Results 1, 2 and 3 each activate one of win, lose and Ping; any other value hides all
        // three.
        win.SetActive(msg.result == 1);
        lose.SetActive(msg.result == 2);
        ping.SetActive(msg.result == 3);

        // The win streak is added through a format string only when conwincount is above 1. With
        // conwincount 1 the label shows just the score.
        labDan.text = msg.conwincount > 1 ? (msg.score + string.Format(UnitySingleton<DataManager>.Instance.GetString(532045), msg.conwincount)) : msg.score.ToString();
        labHonour.text = msg.honor.ToString();

        CountDownTime = msg.remaintime;
        // A zero or negative remaintime shows the fixed end text and starts no timer, so Exit is
        // not called automatically.
        if (CountDownTime <= 0)
        {
            labTime.text = UnitySingleton<DataManager>.Instance.GetString(92166);
            bTimeGo = false;
        }
        else
        {
            labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531007), CountDownTime);
            useTime = 1;
            bTimeGo = true;
        }
    }

    void FixedUpdate()
    {
        if (bTimeGo)
        {
            // useTime drains by the fixed step, and the 0.01 margin absorbs float drift. With
            // remaintime 3, Exit runs about three seconds later, when the count reaches zero.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1;
                labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531007), CountDownTime);
                if (CountDownTime <= 0)
                {
                    labTime.text = UnitySingleton<DataManager>.Instance.GetString(92166);
                    bTimeGo = false;

                    Exit();
                }
            }
        }
    }
    
    public void Exit()
    {
        if(SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
        {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MSERVERARENA_LEAVE>();
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIKfBattleField_Top).GetComponent<UIKfBattleField_Top>().Hide();
            }
        }
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
