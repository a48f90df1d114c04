/*
 * Window that hosts the activity tabs (daily, timed, return and treasure) and opens side panels
 * for the week activity, Shenge and next vitality. Other code raises static flags and sets
 * wanShowUI. FixedUpdate polls those flags on each tick to refresh red-tip markers, apply a
 * requested tab, hide the VIP buy panel and refresh the offline-time label and effects. It also
 * redraws the server clock once a second. Show clears curShowUIType before _SetUIData, so the
 * wanted tab (daily by default) is always applied. ShowByType tracks the open tab and moves the
 * check marker under that tab's button.
 */
using System.Collections.Generic;
using UnityEngine;

public enum UIGACITVE_TYPE
{
    NULL = 0,
    DAYACTIVE,
    TIMEACTIVE,
    BACKSYSTEM,
    THESAURUS,
}

public class MyDayActiveInfo
{
    public int scriptidx;
    public int curval;
    public int state;
    public int curPoint;
}

public class UIGameActive : UIWindow
{
    /// <summary>
    /// Requested tab, consumed and reset to NULL by _SetUIData after it is applied.
    /// </summary>
    public static UIGACITVE_TYPE wanShowUI;
    public static bool NeedReShowType = false;
    UILabel labSysTime;
    Transform tranCheck;
    /// <summary>
    /// Static, so it outlives one opening; Show and MyHide reset it to NULL.
    /// </summary>
    public static UIGACITVE_TYPE curShowUIType = UIGACITVE_TYPE.NULL; // 当前开启UI

    UIDayTargetActive uiDayTargetActive; //日常活动
    UIBackActive uiBackSystem; //回归系统
    GameObject objOtherBtn;//右边功能按钮

    // 用于显示购买次数
    UICopyRoomVipBuy rVipBuy = null;
    //是否需要刷新购买次数
    public static bool up_vip_buy_cout = false;


    Transform obTogDayNormal;
    Transform obTogTimeNormal;
    Transform obTogBackSystem;
    Transform obTogBaoKu;

    UILabel labOfflineTime;
    ParticleSystem psOffline1;
    ParticleSystem psOffline2;


    UIThesaurus uiBK;//宝库
    UIWeekActivity uiWA;
    UIShenge uiSG;// 神界界面
    UINextVitality uiNV;


    GameObject objRedTHaveTime; //日常活动限时红点提示
    GameObject objRedTNoTime; //日常活动非限时红点提示
    GameObject objRedTBack; // 回归系统红点提示
    GameObject objRedBK; // 宝库红点提示
    GameObject objRedShenge;//神界系统红点提示

    int curTYpe;

    /// <summary>
    /// True if any of the five subsystems has a red tip. It reads their flags as they stand;
    /// CheckRedTip is what recomputes them.
    /// </summary>
    static public bool ActiveRedTip
    {
        get
        {
            return UIDayTargetActive.bHaveTimeRedTip || UIDayTargetActive.bNoTimeRedTip || UIBackActive.HaveRedTip
                || UIShenge.HaveRedTip
                || UIThesaurus.HaveRedTip
                ;
        }
    }
    /// <summary>
    /// Each subsystem recomputes its flag before the markers are set, so the markers match fresh
    /// state.
    /// </summary>
    public void CheckRedTip()
    {
        UIDayTargetActive.CheckRedTipHaveTime();
        UIDayTargetActive.CheckRedTipNoTime();
        UIBackActive.CheckHaveRedTip();
        UIShenge.CheckRedTip();
        UIThesaurus.ChechRedTip();
        objRedShenge.SetActive(UIShenge.HaveRedTip);
        objRedTHaveTime.SetActive(UIDayTargetActive.bHaveTimeRedTip);
        objRedTNoTime.SetActive(UIDayTargetActive.bNoTimeRedTip);
        objRedTBack.SetActive(UIBackActive.HaveRedTip);
        objRedBK.SetActive(UIThesaurus.HaveRedTip);
    }

