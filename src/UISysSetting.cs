/*
 * Settings window with six tabs, numbered 1 to 6: system, offline, notification, audio, safe lock
 * and localization. curshowType holds the open tab. ShowByType hides the old panel, moves the
 * tranCheck marker onto the chosen tab button and shows the new panel. Show opens WantOpenType
 * when it is positive (SetGoWayInfo sets it), otherwise tab 1. The system tab copies
 * LocalSetting.SysSetting values and player hotkeys into its widgets, and its handlers write back
 * to LocalSetting or send PlayerManager.SendSetKey. The shield options are toggled on local bool
 * copies, and SaveShieldSet writes them back by comparing each with LocalSetting. The static
 * refreshUI, fbRedMsg and HaveRedTip are shared with other classes.
 */
using UnityEngine;

public class UISysSetting : UIWindow
{
    private bool bInit;
    /// <summary>
    /// Raised by other code. FixedUpdate consumes it by redrawing the current tab once and then
    /// clearing it.
    /// </summary>
    public static bool refreshUI;

    /// <summary>
    /// Tab to open on the next Show, with 0 meaning the default tab 1. Show resets it to 0 after
    /// using it, so it applies to one opening only.
    /// </summary>
    public static int WantOpenType = 0;

    private UISlider slider_PNum;
    private UILabel lab_PNum;
    private UIToggle tog_Area;
    private UIToggle tog_Fashion;
    private UIToggle tog_Helmet;

    public static bool HaveRedTip = false;
    /// <summary>
    /// 0 means no tab is shown, and 1 to 6 are the tab numbers. ShowByType returns early when asked
    /// for the tab already shown, so callers that need a redraw set this to 0 first (Show and
    /// FixedUpdate do).
    /// </summary>
    private int curshowType = 0;
    private Transform tranCheck;
    private Transform tranGrid;
    private Transform togglesSystem;
    private Transform togglesOffLine;
    private Transform togglesSocial;
    private Transform togglesAudio;
    private Transform togglesSafeLock;
    private Transform togglesLocalization;
    private GameObject objSys;
    private UIAudioSetting uiAS;
    private UISafeLock uiSL;
    private UINotificationSetting uiNS;
    private UIOffLineSetting uiOlS;
    private UIGrid uisystem_BtnGrid;
    private UILocalization uiLocal;

    private GameObject objFeed;
    private UIInput inputFeed;
    private GameObject objRedTip;
    /// <summary>
    /// A non-null value marks a pending feedback notice. It drives HaveRedTip and objRedTip, and
    /// the Btn_Feed click clears it.
    /// </summary>
    public static MSGS2C_MISC_WEBVIEW_NOTIFY fbRedMsg = null;

    private Transform tranEffectLv;
    private Transform tranShadowLv;

    /// <summary>
    /// Recomputes HaveRedTip from fbRedMsg alone, so the flag is true exactly while a notice is
    /// stored.
    /// </summary>
    public static void CheckRedTip()
    {
        HaveRedTip = false;
        if (fbRedMsg != null)
        {
            HaveRedTip = true;
        }
    }

    /// <summary>
    /// Example: with tab 2 open, ShowByType(4) hides the offline panel, sets curshowType to 4,
    /// moves tranCheck to Btn_Audio's position and shows the audio panel. A Type outside 1 to 6
    /// still closes the current panel and is stored, but shows nothing.
    /// </summary>
    void ShowByType(int Type)
    {
        if (curshowType == Type)
            return;
        CloseCurUIByType();
        curshowType = Type;
        switch (curshowType)
        {
            case 1:
                tranCheck.localPosition = togglesSystem.localPosition;
                ShowSystem();
                break;
            case 2:
                tranCheck.localPosition = togglesOffLine.localPosition;
                uiOlS.Show();
                break;
            case 3:
                tranCheck.localPosition = togglesSocial.localPosition;
                uiNS.Show();
                break;
            case 4:
                tranCheck.localPosition = togglesAudio.localPosition;
                uiAS.Show();
                break;
            case 5:
                tranCheck.localPosition = togglesSafeLock.localPosition;
                uiSL.ShowUI();
                break;
            case 6:
                tranCheck.localPosition = togglesLocalization.localPosition;
                uiLocal.Show();
                break;
        }
        tranCheck.localScale = Vector3.one;
    }

