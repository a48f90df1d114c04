/*
 * Shows one round's result in the cross-server arena from MyKFBattleFieldInfo.CurrRound each time
 * the window opens. It fills the round title, the current result, a colored result for each of the
 * three rounds and an optional countdown. When two or more rounds are already won, no countdown
 * runs. Otherwise FixedUpdate ticks it once per second and hides the window at zero.
 */
using UnityEngine;

public class UIKfBattleFRound : UIWindow
{
    bool bInit = false;

    //gameobject
    UILabel labNum;
    UILabel labResult;
    UILabel labTime;
    /// <summary>
    /// One label per round, taken from the children Round1 to Round3.
    /// </summary>
    UILabel[] round = new UILabel[3];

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

        labNum = transform.FindChild("labNum").GetComponent<UILabel>();
        labResult = transform.FindChild("labResult").GetComponent<UILabel>();
        labTime = transform.FindChild("labTime").GetComponent<UILabel>();

        for (int i = 0; i < 3; i++)
        {
            round[i] = transform.FindChild("Round" + (i+1).ToString() + "/lab").GetComponent<UILabel>();
        }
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
    }

    void SetData()
    {
        MSGS2C_MSERVERARENA_ROUNDRESULT msg = MyKFBattleFieldInfo.CurrRound;

        // Round 0 returns before any label or timer field is touched.
        if(msg.round == 0)
        {
            return;
        }

        // Only rounds 1 to 3 set the title; any other non-zero round keeps the previous title
        // text.
        switch (msg.round)
        { 
            case 1:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532039);
                break;
            case 2:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532040);
                break;
            case 3:
                labNum.text = UnitySingleton<DataManager>.Instance.GetString(532041);
                break;
        }

        labResult.text = GetResultStr(msg.CurrResult);

        round[0].text = GetResultStr(msg.roundresult1,1);
        round[1].text = GetResultStr(msg.roundresult2,1);
        round[2].text = GetResultStr(msg.roundresult3,1);

        // Counts rounds whose result is 1, the value that GetResultStr colors green.
        int winnum = 0;

        if(msg.roundresult1 == 1)
        {
            winnum++;
        }
        if (msg.roundresult2 == 1)
        {
            winnum++;
        }
        if (msg.roundresult3 == 1)
        {
            winnum++;
        }

        // Two or more wins force the countdown to zero, so the label is cleared and FixedUpdate
        // never hides the window. Results 1, 1, 0 give winnum 2.
        CountDownTime = winnum >= 2 ? 0 : msg.remaintime;
        if (CountDownTime <= 0)
        {
            labTime.text = string.Empty;
            bTimeGo = false;
        }
        else
        {
            labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532052), CountDownTime);
            useTime = 1;
            bTimeGo = true;
        }
    }

    /// <summary>
    /// Maps 1, 2 and 3 to their result strings, and needColor 1 wraps them in green, gray or blue.
    /// Any other result gives an empty string, so that round's label is blank.
    /// </summary>
    string GetResultStr(int result, int needColor = 0)
    {
        string ret = string.Empty;

        switch (result)
        { 
            case 1:
                ret = UnitySingleton<DataManager>.Instance.GetString(532046);
                if (needColor == 1)
                {
                    ret = MyColor.GetColor(ret, EMyColor.Green);
                }
                break;
            case 2:
                ret = UnitySingleton<DataManager>.Instance.GetString(532047);
                if (needColor == 1)
                {
                    ret = MyColor.GetColor(ret, EMyColor.GRAY);
                }
                break;
            case 3:
                ret = UnitySingleton<DataManager>.Instance.GetString(532048);
                if (needColor == 1)
                {
                    ret = MyColor.GetColor(ret, EMyColor.Blue);
                }
                break;
        }

        return ret;
    }

    void FixedUpdate()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;
            // One second is taken off when useTime falls to 0.01 or below. At zero the label is
            // cleared, the timer stops and Hide runs.
            if (useTime <= 0.01f)
            {
                CountDownTime--;
                useTime = 1;
                labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532052), CountDownTime);
                if (CountDownTime <= 0)
                {
                    labTime.text = string.Empty;
                    bTimeGo = false;
                    Hide();
                }
            }
        }
    }

    public override void Hide()
    {
        base.Hide();
    }
}