    string strBase = string.Empty;
    float refreshTime = 1.0f;
    //更新时间
    public static bool bRefreshTip = false;
    static bool _haveRewrdCanGet = false;
    public static bool RefreshRedTip = false;
    void FixedUpdate()
    {
        if (bRefreshTip)
        {
            // Cleared before the check, so a request raised during CheckRedTip is handled on the
            // next tick.
            bRefreshTip = false;

            CheckRedTip();
        }
        if (RefreshRedTip)
        {
            RefreshRedTip = false;
        }
        if (NeedReShowType)
        {

            // A tab is applied only when one was requested; the flag is cleared either way.
            if (wanShowUI > UIGACITVE_TYPE.NULL)
            {
                _SetUIData();
            }
            NeedReShowType = false;
        }
        UpdateSystemTime();

        //刷新购买次数
        if (up_vip_buy_cout)
        {
            if (null != rVipBuy)
            {
                rVipBuy.Hide();
            }
            up_vip_buy_cout = false;
        }

        //刷新离线时间显示
        if (up_offline_time)
        {
            // Remaining offline time is read from the player's OFFLINEAF_TIME integer data.
            int lasttime = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("OFFLINEAF_TIME");
            labOfflineTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(lasttime,3);
            up_offline_time = false;
        }

        // Index 4 plays the first effect and 5 the second; any positive index also queues a label
        // refresh for the next tick, then the index is reset.
        if (up_offlinetime_get > 0)
        {
            UpdateOfflineEffect();
            SetOfflineUpdate();
            up_offlinetime_get = 0;
        }
    }


    static bool up_offline_time = false;
    static int up_offlinetime_get = 0;
    public static void SetOfflineUpdate()
    {
        up_offline_time = true;
    }
    public static void SetOfflineGet(int index)
    {
        up_offlinetime_get = index;
    }

    void UpdateOfflineEffect()
    {
        if (up_offlinetime_get == 4)
        {
            psOffline1.gameObject.SetActive(true);
            psOffline1.Play();
        }
        else if (up_offlinetime_get == 5)
        {
            psOffline2.gameObject.SetActive(true);
            psOffline2.Play();
        }
    }

    void UpdateSystemTime()
    {

        refreshTime -= Time.deltaTime;

        // Fires about once a second; the timer resets to a full second instead of carrying the
        // overshoot.
        if (refreshTime <= 0.0100f)
        {
            refreshTime = 1.0f;

            System.DateTime dateCur = Helper.GetServerUTCTime();
            // strBase is a localized format string that receives server UTC time as HH:mm:ss.
            this.labSysTime.text = string.Format(strBase, dateCur.ToString("HH:mm:ss"));
        }

    }
    // 获得是否有每日活动经验奖励
    public static bool HaveRewardCanGet
    {
        get
        {
            return _haveRewrdCanGet;
        }
        set
        {
            // Despite its name, oldValue is true when the value changes; only then are all UI red
            // tips refreshed, so false to true refreshes and true to true does not.
            bool oldValue = (_haveRewrdCanGet == value) ? false : true;
            _haveRewrdCanGet = value;
            if (oldValue)
                UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
        }
    }
    /// <summary>
    /// Starts from false and sets true at the first vitality stage that has a reward and a state of
    /// 0. Stages with GoodIndex 0 are skipped, and a null list leaves the value false.
    /// </summary>
    public static void CheckHaveDayVitalityReward()
    {
        HaveRewardCanGet = false;
        List<VitalityStageInfo> info = UnitySingleton<DataManager>.Instance.GetVitalityStageInfoByPlevel();

        if (null == info)
            return;
        for (int i = 0; i < info.Count; i++)
        {
            if (info[i].areward.GoodIndex == 0)
                continue;
            int state = UnitySingleton<DataManager>.Instance.GetVitalityStageState(info[i].Index);
            if (state == 0)
            {
                HaveRewardCanGet = true;
                break;
            }
        }
    }
    public override void InitUI()
    {
        base.InitUI();
        tranCheck = this.transform.FindChild("toggle/sprCheck");
        uiDayTargetActive = this.transform.FindChild("UIDayTarget").GetComponent<UIDayTargetActive>();
        rVipBuy = this.transform.FindChild("BuyInfo").GetComponent<UICopyRoomVipBuy>();
        rVipBuy.Init();
        uiBackSystem = this.transform.FindChild("UIBackSystem").GetComponent<UIBackActive>();
        objOtherBtn = this.transform.FindChild("toggle/GameActive").gameObject;

        labSysTime = this.transform.FindChild("Label_SysTime").GetComponent<UILabel>();
        strBase = UnitySingleton<DataManager>.Instance.GetString(100489);
        obTogDayNormal = objOtherBtn.transform.FindChild("btn_Active");
        obTogTimeNormal = objOtherBtn.transform.FindChild("btn_TimeActive");
        obTogBackSystem = objOtherBtn.transform.FindChild("btn_Back");
        obTogBaoKu = objOtherBtn.transform.FindChild("btn_Thesaurus");
        // The treasure tab button is visible only when the TREASURE function is available.
        this.transform.FindChild("toggle/GameActive/btn_Thesaurus").gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(FunctionID.TREASURE, false));