    /// <summary>
    /// Tab 1 has no panel component, so closing it only deactivates objSys. When curshowType is 0
    /// nothing happens.
    /// </summary>
    void CloseCurUIByType()
    {
        switch (curshowType)
        {
            case 1:
                objSys.SetActive(false);
                break;
            case 2:
                uiOlS.Hide();
                break;
            case 3:
                uiNS.Hide();
                break;
            case 4:
                uiAS.Hide();
                break;
            case 5:
                uiSL.Hide();
                break;
            case 6:
                uiLocal.Hide();
                break;
        }
    }

    /// <summary>
    /// One-time lookups; every path must match the prefab hierarchy. The safe lock and localization
    /// buttons are shown only when their function switches allow it.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        tranCheck = transform.FindChild("Toggles/check");
        tranGrid = transform.FindChild("Toggles");
        togglesSystem = tranGrid.transform.FindChild("Btn_System");
        togglesOffLine = tranGrid.transform.FindChild("Btn_OffLine");
        togglesSocial = tranGrid.transform.FindChild("Btn_Social");
        togglesAudio = tranGrid.transform.FindChild("Btn_Audio");
        togglesSafeLock = tranGrid.transform.FindChild("Btn_SafeLock");
        togglesLocalization = tranGrid.transform.FindChild("Btn_Localization");
        objSys = transform.FindChild("UISystem").gameObject;
        uiOlS = transform.FindChild("UIOffLine").GetComponent<UIOffLineSetting>();
        uiNS = transform.FindChild("UIPersonalTailor").GetComponent<UINotificationSetting>();
        uiAS = transform.FindChild("UIAudio").GetComponent<UIAudioSetting>();
        uiSL = transform.FindChild("UISafeLock").GetComponent<UISafeLock>();
        uiLocal = transform.FindChild("UILocalization").GetComponent<UILocalization>();

        slider_PNum = objSys.transform.FindChild("Slider").GetComponent<UISlider>();
        lab_PNum = objSys.transform.FindChild("Lab_Num").GetComponent<UILabel>();
        tog_Area = objSys.transform.FindChild("ShowMyPos").GetComponent<UIToggle>();
        tog_Fashion = objSys.transform.FindChild("Check_Fashion").GetComponent<UIToggle>();

        tranEffectLv = objSys.transform.FindChild("EffctSetting/sprGou").transform;
        tranShadowLv = objSys.transform.FindChild("ShadowSetting/sprGou").transform;

        objRedTip = transform.FindChild("UISystem/BtnGrid/Btn_Feed/spr_Red").gameObject;

        uisystem_BtnGrid = transform.Find("UISystem/BtnGrid").GetComponent<UIGrid>();

