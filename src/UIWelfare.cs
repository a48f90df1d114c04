/*
 * Hosts the welfare window: a column of tab buttons and one sub-panel shown at a time.
 * InitComponent finds the sub-panels, buttons and red dots once, and SortBtn, run on every Show,
 * decides which tabs are visible and stacks them. Show opens the panel from a pending wantOpenUI
 * set through SetGoWayInfo, else the first usable function in a fixed order, and ShowByType closes
 * all panels, shows one and moves the check marker onto its button. Red dots are refreshed in
 * FixedUpdate when the static ReSetRedTipShow flag is set, and HaveRedTip combines the sub-panels'
 * flags for other code.
 */
using UnityEngine;

public class UIWelfare : UIWindow {
    private bool bInit = false;
    private Transform tranCheck;
    /// <summary>
    /// Pending tab set by SetGoWayInfo; Show passes it to ShowByType, which clears it, so it
    /// applies to one opening only.
    /// </summary>
    private static UIWelfare_Type wantOpenUI = UIWelfare_Type.NULL;
    /// <summary>
    /// Tab currently shown; ShowByType skips work when asked for the same one, and Hide resets it
    /// to NULL.
    /// </summary>
    private UIWelfare_Type curShowUIType = UIWelfare_Type.NULL;
    /// <summary>
    /// Static request for FixedUpdate to recompute and redraw every red dot; cleared after one
    /// pass.
    /// </summary>
    public static bool ReSetRedTipShow = false;
    UIDayWelfare dayWelfare = null;
    UILevelWelfare levelWelfare = null;
    UIOnlineWelfare onlineWelfare = null;
    UIGiftWelfare giftWelfare = null;
    UIPrayWelfare prayWelfare = null;
    UIViiTarget viiTarget = null;
    UIInvitation uiInvitation = null;
    UIBindingID uiBindingID = null;
    UITimingWelfare uiTimeWel;

    GameObject objMonthRed = null;              //月签到红点
    GameObject objLevelRed = null;          //等级奖励红点
    GameObject objOnlineRed = null;             //在线奖励红点
    GameObject objViiTarRed = null;             //七日目标红点
    GameObject objInvitationRed = null;             //邀请好友红点

    GameObject objPrayRed = null;           //每日祈祷红点
    GameObject objBindRed = null;           //绑定账号红点

    GameObject btnQD = null;
    GameObject btnHL = null;
    GameObject btnDJ = null;
    GameObject btnQT = null;
    GameObject btnDH = null;
    GameObject btnIF = null;
    GameObject btnPray = null;
    GameObject btnBDID = null;

    GameObject btnMon = null;
    GameObject btnNight = null;

    GameObject objRedM = null;
    GameObject objRedN = null;

    /// <summary>
    /// Reads cached static flags, so CheckHaveTip must run first for current values; the seven-day,
    /// Monday and night parts also require functions 62, 55 and 56.
    /// </summary>
    public static bool HaveRedTip
    {
        get
        {
            return UIDayWelfare.HaveRedTip ||
                 UIPrayWelfare.bRed ||
                 UILevelWelfare.HaveRedTip ||
                 UIOnlineWelfare.HaveRedTip ||
                 UIViiTarget.HaveRedTip || (NetManager.HaveSevenDayRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse(62, false)) || UIBindingID.Red || (UITimingWelfare.HaveRedTipM && UnitySingleton<DataManager>.Instance.FunctionCanUse(55, false)) || (UITimingWelfare.HaveRedTipN && UnitySingleton<DataManager>.Instance.FunctionCanUse(56, false));
        }
    }
    /// <summary>
    /// Recomputes the static red-tip flags of the sub-panels; UIPrayWelfare.bRed is computed on
    /// read and needs no call here.
    /// </summary>
    public static void CheckHaveTip()
    {
        UIDayWelfare.CheckCanGet();
        UILevelWelfare.CheckHaveReward();
        UIOnlineWelfare.CheckHaveReward();
        UIViiTarget.CheckHaveReward();
        UIInvitation.CheckRedTip();
        UITimingWelfare.CheckRed();
    }
    /// <summary>
    /// After the first call only SortBtn runs, since function availability and server messages can
    /// change between openings.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
        {
            SortBtn();
            return;
        }

