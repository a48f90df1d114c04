/*
 * Shows a tip for the current scene's map with a countdown until the activity ends, which trade
 * occupies the map, and how many minutes it has held it. It also has a button that pathfinds to a
 * stored point. Show reads SceneManager.CurMapID, and SetData works out the remaining seconds and
 * the ownership text. FixedUpdate adds up Time.deltaTime into roughly one-second ticks that
 * decrease the countdown and increase the held-time counter. The static refreshOwn flag makes it
 * read the ownership data again once.
 */
using System;
using UnityEngine;

public class UITradeOccupiedTip : UIWindow
{
    public int ShowMapID = 0;
    public static bool refreshOwn = false;

    UILabel labLastTime;
    UILabel labState;
    UILabel labCurOccTime;

    bool bInit = false;
    /// <summary>
    /// Seconds remaining in the activity; decreased each tick, and the window hides once it drops
    /// below 0.
    /// </summary>
    int SYTime = 0;

    bool bTimeGo = false;


    bool bCreateTimeGo = false;

    Vector3 findWayPoint = Vector3.zero;

    /// <summary>
    /// Time left until the next one-second tick.
    /// </summary>
    float CalculateTime = 1;
    /// <summary>
    /// Ownership text with the family name filled in and {0} left for the minute count.
    /// </summary>
    string strCrateOccBase = string.Empty;
    /// <summary>
    /// Seconds the current occupier has held the map.
    /// </summary>
    uint showTime = 0;
    bool OccpuiedIsEnd = false;

    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        this.labLastTime = this.transform.FindChild("Lab_LastTime").GetComponent<UILabel>();
        this.labState = this.transform.FindChild("Lab_State").GetComponent<UILabel>();
        this.labCurOccTime = this.transform.FindChild("Lab_CurOccTime").GetComponent<UILabel>();

    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
        InitComponent();
        ShowMapID = (int)SceneManager.CurMapID;
        SetData();
    }

    void SetData()
    {
        int activeID = DataManager.Instance.GetTradeOccupiedActiveIDInfoByID(this.ShowMapID);
        this.findWayPoint = DataManager.Instance.GetTradeOccupiedPointByID(ShowMapID);

        this.OccpuiedIsEnd = TradeManager.Instance.GetMapOccTradeState(ShowMapID) == 2;

        ActiveInfo t = ActiveManager.Instance.GetActiveByID(activeID);
        CheckTheTime(t.nextActiveTime, t.LastTime);

        SetOwnInfo();
    }

    void SetOwnInfo()
    {
        InitComponent();
        // Clears the earlier values first so a missing record or an unoccupied map leaves no stale
        // held-time text.
        labCurOccTime.text = string.Empty;
        strCrateOccBase = string.Empty;
        showTime = 0;
        bCreateTimeGo = false;
        MyTradeOccupiedInfo curOne = TradeManager.Instance.GetOneMapOccupiedInfo(ShowMapID);
        if (curOne == null)
        {
            return;
        }

        if (curOne.occupyfamilyid != 0)
        {
            labState.text = string.Format(DataManager.Instance.GetString(101326), TradeManager.Instance.GetMapOccTradeName(ShowMapID));
            // Held time is counted only while the occupation is not over and a creation time is
            // known.
            if (!OccpuiedIsEnd && curOne.createTime != 0)
            {
                // Server time divided by 1000, minus createTime, gives the seconds held; for
                // example, 750 seconds shows 12 minutes by integer division.
                showTime = (uint)(Global.ServerTime / 1000) - curOne.createTime;
                uint minutes = showTime / 60;
                // Passing "{0}" as an argument keeps a placeholder so the minute count can be
                // filled in later.
                strCrateOccBase = string.Format(DataManager.Instance.GetString(101334), curOne.familyname,"{0}");
                labCurOccTime.text = string.Format(strCrateOccBase, minutes);
                bCreateTimeGo = true;
            }
        }
        else
        {
            labState.text = DataManager.Instance.GetString(101327);
        }
    }
    public void GoToJoin()
    {
        // A zero point is treated as having no destination.
        if (!findWayPoint.Equals(Vector3.zero))
        {
            PlayerManager.Instance.MainPlayer.FindCarriage((uint)ShowMapID, findWayPoint);
            Hide();
        }

    }

    void CheckTheTime(System.DateTime actTime, int actLastTime)
    {

        CalculateTime = 1;
        // Seconds since the activity started; negative when the start is still in the future.
        int offTime = (int)(Helper.GetServerUTCTime() - actTime).TotalSeconds;
        //开始时间晚于当前时间时 offtime 为负数
        if (offTime < 0)
        {
            this.Hide();
            return;
        }
        // Remaining time is the duration minus the elapsed time; for example, 1800 minus 600
        // leaves 1200 seconds.
        SYTime = actLastTime - Mathf.Abs(offTime);
        if (SYTime < 0)
        {
            this.Hide();
            return;
        }
        labLastTime.text = Helper.Instance.SetLastTimeShow(SYTime);
        bTimeGo = true;
    }

    void UpdateOccupiedTime()
    {
        if (bCreateTimeGo)
        {
            showTime ++;
            // The label changes only on whole minutes; for example, going from 719 to 720 seconds
            // shows 12.
            if (showTime % 60 == 0)
            {
                uint minutes = showTime / 60;
                labCurOccTime.text = string.Format(strCrateOccBase, minutes);
            }
        }
    }
    void UpdateUITime()
    {
        CalculateTime -= Time.deltaTime;
        // Resetting to 1 drops any overshoot past zero, so each tick lasts slightly longer than a
        // real second.
        if (CalculateTime <= 0.01f)
        {
            CalculateTime = 1;
            UpdateTimeGo();
            UpdateOccupiedTime();
        }
    }

   
    void UpdateTimeGo()
    {
        if (bTimeGo)
        {
            SYTime --;
            if (SYTime < 0)
            {
                bTimeGo = false;
                this.Hide();
                return;
            }
            labLastTime.text = Helper.Instance.SetLastTimeShow(SYTime);
        }

    }

    void FixedUpdate()
    {
        UpdateUITime();

        if (UITradeOccupiedTip.refreshOwn)
        {
            SetOwnInfo();
            // The flag is cleared after the refresh, so one request causes one read.
            UITradeOccupiedTip.refreshOwn = false;
        }
    }

   
}