        transform.FindChild("Toggles/Btn_SafeLock").gameObject.SetActive(DataManager.Instance.FunctionCanUse(1029, false));
        transform.FindChild("Toggles/Btn_Localization").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(48));
        // Must come after objSys is assigned, because the shield lookups search under objSys.
        InitSheildComponent();
    }

    public override void InitUI()
    {
        // Child references are resolved before base.InitUI runs.
        Init();
        base.InitUI();
    }

    public override void Show()
    {
        InitUI();
        // Clearing curshowType lets ShowByType redraw even when the tab matches the one open
        // before the last Hide.
        curshowType = 0;
        // The feed and official site buttons are re-evaluated against the app config switches on
        // every Show.
        transform.FindChild("UISystem/BtnGrid/Btn_Feed").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(29));
        transform.Find("UISystem/BtnGrid/Btn_OfficialSite").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(46));
        if (WantOpenType > 0)
        {
            ShowByType(WantOpenType);
            WantOpenType = 0;
        }
        else
        {
            ShowByType(1);
        }
        base.Show();
    }

    void ShowSystem()
    {
        ShowSheild();
        objSys.SetActive(true);
        int maxShowNum = LocalSetting.SysSetting.MaxShowNum;
        lab_PNum.text = maxShowNum.ToString();
        // The slider runs from 0 to 1 and stands for 0 to 100 players, so MaxShowNum 35 gives a
        // slider value of 0.35.
        slider_PNum.value = (float)maxShowNum / 100;
        // HotKey[7] equal to 0 shows the fashion toggle as on. HotKey[20] equal to 1 shows the
        // area toggle as on.
        tog_Fashion.value = PlayerManager.Instance.MainPlayer.HotKey[7] == 0 ? true : false;
        tog_Area.value = PlayerManager.Instance.MainPlayer.HotKey[20] == 1 ? true : false;

        // Marker x is quality * 80 + 139, so quality 0 puts it at 139 and quality 2 at 299.
        // SetEffectSet and SetShadowSet use the same formula.
        tranShadowLv.localPosition = new Vector3(LocalSetting.SysSetting.ShadowQuality * 80 + 139, 0, 0);
        tranEffectLv.localPosition = new Vector3(LocalSetting.SysSetting.EffectQuality * 80 + 139, 0, 0);
        objRedTip.SetActive(fbRedMsg != null);
    }

    public void ChangePlayerNum()
    {
        // Rounds up: a slider value of 0.351 gives 35.1, which becomes 36. The result is stored
        // and shown at once.
        int playnum = Mathf.CeilToInt(slider_PNum.value * 100);
        LocalSetting.SysSetting.MaxShowNum = playnum;
        lab_PNum.text = playnum.ToString();
    }

    public void ChangeMyFashionShow()
    {
        // Flips the server-side key instead of reading tog_Fashion: 1 becomes 0, and any other
        // value becomes 1.
        uint show = PlayerManager.Instance.MainPlayer.HotKey[7];
        PlayerManager.SendSetKey(7, show == 1 ? (uint)0 : 1);
    }

    public void ChangeMyPosShow()
    {
        // Sends 1 when the area toggle is on and 0 when it is off.
        PlayerManager.SendSetKey(20, tog_Area.value ? (uint)1 : 0);
    }

    public void ShowNoFunction()
    {
        UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(500141));
    }

    /// <summary>
    /// Checks run in order: longer than 50 characters, empty, special characters, then blocked
    /// words (the CheckWords out value is not used). Each failure shows its own message tip and
    /// returns without sending. On success the text goes out with SendNoCRC and the window closes.
    /// </summary>
    public void SendFeed()
    {
        string contents = inputFeed.value;
        if (contents.Length > 50)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100563);
            return;
        }
        if (string.IsNullOrEmpty(contents))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100564);
            return;
        }
        string is0 = string.Empty;
        if (Helper.Instance.CheckStrSpecial(contents))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100565);
            return;
        }
        else if (Helper.Instance.CheckWords(contents, out is0))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100566);
            return;
        }
        EventLogSuggest msg = new EventLogSuggest();
        msg.uid = PlayerManager.Instance.MainPlayerID;
        msg.strNotice = contents;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize((object)msg));
        Hide();
    }

    /// <summary>
    /// Stores the quality and moves the marker. Unlike the shadow setting, it makes no other
    /// refresh calls.
    /// </summary>
    void SetEffectSet(int effectLv)
    {
        LocalSetting.SysSetting.EffectQuality = effectLv;
        tranEffectLv.localPosition = new Vector3(139 + effectLv * 80, 0, 0);
    }

    //切换特效
    public void ChangeEffect(string ItemName)
    {
        int effectLv = int.Parse(ItemName.Replace("EffectSetting_", string.Empty));
        if (LocalSetting.SysSetting.EffectQuality != effectLv)
        {
            SetEffectSet(effectLv);
        }
    }

    /// <summary>
    /// Besides storing the level and moving the marker, it asks DataManager, PlayerManager and
    /// MonsterManager to re-check shadows, so the change shows up in the scene at once.
    /// </summary>
    void SetShadowSet(int shadowLv)
    {
        LocalSetting.SysSetting.ShadowQuality = shadowLv;
        tranShadowLv.localPosition = new Vector3(139 + shadowLv * 80, 0, 0);
        DataManager.Instance.CheckShadowLight();
        PlayerManager.Instance.CheckPlayerShadowShow();
        MonsterManager.Instance.CheckMonsterShadow();
    }

    //切换阴影
    public void ChangeShadowSet(string ItemName)
    {
        // "ShadowSetting_1" gives 1. The same parse rule and same-value skip apply as for effects.
        int shadowLv = int.Parse(ItemName.Replace("ShadowSetting_", string.Empty));
        if (LocalSetting.SysSetting.ShadowQuality != shadowLv)
        {
            SetShadowSet(shadowLv);
        }
    }

    /// <summary>
    /// Dispatches tab and action buttons by object name. Btn_Exit asks for confirmation with
    /// RETURN_LOGIN. Btn_SafeLock re-checks the same function switch Init used to show that button.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_System":
                ShowByType(1);
                break;
            case "Btn_OffLine":
                ShowByType(2);
                break;
            case "Btn_Social":
                ShowByType(3);
                break;
            case "Btn_Audio":
                ShowByType(4);
                break;
            case "Btn_Exit":
                UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 100056, MessageDisposType.RETURN_LOGIN);
                break;
            case "Btn_Close":
                Hide();
                break;
            case "Btn_CloseFeed":
                objFeed.SetActive(false);
                break;

            case "Btn_Notice":
                UIManager.Instance.Open(UI_ID_NAME.UINotic);
                break;

            case "Btn_Feed":
                // GMType 1, 2 and 4 open SDK help centers. Type 3 opens GMURL only when it is
                // non-empty. Every other case opens the in-game feedback panel with an empty
                // input.
                if (DataManager.AppConfig.GMType == 1)
                {
                    SDKManager.openWeb_GM();
                }
                else if (DataManager.AppConfig.GMType == 2)
                {
                    SDKManager.OpenTTGMCenter();
                }
                else if (DataManager.AppConfig.GMType == 4)
                {
                    SDKManager.OpenKORGMCenter();
                }
                else if (DataManager.AppConfig.GMType == 3 && !string.IsNullOrEmpty(DataManager.AppConfig.URL.GMURL))
                {
                    Application.OpenURL(DataManager.AppConfig.URL.GMURL);
                }
                else
                {
                    objFeed.SetActive(true);
                    inputFeed.value = string.Empty;
                }
                // Runs after any branch: it clears the feedback notice and redraws the system tab
                // so the red dot disappears.
                fbRedMsg = null;
                HaveRedTip = false;
                ShowSystem();
                break;
            case "Btn_Lock":
                UIManager.Instance.SetLockScreen(true);
                Hide();
                break;
            case "Btn_SafeLock":
                if (DataManager.Instance.FunctionCanUse(1029, false) == false)
                    return;
                ShowByType(5);
                break;
            case "Btn_OfficialSite":
                if (!string.IsNullOrEmpty(DataManager.AppConfig.URL.OfficialSiteURL))
                {
                    Application.OpenURL(DataManager.AppConfig.URL.OfficialSiteURL);
                }
                break;
            case "Btn_Localization":
                ShowByType(6);
                break;
        }
    }

    /// <summary>
    /// Setting curshowType to 0 gets past ShowByType's same-tab early return, so the open tab is
    /// redrawn with fresh data. If no tab was open, the call shows nothing.
    /// </summary>
    void FixedUpdate()
    {
        if (refreshUI)
        {
            int old = curshowType;
            curshowType = 0;
            ShowByType(old);
            refreshUI = false;
        }
    }

    public override void Hide()
    {
        // Panel references exist only after Init, so a Hide before the first Show skips closing
        // the tab.
        if (bInit)
        {
            CloseCurUIByType();
        }
        base.Hide();
    }

    /// <summary>
    /// Working copies of the shield settings. ShowSheild loads them, _OnClickShield toggles them,
    /// and SaveShieldSet compares them with LocalSetting.
    /// </summary>
    private bool hideHeadShow;
    private bool hideModelShow;
    private bool hideHurtShow;
    private bool retainTeam = true;
    private bool retainTrade = true;
    private bool retainOtherTeam = true;
    private bool retainOtherTrade = true;

    private UISprite sprCheckHeadShow;
    private UISprite sprCheckPlayerModel;
    private UISprite sprCheckHurtShow;
    private GameObject obRetainTeam;
    private GameObject objRetainTrade;
    private GameObject objRetainOtherTeam;
    private GameObject objRetainOtherTrade;

    /// <summary>
    /// Guards InitSheildComponent so the shield lookups run once, whether Init or ShowSheild
    /// reaches them first.
    /// </summary>
    private bool bInitSheild;
    private void InitSheildComponent()
    {
        if (bInitSheild) return;
        bInitSheild = true;

        sprCheckHeadShow = objSys.transform.FindChild("Check_ShowHead/Checkmark").GetComponent<UISprite>();
        sprCheckPlayerModel = objSys.transform.FindChild("Check_PlayerModel/Checkmark").GetComponent <UISprite>();
        sprCheckHurtShow = objSys.transform.FindChild("Check_HurtShow/Checkmark").GetComponent<UISprite>();
        objRetainTrade = objSys.transform.FindChild("Check_SameTrade/Checkmark").gameObject;
        obRetainTeam = objSys.transform.FindChild("Check_SameTeam/Checkmark").gameObject;
        objRetainOtherTrade = objSys.transform.FindChild("Check_DiffTrade/Checkmark").gameObject;
        objRetainOtherTeam = objSys.transform.FindChild("Check_DiffTeam/Checkmark").gameObject;
    }

    /// <summary>
    /// Reloads the copies from LocalSetting each time the system tab is shown. True hide flags show
    /// "kaiguan_00" and false ones "kaiguan_01"; the retain checkmarks are shown while their flags
    /// are true.
    /// </summary>
    void ShowSheild()
    {
        InitSheildComponent();

        hideHeadShow = LocalSetting.SysSetting.HideHeadShow;                  // 隐藏头顶
        hideModelShow = LocalSetting.SysSetting.HideOtherModel;
        hideHurtShow = LocalSetting.SysSetting.HideHurtShow;
        retainTeam = LocalSetting.SysSetting.RetainTeamModel;
        retainTrade = LocalSetting.SysSetting.RetainTradeModel;
        retainOtherTeam = LocalSetting.SysSetting.RetainOtherTeamModel;
        retainOtherTrade = LocalSetting.SysSetting.RetainOtherTradeModel;

        sprCheckHeadShow.spriteName = hideHeadShow ? "kaiguan_00" : "kaiguan_01";
        sprCheckPlayerModel.spriteName = hideModelShow ? "kaiguan_00" : "kaiguan_01";
        sprCheckHurtShow.spriteName = hideHurtShow ? "kaiguan_00" : "kaiguan_01";
        obRetainTeam.SetActive(retainTeam);
        objRetainTrade.SetActive(retainTrade);
        objRetainOtherTeam.SetActive(retainOtherTeam);
        objRetainOtherTrade.SetActive(retainOtherTrade);
    }

    /// <summary>
    /// Each button flips one flag, updates its visual and saves at once. Unknown names do nothing.
    /// </summary>
    public void _OnClickShield(string btnName)
    {
        switch (btnName)
        {
            case "Check_ShowHead":
                hideHeadShow = !hideHeadShow;
                sprCheckHeadShow.spriteName = hideHeadShow ? "kaiguan_00" : "kaiguan_01";
                SaveShieldSet();
                break;
            case "Check_PlayerModel":
                hideModelShow = !hideModelShow;
                sprCheckPlayerModel.spriteName = hideModelShow ? "kaiguan_00" : "kaiguan_01";
                SaveShieldSet();
                break;
            case "Check_HurtShow":
                hideHurtShow = !hideHurtShow;
                sprCheckHurtShow.spriteName = hideHurtShow ? "kaiguan_00" : "kaiguan_01";
                SaveShieldSet();
                break;
            case "Check_SameTeam":
                retainTeam = !retainTeam;
                obRetainTeam.SetActive(retainTeam);
                SaveShieldSet();
                break;
            case "Check_SameTrade":
                retainTrade = !retainTrade;
                objRetainTrade.SetActive(retainTrade);
                SaveShieldSet();
                break;
            case "Check_DiffTeam":
                retainOtherTeam = !retainOtherTeam;
                objRetainOtherTeam.SetActive(retainOtherTeam);
                SaveShieldSet();
                break;
            case "Check_DiffTrade":
                retainOtherTrade = !retainOtherTrade;
                objRetainOtherTrade.SetActive(retainOtherTrade);
                SaveShieldSet();
                break;
        }
    }

    /// <summary>
    /// Writes back only the flags that changed. A head display change resets player and pet head
    /// display. The damage display flag is only stored. The four retain flags and the hide-model
    /// flag are collected in changemodel, so player and pet models are reset at most once per save.
    /// </summary>
    void SaveShieldSet()
    {
        bool changemodel = false;

        if (hideHeadShow != LocalSetting.SysSetting.HideHeadShow)                  // 隐藏头顶
        {
            LocalSetting.SysSetting.HideHeadShow = hideHeadShow;
            PlayerManager.Instance.ResetHeadShow();
            PetManager.Instance.ResetHeadShow();
        }

        if (hideModelShow != LocalSetting.SysSetting.HideOtherModel)              // 隐藏他人模型
        {
            LocalSetting.SysSetting.HideOtherModel = hideModelShow;
            changemodel = true;
        }

        if (hideHurtShow != LocalSetting.SysSetting.HideHurtShow)                 // 隐藏飘血显示
        {
            LocalSetting.SysSetting.HideHurtShow = hideHurtShow;                                  
        }

        if (retainTeam != LocalSetting.SysSetting.RetainTeamModel)
        {
            LocalSetting.SysSetting.RetainTeamModel = retainTeam;
            changemodel = true;
        }

        if (retainTrade != LocalSetting.SysSetting.RetainTradeModel)
        {
            LocalSetting.SysSetting.RetainTradeModel = retainTrade;
            changemodel = true;
        }

        if (retainOtherTeam != LocalSetting.SysSetting.RetainOtherTeamModel)
        {
            LocalSetting.SysSetting.RetainOtherTeamModel = retainOtherTeam;
            changemodel = true;
        }

        if (retainOtherTrade != LocalSetting.SysSetting.RetainOtherTradeModel)
        {
            LocalSetting.SysSetting.RetainOtherTradeModel = retainOtherTrade;
            changemodel = true;
        }

        if (changemodel)
        {
            // The argument is true when any of the four retain flags is on.
            PlayerManager.Instance.ResetPlayerShow(retainTeam || retainTrade || retainOtherTeam || retainOtherTrade);
            PetManager.Instance.ReSetPetModel();
        }
        // Raised on every save, even when nothing changed.
        UITopRight_Map._RefreshSheldState = true;
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // Stores the requested tab; it takes effect on the next Show.
        WantOpenType = gwInfo.SpecialType;
    }
}