        bInit = true;
        tranCheck = transform.FindChild("Toggles/sprCheck");
        dayWelfare = transform.FindChild("UIDayWelfare").GetComponent<UIDayWelfare>();
        levelWelfare = transform.FindChild("UILevelWelfare").GetComponent<UILevelWelfare>();
        onlineWelfare = transform.FindChild("UIOnlineWelfare").GetComponent<UIOnlineWelfare>();
        giftWelfare = transform.FindChild("UIGiftWelfare").GetComponent<UIGiftWelfare>();
        viiTarget = transform.FindChild("UI7thTarget").GetComponent<UIViiTarget>();
        prayWelfare = transform.FindChild("UIWelfarePray").GetComponent<UIPrayWelfare>();
        uiInvitation = transform.FindChild("UIInviteFriend").GetComponent<UIInvitation>();
        uiBindingID = transform.FindChild("UIBindingID").GetComponent<UIBindingID>();
        uiTimeWel = transform.FindChild("UITimingWelfare").GetComponent<UITimingWelfare>();

        objLevelRed = transform.FindChild("Toggles/Toggle_LevelR/sprRedTip").gameObject;
        objOnlineRed = transform.FindChild("Toggles/Toggle_LineR/sprRedTip").gameObject;
        objMonthRed = transform.FindChild("Toggles/Toggle_28T/sprRedTip").gameObject;
        objViiTarRed = transform.FindChild("Toggles/Toggle_7T/sprRedTip").gameObject;
        objInvitationRed = transform.FindChild("Toggles/Toggle_Invite/sprRedTip").gameObject;

        btnQD = transform.FindChild("Toggles/Toggle_28T").gameObject;
        btnHL = transform.FindChild("Toggles/Toggle_LineR").gameObject;
        btnDJ = transform.FindChild("Toggles/Toggle_LevelR").gameObject;
        btnQT = transform.FindChild("Toggles/Toggle_7T").gameObject;
        btnDH = transform.FindChild("Toggles/Toggle_ActivationCode").gameObject;
        btnIF = transform.FindChild("Toggles/Toggle_Invite").gameObject;

        btnPray = transform.FindChild("Toggles/Toggle_DayPray").gameObject;
        objPrayRed = btnPray.transform.FindChild("sprRedTip").gameObject;

        btnBDID = transform.FindChild("Toggles/Toggle_Binding").gameObject;
        objBindRed = btnBDID.transform.FindChild("sprRedTip").gameObject;

        btnMon = transform.FindChild("Toggles/Toggle_MondayWel").gameObject;
        btnNight = transform.FindChild("Toggles/Toggle_NightWel").gameObject;
        objRedM = btnMon.transform.FindChild("sprRedTip").gameObject;
        objRedN = btnNight.transform.FindChild("sprRedTip").gameObject;

