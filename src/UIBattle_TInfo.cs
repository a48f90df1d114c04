/*
 * Battle info panel with two tabs, team totals and a kill ranking, plus a round label and a
 * countdown. Show clears both tabs, fills the round and remaining time from TradeManager, and
 * opens the info tab; ShowRank and ShowInfo swap tabs by moving the check marker. Other code posts
 * messages into the static infoMsg and killRank fields. FixedUpdate applies each pending message
 * and nulls it, so each is drawn once, and it also ticks the countdown.
 */
using UnityEngine;

public class UIBattle_TInfo : UIWindow {

    bool bInit = false;

    Transform tranCheck;
    GameObject objInfo;
    UILabel labRound;
    UILabel labOccNum;
    UILabel labScore;

    GameObject objRank;
    UILabel labRank;
    UILabel labName;
    UILabel labKillNum;

    UILabel labMyRank;
    UILabel labMyName;
    UILabel labMyKillNum;
    string strBaseKill;

    UILabel labTimeRound;
    UILabel labLastTime;

    public static MSGS2C_CRYSTAL_KILLRANKLIST killRank;
    public static MSGS2C_CRYSTAL_SYNC_TEAMSTATUS infoMsg;
    /// <summary>
    /// Remaining seconds, filled through the out parameter of GetTradeWarRound and decremented once
    /// per second by UpdateTimeShow.
    /// </summary>
    int ActiveLastTime;
    string strTimeBase;
    bool bTimeGo = false;
    float useTime = 1.0f;

    public override void Show()
    {
        base.Show();

        // Runs after base.Show but before the setters, which all use the cached labels.
        InitComponent();
        SetTimeData();
        setInfoEmpty();
        setRankEmpty();
        ShowInfo();
    }

    public void ShowRank()
    {
        tranCheck.localPosition = new Vector3(220, 160);
        objRank.SetActive(true);
        objInfo.SetActive(false);
    }

    public void ShowInfo()
    {
        tranCheck.localPosition = new Vector3(72, 160);
        objRank.SetActive(false);
        objInfo.SetActive(true);
    }

    void InitComponent()
    {
        if (bInit) return;

        bInit = true;
        tranCheck = transform.FindChild("check");
        objInfo = transform.FindChild("ObjBattleInfo").gameObject;
        labRound = objInfo.transform.FindChild("Label_Round").GetComponent<UILabel>();
        labOccNum = objInfo.transform.FindChild("Label_FlagNum").GetComponent<UILabel>();
        labScore = objInfo.transform.FindChild("Label_Score").GetComponent<UILabel>();
        objRank = transform.FindChild("ObjKillRank").gameObject;
        labRank = objRank.transform.FindChild("Label_Rank").GetComponent<UILabel>();
        labName = objRank.transform.FindChild("Label_Name").GetComponent<UILabel>();
        labKillNum = objRank.transform.FindChild("Label_KillNum").GetComponent<UILabel>();
        labMyRank = objRank.transform.FindChild("Label_MyRank").GetComponent<UILabel>();
        labMyName = objRank.transform.FindChild("Label_MyName").GetComponent<UILabel>();
        labMyKillNum = objRank.transform.FindChild("Label_MyKillNum").GetComponent<UILabel>();
        labTimeRound = transform.FindChild("Times/Label_Round").GetComponent<UILabel>();
        labLastTime = transform.FindChild("Times/Label_LastTime").GetComponent<UILabel>();
    }

    void setInfoEmpty()
    {
        labRound.text = string.Empty;
        labOccNum.text = string.Empty;
        labScore.text = string.Empty;
    }

    /// <summary>
    /// Writes red:blue pairs, so 3 red and 5 blue crystals show "3:5". labRound is left to
    /// SetTimeData.
    /// </summary>
    void SetInfo()
    {
        if (infoMsg == null) return;
        labOccNum.text = infoMsg.redCrystalNum + ":" + infoMsg.blueCrystalNum;
        labScore.text = infoMsg.redResourceNum + ":" + infoMsg.blueResourceNum;
        infoMsg = null;
    }

    void setRankEmpty()
    {
        labRank.text = string.Empty;
        labName.text = string.Empty;
        labKillNum.text = string.Empty;

        labMyRank.text = string.Empty;
        labMyName.text = string.Empty;
        labMyKillNum.text = string.Empty;
    }

    /// <summary>
    /// Builds three parallel columns line by line so their rows align: entry i first adds a newline
    /// when i &gt; 0, then the name, the formatted kill count and rank i+1. A null twrInfo leaves
    /// the columns empty. The player's own row uses the main player's display name, and a selfrank
    /// of 0 or less shows no rank.
    /// </summary>
    void SetRankData()
    {
        if (killRank == null) return;

        strBaseKill = UnitySingleton<DataManager>.Instance.GetString(502102);

        labName.text = string.Empty;
        labKillNum.text = string.Empty;
        labRank.text = string.Empty;

        if (killRank.twrInfo != null)
        {
            for (int i = 0; i < killRank.twrInfo.Length; ++i)
            {
                if (i > 0)
                {
                    labName.text += "\n";
                    labKillNum.text += "\n";
                    labRank.text += "\n";
                }
                labName.text += killRank.twrInfo[i].rolename;
                labKillNum.text += string.Format(strBaseKill, killRank.twrInfo[i].killnum);
                labRank.text += (i + 1).ToString();
            }
        }
        labMyName.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName;
        labMyKillNum.text = string.Format(strBaseKill, killRank.selfkillnum);
        labMyRank.text = killRank.selfrank <= 0 ? string.Empty : killRank.selfrank.ToString();
        killRank = null;
    }

    /// <summary>
    /// The same round text goes to both the timer area and the info tab. The countdown starts only
    /// when more than zero seconds remain.
    /// </summary>
    void SetTimeData()
    {
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(502100);

        int round = UnitySingleton<TradeManager>.Instance.GetTradeWarRound(out ActiveLastTime);

        labLastTime.text = string.Format(strTimeBase, ActiveLastTime);
        labTimeRound.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502101),round);
        labRound.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502101), round);
        if (ActiveLastTime > 0)
        {
            useTime = 1.0f;
            bTimeGo = true;
        }
    }

    /// <summary>
    /// Subtracts the fixed step and ticks when the accumulator reaches about zero, so the label
    /// drops by one each second of fixed time and stops once it shows 0.
    /// </summary>
    void UpdateTimeShow()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.001f)
            {
                useTime = 1.0f;
                ActiveLastTime--;
                labLastTime.text = string.Format(strTimeBase, ActiveLastTime);

                if (ActiveLastTime <= 0)
                {
                    bTimeGo = false;
                }
            }
        }
    }

    /// <summary>
    /// Messages posted before the first Show stay in the static fields and are applied on the first
    /// FixedUpdate after it.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit) return;
        UpdateTimeShow();
        if (infoMsg != null)
        {
            SetInfo();
        }
        if (killRank != null)
        {
            SetRankData();
        }
    }
}