        objRedTHaveTime = obTogTimeNormal.FindChild("RedTip").gameObject;
        objRedTNoTime = obTogDayNormal.FindChild("RedTip").gameObject;
        objRedTBack = objOtherBtn.transform.FindChild("btn_Back/RedTip").gameObject;
        objRedBK = objOtherBtn.transform.FindChild("btn_Thesaurus/RedTip").gameObject;

        labOfflineTime = this.transform.FindChild("Item/labTime").GetComponent<UILabel>();
        psOffline1 = this.transform.FindChild("UIDayTarget/Effect_ExpUp").GetComponent<ParticleSystem>();
        psOffline2 = this.transform.FindChild("UIDayTarget/Effect_ExpUp2").GetComponent<ParticleSystem>();


        objOtherBtn.transform.localPosition = new Vector3(0, 38f, 0);
        uiWA = this.transform.FindChild("UIWeekActivity").GetComponent<UIWeekActivity>();
        uiSG = this.transform.FindChild("UIShenge").GetComponent<UIShenge>();
        uiBK = this.transform.FindChild("UIThesaurus").GetComponent<UIThesaurus>();
        uiNV = this.transform.FindChild("UINextVitality").GetComponent<UINextVitality>();

        objRedShenge = this.transform.FindChild("btn_Shenge/red_point").gameObject;
    }

    public override void Show()
    {
        // Queued before showing so that the next FixedUpdate refreshes the offline label.
        SetOfflineUpdate();
        base.Show();
        CheckRedTip();
        // The timed tab is chosen automatically only when no tab was requested, the timed red tip
        // is on and jumpID is not positive.
        if (wanShowUI == UIGACITVE_TYPE.NULL && UIDayTargetActive.bHaveTimeRedTip && UIDayTargetActive.jumpID <= 0)
            wanShowUI = UIGACITVE_TYPE.TIMEACTIVE;
        // Reset so that ShowByType does not skip a tab that matches the previous opening.
        curShowUIType = UIGACITVE_TYPE.NULL;
        _SetUIData();
    }

    void _SetUIData()
    {
        if (wanShowUI == UIGACITVE_TYPE.NULL)
        {
            ShowByType(UIGACITVE_TYPE.DAYACTIVE);
        }
        else
        {
            ShowByType(wanShowUI);
            wanShowUI = UIGACITVE_TYPE.NULL;
        }

        System.DateTime dateCur = Helper.GetServerUTCTime();
        this.labSysTime.text = string.Format(strBase, dateCur.ToString("HH:mm:ss"));

        CheckHaveDayVitalityReward();
    }

    public void MyHide()
    {

        curShowUIType = UIGACITVE_TYPE.NULL; // 当前开启UI
        CloseCurUI();
        base.Hide();
    }
    public override void Hide()
    {
        MyHide();
    }

    // 关闭当前界面
    void CloseCurUI()
    {
        // ShowByType sets curShowUIType before calling this, so the switch sees the tab being
        // opened. Opening daily or timed hides the return panel, and opening return hides the
        // day-target panel; treasure is handled in ShowByType.
        switch (curShowUIType)
        {
            case UIGACITVE_TYPE.DAYACTIVE:
            case UIGACITVE_TYPE.TIMEACTIVE:
                uiBackSystem.Hide();
                break;
            case UIGACITVE_TYPE.BACKSYSTEM:
                uiDayTargetActive.Hide();
                break;
        }
    }

    void ShowByType(UIGACITVE_TYPE tYpe)
    {
        // Selecting the tab that is already open does nothing.
        if (curShowUIType == tYpe)
            return;

        curShowUIType = tYpe;
        CloseCurUI();
        // 对当前页签管理
        SetCheckPos(curShowUIType);
        switch (curShowUIType)
        {
            case UIGACITVE_TYPE.DAYACTIVE:
                {
                    // curTYpe records group 1 for daily and timed and 2 for return; the treasure
                    // tab leaves it unchanged.
                    curTYpe = 1;
                    // showType tells the shared day-target panel which list to show: 1 for daily,
                    // 2 for timed.
                    uiDayTargetActive.showType = 1;
                    uiDayTargetActive.Show();
                    uiBK.Hide();
                    break;
                }
            case UIGACITVE_TYPE.TIMEACTIVE:
                {
                    curTYpe = 1;
                    uiDayTargetActive.showType = 2;
                    uiDayTargetActive.Show();
                    uiBK.Hide();
                    break;
                }
            case UIGACITVE_TYPE.BACKSYSTEM:
                {
                    curTYpe = 2;
                    uiBackSystem.Show();
                    uiBK.Hide();
                    break;
                }
            case UIGACITVE_TYPE.THESAURUS:
                {
                    // The treasure tab hides both other panels itself because CloseCurUI does
                    // nothing for it.
                    uiBK.ShowUI();
                    uiDayTargetActive.Hide();
                    uiBackSystem.Hide();
                    break;
                }
            default:
                break;
        }
    }

    void SetCheckPos(UIGACITVE_TYPE cType)
    {
        switch (cType)
        {
            case UIGACITVE_TYPE.DAYACTIVE:
                // The check marker is reparented under the chosen button, and its local position
                // is zeroed below so it sits on that button.
                tranCheck.parent = obTogDayNormal;
                break;
            case UIGACITVE_TYPE.TIMEACTIVE:
                tranCheck.parent = obTogTimeNormal;
                break;
            case UIGACITVE_TYPE.BACKSYSTEM:
                tranCheck.parent = obTogBackSystem;
                break;
            case UIGACITVE_TYPE.THESAURUS:
                tranCheck.parent = obTogBaoKu;
                break;
        }
        tranCheck.localPosition = Vector3.zero;
    }

    void ShowActiveByType(int typeid)
    {
        // Type 1 shows the daily and timed buttons and hides return, type 2 does the reverse, and
        // 0 or below changes nothing.
        if (typeid > 0)
        {
            obTogDayNormal.gameObject.SetActive(typeid == 1);
            obTogTimeNormal.gameObject.SetActive(typeid == 1);

            obTogBackSystem.gameObject.SetActive(typeid == 2);
        }
    }

    static Dictionary<string, int> hl = null;
    public void _OnClick(string btnName)
    {
        if (null == btnName)
            return;
        if (null == hl)
        {
            // Button-name map built on the first click; names that are not in it are ignored.
            hl = new Dictionary<string, int>(9);
            hl.Add("btn_CloseActive", 0);
            hl.Add("btn_Active", 1);
            hl.Add("btn_TimeActive", 2);
            hl.Add("btn_Back", 3);
            hl.Add("btn_Thesaurus", 4);
            hl.Add("OffilneTime", 5);
            hl.Add("btn_Preview", 6);
            hl.Add("btn_Shenge", 7);
            hl.Add("Btn_jieduan", 8);
        }

        int _switch;
        if (hl.TryGetValue(btnName, out _switch))
        {
            switch (_switch)
            {
                case 0:
                    MyHide();
                    break;
                case 1:
                    ShowByType(UIGACITVE_TYPE.DAYACTIVE);
                    break;
                case 2:
                    ShowByType(UIGACITVE_TYPE.TIMEACTIVE);
                    break;
                case 3:
                    ShowByType(UIGACITVE_TYPE.BACKSYSTEM);
                    break;
                case 4:
                    ShowByType(UIGACITVE_TYPE.THESAURUS);
                    break;
                case 5:
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(700101);
                    break;
                case 6:
                    uiWA.Show();
                    break;
                case 7:
                    // Shenge opens only when its function check passes; otherwise the click stops
                    // here.
                    if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(FunctionID.SHENGE, true))
                    {
                        return;
                    }
                    uiSG.Show();
                    break;
                case 8:
                    uiNV.Show();
                    break;
            }
        }
    }

    //点击购买次数换算物品
    public void _OnClickBuyCout(int roomindex)
    {
        if(null != rVipBuy)
        {
            // The buy panel is filled from the copy-room info for the clicked index.
            rVipBuy.ShowBuyInfo( UnitySingleton<DataManager>.Instance.GetAcCopyinfoByID(roomindex));
        }

    }

    static internal void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // SpecialType is cast directly to the tab enum.
        wanShowUI = (UIGACITVE_TYPE)gwInfo.SpecialType;

        // When the window already exists, FixedUpdate applies the tab on its next tick; otherwise
        // the next Show consumes wanShowUI.
        NeedReShowType = UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIGameActive);
    }

}