        SortBtn();
    }
    /// <summary>
    /// Visibility comes from function checks and from whether the needed server message exists,
    /// e.g. the online tab needs UIOnlineWelfare.onlineMsg.
    /// </summary>
    void SortBtn()
    {
        btnQD.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(61, false));
        btnHL.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(58, false) && UIOnlineWelfare.onlineMsg != null);
        btnDJ.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(79, false));
        btnQT.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(62, false));
        btnDH.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(10));
        btnPray.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(80, false));
        // The lock icon shows when the function is unusable, while the tab itself depends only on
        // msg holding its type, so a tab can be visible yet locked.
        transform.FindChild("Toggles/Toggle_MondayWel/lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(55, false));
        transform.FindChild("Toggles/Toggle_NightWel/lock").gameObject.SetActive(!UnitySingleton<DataManager>.Instance.FunctionCanUse(56, false));
        transform.FindChild("Toggles/Toggle_MondayWel").gameObject.SetActive(null != UITimingWelfare.msg && UITimingWelfare.GetMsgHaveOneType());
        transform.FindChild("Toggles/Toggle_NightWel").gameObject.SetActive(null != UITimingWelfare.msg && UITimingWelfare.GetMsgHaveTwoType());

        // Platform 2 shows the binding tab only for a logged-in guest account with function 98;
        // other platforms use app config entry 32.
        if (2 != BaseData.SDKPlatform)
        {
            btnBDID.gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(32));
        }
        else
        {
            btnBDID.gameObject.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(98, true) && null != SDKManager.CurLoginAcc && true == SDKManager.CurLoginAcc.isGuestAcc);
        }

        // Visible buttons are stacked 90 units apart from y 0 in this order, which differs from
        // the Show fallback order; e.g. with 28T hidden and pray visible, pray sits at 0 and the
        // next visible one at -90.
        int index = 0;
        if (btnQD.activeSelf)
        {
            btnQD.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnPray.activeSelf)
        {
            btnPray.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnDJ.activeSelf)
        {
            btnDJ.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnDH.activeSelf)
        {
            btnDH.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }

        if (btnMon.activeSelf)
        {
            btnMon.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnNight.activeSelf)
        {
            btnNight.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }

        if (btnHL.activeSelf)
        {
            btnHL.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnQT.activeSelf)
        {
            btnQT.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnIF.activeSelf)
        {
            btnIF.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
        if (btnBDID.activeSelf)
        {
            btnBDID.transform.localPosition = new Vector3(0f, -90 * index, 0f);
            ++index;
        }
    }

    /// <summary>
    /// Init and sorting come before choosing a tab, since ShowByType moves the marker onto those
    /// buttons.
    /// </summary>
    public override void Show()
    {
        base.Show();
        InitComponent();
        CheckHaveTip();
        // Asks the next FixedUpdate to redraw the dots from the flags CheckHaveTip just refreshed.
        ReSetRedTipShow = true;
        if (UIWelfare_Type.NULL != wantOpenUI)
        {
            ShowByType(wantOpenUI);
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(61, false))
        {
            _OnClick("Toggle_28T");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(58, false) && null != UIOnlineWelfare.onlineMsg)
        {
            _OnClick("Toggle_LineR");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(79, false))
        {
            _OnClick("Toggle_LevelR");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(62, false))
        {
            _OnClick("Toggle_7T");
        }
        else if (DataManager.AppConfig.FunctionCanUse(10))
        {
            _OnClick("Toggle_ActivationCode");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(80, false))
        {
            _OnClick("Toggle_DayPray");
        }
        else if (DataManager.AppConfig.FunctionCanUse(32))
        {
            _OnClick("Toggle_Binding");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(55, true))
        {
            _OnClick("Toggle_MondayWel");
        }
        else if (UnitySingleton<DataManager>.Instance.FunctionCanUse(56, true))
        {
            _OnClick("Toggle_NightWel");
        }

    }
    
    public override void Hide()
    {
        // Reset before closing so the next ShowByType for the same tab is not skipped on
        // reopening.
        curShowUIType = UIWelfare_Type.NULL;
        CloseAllUI();
        base.Hide();
    }

    void FixedUpdate()
    {
        // bInit is required because the red-dot objects are only found in InitComponent.
        if (ReSetRedTipShow && bInit) {
            CheckHaveTip();
            UnitySingleton<UIManager>.Instance.ShowAllUIRedTip();
            objLevelRed.SetActive(UILevelWelfare.HaveRedTip);
            objMonthRed.SetActive(UIDayWelfare.HaveRedTip);
            objOnlineRed.SetActive(UIOnlineWelfare.HaveRedTip);
            objViiTarRed.SetActive(UIViiTarget.HaveRedTip);
            objPrayRed.SetActive(UIPrayWelfare.bRed);
            objBindRed.SetActive(UIBindingID.Red);
            objInvitationRed.SetActive(UIInvitation.RedTip);
            objRedM.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(55, false) && UITimingWelfare.HaveRedTipM);
            objRedN.SetActive(UnitySingleton<DataManager>.Instance.FunctionCanUse(56, false) && UITimingWelfare.HaveRedTipN);
            // When only NetManager's seven-day flag is set, the seven-day dot follows it, gated by
            // function 62.
            if (NetManager.HaveSevenDayRedTip && UIViiTarget.HaveRedTip == false)
            {
                objViiTarRed.SetActive(NetManager.HaveSevenDayRedTip && UnitySingleton<DataManager>.Instance.FunctionCanUse(62, false));
            }
            ReSetRedTipShow = false;
        }
    }

    /// <summary>
    /// Hides all nine sub-panels, whichever one is open; fields must already be set by
    /// InitComponent.
    /// </summary>
    void CloseAllUI()
    {
        prayWelfare.Hide();
        dayWelfare.Hide();
        levelWelfare.Hide();
        onlineWelfare.Hide();
        viiTarget.Hide();
        giftWelfare.Hide();
        uiInvitation.Hide();
        uiBindingID.Hide();
        uiTimeWel.Hide();
    }

    void ShowByType(UIWelfare_Type tYpe)
    {
        // Cleared even when the same tab is already shown, so a stale pending tab never reopens
        // later.
        wantOpenUI = UIWelfare_Type.NULL;
        if (curShowUIType == tYpe)
            return;

        // Every panel is closed first so only the chosen one stays visible.
        CloseAllUI();

        curShowUIType = tYpe;
        switch (curShowUIType)
        {
            case UIWelfare_Type.MONTHSIGN:
                dayWelfare.Show();
                tranCheck.parent = btnQD.transform;
                break;
            case UIWelfare_Type.LEVELREWARD:
                levelWelfare.Show();
                tranCheck.parent = btnDJ.transform;
                break;
            case UIWelfare_Type.LINEREWARD:
                onlineWelfare.Show();
                tranCheck.parent = btnHL.transform;
                break;
            case UIWelfare_Type._7DAYTARGET:
                viiTarget.Show();
                tranCheck.parent = btnQT.transform;
                break;
            case UIWelfare_Type.GIFTBAG:
                giftWelfare.Show();
                tranCheck.parent = btnDH.transform;
                break;
            case UIWelfare_Type.INVITATION:
                uiInvitation.Show();
                tranCheck.parent = btnIF.transform;
                break;
            case UIWelfare_Type.PRAY:
                prayWelfare.Show();
                tranCheck.parent = btnPray.transform;
                break;
            case UIWelfare_Type.BANGDINGZH_TW:
                uiBindingID.Show();
                tranCheck.parent = btnBDID.transform;
                break;
            case UIWelfare_Type.MONDAY:
                uiTimeWel.ShowUI(1);
                tranCheck.parent = btnMon.transform;
                break;
            case UIWelfare_Type.NIGHT:
                uiTimeWel.ShowUI(2);
                tranCheck.parent = btnNight.transform;
                break;
        }
        // The marker was just reparented to the chosen button, so this local offset places it 85
        // units right of that button.
        tranCheck.localPosition = new Vector3(85, 0, 0);
    }

    /// <summary>
    /// Button names come from the toggle objects; unknown names do nothing.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Close":
                Hide();
                break;

            case "Toggle_DayPray":
                    ShowByType(UIWelfare_Type.PRAY);
                break;
            case "Toggle_28T":
                // 28T and LineR open only with their server message; otherwise a tip is shown and
                // the current tab stays.
                if (null != UIDayWelfare.msg)
                {
                    ShowByType(UIWelfare_Type.MONTHSIGN);
                }
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
                break;
            case "Toggle_LevelR":
                ShowByType(UIWelfare_Type.LEVELREWARD);
                break;
            case "Toggle_LineR":
                if (null != UIOnlineWelfare.onlineMsg)
                {
                    ShowByType(UIWelfare_Type.LINEREWARD);
                }
                else
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));
                break;
            case "Toggle_7T":
                ShowByType(UIWelfare_Type._7DAYTARGET);
                break;
            case "Toggle_ActivationCode":
                ShowByType(UIWelfare_Type.GIFTBAG);
                break;
            case "Toggle_Invite":
                ShowByType(UIWelfare_Type.INVITATION);
                break;
            case "Toggle_Binding":
                ShowByType(UIWelfare_Type.BANGDINGZH_TW);
                break;
            case "Toggle_MondayWel":
                // Uses true as the second argument, as Show does, unlike the false used for dots
                // and locks; a false result ignores the click silently.
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(55, true))
                    return;
                ShowByType(UIWelfare_Type.MONDAY);
                break;
            case "Toggle_NightWel":
                if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(56, true))
                    return;
                ShowByType(UIWelfare_Type.NIGHT);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Casts SpecialType straight to UIWelfare_Type; it only takes effect on the next Show.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        UIWelfare.wantOpenUI = (UIWelfare_Type)gwInfo.SpecialType;
    }
}
