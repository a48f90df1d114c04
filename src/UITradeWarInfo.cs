/*
 * Shows live activity information: a countdown to the end of the activity, which family holds each
 * of three positions, and the state of three other passages. Show works out the remaining seconds
 * from TradeManager's start time, the configured duration and the server clock, then builds both
 * texts. FixedUpdate ticks the countdown and rebuilds a text whenever its static flag has been set
 * by other code. Buttons Btn_Go_1 to Btn_Go_3 start pathfinding toward the matching passage.
 */
using UnityEngine;

/// <summary>
/// 押镖对抗活动情报界面
/// </summary>
public class UITradeWarInfo : UIWindow 
{
    public static bool      bRefreshBlwark;             // 刷新塔防数据
    public static bool      bRefreshOther;              // 刷新通道数据
    private UILabel         labTime;                    // 时间
    private UILabel         labBlwarkInfo;              // 塔防界面信息信息
    private UILabel         labBlwarkOther;             // 通道界面信息信息
    private bool bInit;
    private int activeEndTime;                          // 活动结束时间
    private bool bTimeGo;                               // 读秒
    private float useTime = 1f;                         // 读秒倒计时

    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
        labBlwarkInfo = transform.FindChild("LabBlewInfo").GetComponent<UILabel>();
        labBlwarkOther = transform.FindChild("LabOtherInfo").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();

        InitComponent();
        // Remaining seconds are start plus duration minus now, with ServerTime in milliseconds.
        // Example: start 1000, duration 600 and ServerTime 1300000 give 1600 - 1300 = 300.
        activeEndTime = (int)(UnitySingleton<TradeManager>.Instance.TradeWarTime2 +
                                UnitySingleton<DataManager>.Instance.miscConfig.TradeWarInfo.ActiveLastTime - 
                                (uint)(Global.ServerTime / 1000));

        // The time label is first written after one second has passed, not here.
        bTimeGo = true;

        _ShowBlawrkData();
        _ShowOtherBlawrkData();
    }

    void _ShowBlawrkData()
    {
        string strInfo = string.Empty;
        TradeWarJDInfo info;
        // Positions run from 1 to 3. A newline comes before every line except the first, so there
        // is no trailing newline.
        for(int i = 1; i <= 3; i++)
        {
            info = UnitySingleton<TradeManager>.Instance.GetTradeWarJD(i);
            if(!string.IsNullOrEmpty(strInfo))
            {
                strInfo += "\n";
            }
            strInfo += UnitySingleton<DataManager>.Instance.GetTradeWarBlwarkNameByPos(i);
            // An occupying family with an ID above 0 is shown in green; otherwise text 102138 is
            // shown.
            if(info != null && info.occupyfamilyid > 0)
            {
                strInfo += "[96ff00]"+info.occupyfamilyname +"[-]";
            }
            else
            {
                strInfo += UnitySingleton<DataManager>.Instance.GetString(102138);
            }
        }
        labBlwarkInfo.text = strInfo;
    }

    void _ShowOtherBlawrkData()
    {
        string sInfo = string.Empty;
        TradeWarBlwarkC conf;
        for(int i = 1; i <= 3; i++)
        {
            if (!string.IsNullOrEmpty(sInfo))
            {
                sInfo += "\n";
            }
            conf = UnitySingleton<DataManager>.Instance.GetTradeWarOtherBlwarkByPos(i);
            // A missing config logs an error and leaves that position out of the text.
            if (conf == null)
            {
                Debug.LogError("策划没有配置通道信息 "+i);
                continue;
            }
            sInfo += UnitySingleton<DataManager>.Instance.GetString(conf.NameIndex);

            // A region value of exactly 1 selects the "now has" text; every other value selects
            // the "not have" text.
            if (SceneManager.GetSceneRegionValue(conf.RegionScript) == 1 )
            {
                sInfo += UnitySingleton<DataManager>.Instance.GetString(conf.NowHaveNameIndex);
            }
            else
            {
                sInfo += UnitySingleton<DataManager>.Instance.GetString(conf.NotHaveNameIndex);
            }
        }
        labBlwarkOther.text = sInfo;
    }


    /// <summary>
    /// Button names outside Btn_Go_1 to Btn_Go_3 are ignored.
    /// </summary>
    public void OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Go_1":
                GoToWay(1);
                break;
            case "Btn_Go_2":
                GoToWay(2);
                break;
            case "Btn_Go_3":
                GoToWay(3);
                break;
            default:
                break;
        }
    }

    void GoToWay(int pos)
    {
        // An empty or null name from the config means no pathfinding; an error is logged instead.
        string orgName = UnitySingleton<DataManager>.Instance.GetTradeWarOtherBlwarkOrgName(pos);
        if(!string.IsNullOrEmpty(orgName))
        {
            UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(orgName, false);
        }
        else
        {
            Debug.LogError("策划没有配置通道寻路信息 "+pos);
        }
    }

    /// <summary>
    /// Each static flag is cleared before its rebuild, so one set gives one rebuild. A flag stays
    /// set until this window is active and FixedUpdate runs.
    /// </summary>
    void FixedUpdate()
    {
        if(bTimeGo)
        {
            useTime -= Time.deltaTime;
            if(useTime <= 0.01f)
            {
                useTime = 1f;
                activeEndTime--;
                // Decremented once per second; the countdown stops after the label shows 0 or
                // less.
                labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(activeEndTime, 2);
                if(activeEndTime <= 0)
                {
                    bTimeGo = false;
                }
            }
        }

        if(bRefreshBlwark)
        {
            bRefreshBlwark = false;
            _ShowBlawrkData();
        }

        if(bRefreshOther)
        {
            bRefreshOther = false;
            _ShowOtherBlawrkData();
        }
    }
}
