/*
 * Loads, caches, layers and shows the game's windows, and passes game events on to the HUD panels,
 * tips, guides and dialogues. A window opens through Open, which may hand off to a request
 * function or a veto check. It then either reactivates a hidden object or loads the prefab in the
 * background and finishes in _ShowUI, which parents it by its UIData layout, sets panel depths and
 * records it in activityUI and curUIIndex. Loaded overlays and HUD pieces are stored in typed
 * fields that the many small wrappers null-check. Init must run before OnUIListLoad fills the UI
 * table, and both before any Open.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIManager : UnitySingleton<UIManager>, IManager
{
    /// <summary>
    /// Prefix for the local settings that remember a "don't ask again" choice on the goods-shortage
    /// dialog. The full key is this prefix, then the goods index, then the KeyType number.
    /// OnGoodsTipBtn writes the key and TryGoodTip reads it.
    /// </summary>
    private const string Key__ = "kTIp";

    public bool bShowNetError;//显示网路错误

    /// <summary>
    /// Both cameras are found by path in Init. ShowUICamera and HideUICamera switch _camera on and
    /// off, and ShowUICamera2 and HideUICamera2 do the same for _camera2. Any of these called
    /// before Init, or when the path is missing, dereferences null.
    /// </summary>
    private GameObject _camera;
    private GameObject _camera2;

    /// <summary>
    /// Each component reference from here down stays null until its window finishes loading, when
    /// _CommonUIIsLoad or MainUIIsLoad assigns it from _ShowUI. That is why nearly every wrapper
    /// below checks for null before forwarding a call.
    /// </summary>
    private UIWaitServer uiWaitServer;
    private UI_Message ui_messageTip;   //拾取物品提示

    private UIBottomTip uiBottomTip;
    private UIGuide uiguide;

    private UINPCTalk uinpcTalk;        // NPC对话
    private UITalkMovie uiTalkMovie;    // 剧情对话

    private UIGoodsTips uiGTip;
    private UIBatchGoods uiBatch;
    private UIGtip_BR uiGTip_BR;
    private UIReborn uiReborn;
    private UI_ProgressBar uiProgressBar;

    private UIBlackScreen uiBlackScreen;
    private UIAchieveReach uiAchieveReach;
    private UIScriptClient uiScriptClient;
    private UIEffect uiEffect;

    private UIAddGoodsTip uiAddGoodsTip;
    private UITopLeft_New uiTopL;
    private UITopRight uiTopRight;
    private UIRight uiMyRight;
    private UITop uiTop;
    private UIBottomRight uiBR;
    private UIBottomLeft uiBL;
    private UIBottom_new uiBottom;
    private UILeft_new uiLeft;

    /// <summary>
    /// Currency bar shared between windows. ShowItemPrice moves it under a caller's transform, and
    /// HideItemPirce puts it back next to the message tip. These methods use it without a null
    /// check, so it must have been loaded by LoadCommonUI_2 before they run.
    /// </summary>
    private Item_Price3 itemPrice;

    private UIPowerChange uiPowerChange;
    private UILock uiLock;

    /// <summary>
    /// Container created on first use by CreateTankEffect, under the center anchor, to hold the
    /// DropEP effect objects.
    /// </summary>
    private Transform TranNuQi;

    /// <summary>
    /// State of the multi-pass resource check in TryGoodTip. It carries the stored amounts, text
    /// id, key type and callback from one pass to the next. It also carries them across the
    /// confirmation dialog, whose OK button comes back through OnGoodsTipBtn and tip_NextStep.
    /// </summary>
    private int tip_key;
    private int tip_needIndex;
    private int tip_needGold;
    private uint tip_needGem;
    private uint tip_needCoupon;
    private int tip_strID;
    private VoidHandler tip_onClickOK;

    /// <summary>
    /// Top banner tip. ShowTopTip and ShowServerTypeUI use it without a null check, so LoadCommonUI
    /// must have finished loading UI_TopTip first.
    /// </summary>
    private UI_TopTip topTip;

    private UIBoardCast uiBoardCast;	//跑马灯

    private UINormalTip uiNormalTip;

    /// <summary>
    /// Anchor transforms under the UI root, filled by Initiialize from children with matching
    /// names. GetUILayout maps a UIData layout value to one of them. The set ending in 2 below sits
    /// under _CameraOther instead.
    /// </summary>
    Transform bottom;
    Transform bottomLeft;
    Transform bottomRight;
    Transform top;
    Transform topLeft;
    Transform topRgiht;
    Transform center;
    Transform left;
    Transform rgiht;

    private UICamera ui_camera;

    Transform top2;
    Transform bottom2;
    Transform bottomRight2;
    Transform center2;
    Transform left2;

    private UIBLTip uiBTip;

    private UIProShow uiProShow;

    private UIHelp uiHelp;

    private bool bLoadCommonUI;


    private UILoading uiLoading;

    /// <summary>
    /// Holds every window currently shown, common overlays included, keyed by the integer value of
    /// its UI_ID_NAME.
    /// </summary>
    private Dictionary<int, GameObject> activityUI = new Dictionary<int, GameObject>();  //显示UI表
    /// <summary>
    /// Only common overlays, which _ShowUI also puts in activityUI. An entry here is therefore also
    /// found through activityUI while the overlay stays shown.
    /// </summary>
    private Dictionary<int, GameObject> commonUI = new Dictionary<int, GameObject>();  //显示UI表
    /// <summary>
    /// Windows taken out of activityUI by HideUIByID but kept alive. RealOpen and ShowUIByID move
    /// them back without reloading.
    /// </summary>
    private Dictionary<int, GameObject> unActivityUI = new Dictionary<int, GameObject>();  //未显示UI表
    /// <summary>
    /// UI configuration by id, filled by OnUIListLoad and cleared by LoadUIList. RealOpen refuses
    /// any id that is missing from it.
    /// </summary>
    private Dictionary<int, MyGameUIInfo> GameUIIndex = new Dictionary<int, MyGameUIInfo>();
    /// <summary>
    /// Ids in the order their objects were created. HideUIByID does not remove entries, so every
    /// loop over this list checks activityUI before using an id.
    /// </summary>
    private List<int> curUIIndex = new List<int>();     //显示UI队列   
    /// <summary>
    /// Ids whose background load has started but not finished. RealOpen uses it to avoid a second
    /// load. _ShowUI drops a finished load whose id CloseUIByID removed in the meantime.
    /// </summary>
    private List<int> startActivityUI = new List<int>();


    /// <summary>
    /// Goods still to check in TryGoodTip, mapping goods index to needed count. SetTipGoodsList
    /// fills it, and each pass removes one entry.
    /// </summary>
    private Dictionary<int, int> tip_goodsList = new Dictionary<int, int>();

    /// <summary>
    /// Marquee lines waiting for uiBoardCast. ShowBoardCast and ShowTip append to it, and
    /// ClearBoardCast empties it.
    /// </summary>
    public List<string> BroadcastTip = new List<string>();

    /// <summary>
    /// These fields are static, so every instance shares them. temp0 and temp1 hold the current
    /// pair of touch positions, and oldtemp0 and oldtemp1 hold the previous pair, which isEnlarge
    /// compares.
    /// </summary>
    private static Touch touch0;
    private static Touch touch1;
    int count;
    private static Vector2 temp0 = Vector2.zero;
    private static Vector2 temp1 = Vector2.zero;
    private static Vector2 oldtemp0 = Vector2.zero;
    private static Vector2 oldtemp1 = Vector2.zero;
    int suofang_count;
    /// <summary>
    /// Kept between 0 and 1 by TouchPC and TouchMobile and passed to MainPlayer.SetCameraView.
    /// </summary>
    float scale = 1;     //当前画面缩放系数
    /// <summary>
    /// Joystick vector. Its x and z are the screen offset of the tracked finger from where it
    /// touched down, and its y is always 0. It is zero when no joystick finger is down and no
    /// gamepad is present.
    /// </summary>
    public static Vector3 TouchDir = Vector3.zero;   //移动方向
    private static Vector2 touchStart = Vector2.zero;
    /// <summary>
    /// fingerId of the touch that started inside the joystick area, or -1 when no finger is being
    /// tracked.
    /// </summary>
    private static int touchMoveID = -1;
    float mScrollWheel;      //画面缩放
    /// <summary>
    /// Countdown timers for CheckQuest and CheckGuide. They start at 0, so the first check runs on
    /// the first tick in a map.
    /// </summary>
    private float checkQuestTime = 0;
    private float checkGuideTime = 0;

    /// <summary>
    /// Seconds since the last full-bag tip. It starts at 10, which is already past the threshold of
    /// 9 in ShowPackageTips, so the first tip can appear at once.
    /// </summary>
    private float TipsTime_Normal = 10;

    private float TipsTime_Equip = 10;

    /// <summary>
    /// One-shot callbacks run by OnUIOpenEvent after a window opens. The two tables let two callers
    /// each register one handler per id.
    /// </summary>
    Dictionary<int, OnUIOpenEventHandler> uiOpenEvents = new Dictionary<int, OnUIOpenEventHandler>();

    Dictionary<int, OnUIOpenEventHandler> uiOpenHandler = new Dictionary<int, OnUIOpenEventHandler>();

    /// <summary>
    /// A story dialogue held back while a function window is open. ShowWaitTalkMoive replays it
    /// after such a window closes.
    /// </summary>
    public TalkMovieInfo waitTalkMovie = new TalkMovieInfo();

    /// <summary>
    /// Counts down in FixedUpdate. Each time it reaches 0.01 or less it is reset to 1, which gives
    /// the once-per-second work its timing.
    /// </summary>
    float useTime = 1;       //逻辑计时
    /// <summary>
    /// Seconds NPCTalkShowMainUI waits, after UINPCTalk.bShowMain_ turns false, before switching
    /// back to the main UI camera.
    /// </summary>
    public float showMainTime = 2.0f;

    public float talkMovie_WaiteTime = 0f; //NPC说话的时间
    bool bWaitTalk = false;//是否等待在说话

    public bool talkMovie_showEnd = true;//NPC说话是否正在播放    true：播完   false：包含主线
    /// <summary>
    /// Shake state used by UpdateShake. shakeIndex counts finished phases, tempTime is time spent
    /// in the current phase, shakeTime is the length of one phase, and shake is the current phase's
    /// target offset.
    /// </summary>
    private EShakeType shakeType = EShakeType.NONE;
    private GameObject objShake;
    private int shakeIndex = 0;
    private bool bShake;
    private float shake;
    private float shakeL;
    private float shakeR;
    private float shakeTime;
    private float tempTime;
    private float offsetX;
    private float offsetY;
    private float offsetZ;

    /// <summary>
    /// Public flags that ask CheckGoldRedTip to run a delayed red-dot check. Each flag clears
    /// itself once its check runs.
    /// </summary>
    public bool StartCheck_gold;
    public bool StartCheck_goods;

    /// <summary>
    /// Delay timers for the two red-dot checks. They start at 0, so the first check runs on the
    /// first tick after its flag is set. Later checks wait about 5 seconds.
    /// </summary>
    private float checkTime1;
    private float checkTime2;

    /// <summary>
    /// Counted down once a second by UpdateRedByTime. It is reset to 10, so the periodic red-dot
    /// refresh runs every ten seconds while in a map.
    /// </summary>
    [HideInInspector]
    private int updateCheckTime = 10;//检测红点间隔

    public bool AutoOpenNPC = true;
    public bool AutoMoveNPC = true;
    public bool AutoUseSkill = true;
    //--------------------------------------
    void Update()
    {
        // Runs once a frame. Touch and gamepad movement is read here, while the timed checks run
        // in FixedUpdate.
        TouchCtrl();
    }

    #region 绑定ui打开事件
    /// <summary>
    /// Static, so entries outlive any single instance. RealOpen calls the TryOpen registered for an
    /// id and refuses to open the window when it returns false.
    /// </summary>
    static Dictionary<UI_ID_NAME, TryOpen> onOpenEvent = new Dictionary<UI_ID_NAME, TryOpen>();
    /// <summary>
    /// When an id has an entry here, Open calls that function and returns true without opening the
    /// window itself.
    /// </summary>
    static Dictionary<UI_ID_NAME, OpenMsg> OpenMSG = new Dictionary<UI_ID_NAME, OpenMsg>();
    /// <summary>
    /// Reopen hand-off written by SetUIReOpenData. The next time window NeedOpenID opens and
    /// LastOpenUIID is not 0, its reopen info is set to LastOpenUIID with ObjUIData, and all three
    /// are cleared.
    /// </summary>
    static int LastOpenUIID = 0;
    static int NeedOpenID = 0;
    static object ObjUIData = null;
    /// <summary>
    /// Uses index assignment, so registering the same id again replaces the earlier delegate
    /// instead of throwing.
    /// </summary>
    static void AddOnOpenEvent(UI_ID_NAME uiID, TryOpen _event)
    {
        onOpenEvent[uiID] = _event;
    }
    /// <summary>
    /// Passes the registration to GoWayInfo. This manager keeps no copy of it.
    /// </summary>
    static void SetGoWayInfo(UI_ID_NAME uiID, OnGoWayInfo _event)
    {
        GoWayInfo.SetGoWayInfo(uiID, _event);
    }

    /// <summary>
    /// Called from Initiialize. Every row assigns by key, so running it again, or listing an id
    /// twice, keeps the last delegate for that id.
    /// </summary>
    void InitEvent()
    {
        AddOnOpenEvent(UI_ID_NAME.UIArena, UIArena.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UIXuanShang, UIXuanShang.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UIMall, UIMall.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UISocialMail, UISocialMail.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UIQA, UIQA.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UIRechargeSystem, UIRecharge.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UITrade, UITrade.TryOpen);
        AddOnOpenEvent(UI_ID_NAME.UISkill, UISkill.TryOpen);
        //Go Way
        SetGoWayInfo(UI_ID_NAME.UIRoleMain, UIRoleMainCtrl.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIElderScrolls, UIElderScrolls.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIWorldBOSS, UIWorldBoss.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIJLLC, UIJLLC.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIGameActive, UIGameActive.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIRechargeSystem, UIRechargeSyetem.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIEquipment, UIEquipment.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIMall, UIMall.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIGenie, UIGenie.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIShop, UIShop.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIBeStrong, UIBeStrong.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UITotem, UITotem.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIGenie, UIGenie.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UISystemSetting, UISysSetting.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIHeCheng, UIHeCheng.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIMap, UIMap.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIWelfare, UIWelfare.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIWelfare, UIWelfare.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIActiveCopy, UIActiveCopy.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UITrade, UIMyTrade.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIQuest, UIQuest.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIRoom, UI_Room.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UISocialMail, UISocialMail.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIRolePackage, UIRolePackage.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UILottery, UILottery.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIActiveShop, UIActiveShop.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UISkill, UISkill.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIWIngSystem, UIWingSystem.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIDevilSealed, UIDevilSealed.SetGoWayInfo);
        SetGoWayInfo(UI_ID_NAME.UIRank, UIRank.SetGoWayInfo);
    }
    /// <summary>
    /// Opening UIQA or UIXuanShang through Open calls these request functions instead of opening
    /// the window directly.
    /// </summary>
    void InitOpenMSG()
    {
        OpenMSG[UI_ID_NAME.UIQA] = UIQA.AskData;
        OpenMSG[UI_ID_NAME.UIXuanShang] = UIXuanShang.SendQuest;
    }
    #endregion
    //--------------------------------------
    public void RefreshAllUILabelLocation()
    {
        // Passing true includes inactive children, so labels inside hidden windows are refreshed
        // as well. Only labels with a LocalLanguageID above 0 are updated.
        MyNGUITranslateLabel[] localizeLabels_Last = this.gameObject.GetComponentsInChildren<MyNGUITranslateLabel>(true);
        for (int j = 0; j < localizeLabels_Last.Length; j++)
        {
            if (localizeLabels_Last[j] != null && localizeLabels_Last[j].LocalLanguageID > 0)
            {
                localizeLabels_Last[j].SetLocation();
            }
        }
    }

    /// <summary>
    /// Moves the bar back under the message tip's parent before hiding it, so it no longer rides
    /// along with the window that showed it.
    /// </summary>
    public void HideItemPirce()
    {
        itemPrice.transform.parent = ui_messageTip.transform.parent;
        itemPrice.gameObject.SetActive(false);
    }
    public void GoRechareBtn(bool bShowBtn)
    {
        itemPrice.bShowAddButton(bShowBtn);
    }
    /// <summary>
    /// Attaches the bar to tranParent at local position (32, 338, 0) with scale 0.85, makes it
    /// visible and calls Init again. For example, a shop window passes its own root transform.
    /// </summary>
    public void ShowItemPrice(Transform tranParent)
    {
        itemPrice.transform.parent = tranParent;
        itemPrice.transform.localPosition = new Vector3(32, 338, 0);
        itemPrice.transform.localScale = Vector3.one * 0.85f;
        itemPrice.gameObject.SetActive(true);
        itemPrice.Init();
    }

    public void SetCurrency(int pos, int currecyType)
    {
        itemPrice.SetCurrency(pos, currecyType);
    }

    public void SetCurrencys(int cType1, int cType2, int cType3)
    {
        itemPrice.SetCurrencys(cType1, cType2, cType3);
    }

    /// <summary>
    /// Sets the bar's three slots to gold, coupons and produce gems, in that order.
    /// </summary>
    public void SetDefaultCurrency()
    {
        itemPrice.SetCurrencys(MoneyType.Gold, MoneyType.Coupons, MoneyType.ProduceGem);
    }

    public void RefreshUIItemPrice()
    {
        itemPrice.RefreshData();
    }

    /// <summary>
    /// Hides the common overlays and clears the queues they display. With NeedHideSomthing true,
    /// the equip tip and achievement popup use TemporarilyHide instead of Hide; ReturnLogin passes
    /// true. HUD pieces other than uiTop and uiTopRight are left alone.
    /// </summary>
    public void CloseAllCommon(bool NeedHideSomthing = false)
    {
        if (uiGTip_BR != null)
        {
            if (NeedHideSomthing)
            {
                uiGTip_BR.TemporarilyHide();
            }
            else
            {
                uiGTip_BR.Hide();
            }

        }
        // Empties the global message queue and the story dialogue queue before the windows showing
        // them are hidden.
        Global.ClearAllMessageTip();
        Global.talkMovieList.Clear();

        if (uiWaitServer != null)
            uiWaitServer.Hide();

        if (ui_messageTip != null)
            ui_messageTip.Hide();
        if (uiguide != null)
            uiguide.Hide();
        if (uiGTip != null)
            uiGTip.Hide();
        if (uiBatch != null)
            uiBatch.Hide();
        if (uiTop != null)
            uiTop.Hide();
        // ClearBoardCast uses uiBoardCast without its own check, hence the guard here.
        // ClearNomalTipAll and ClearBLTipAll check for null themselves.
        if (uiBoardCast != null)
            ClearBoardCast();
        ClearNomalTipAll();
        ClearBLTipAll();
        if (uiReborn != null)
            uiReborn.Hide();
        if (uiProgressBar != null)
            uiProgressBar.Hide();

        if (uinpcTalk != null)
            uinpcTalk.Hide(true);

        if (uiTalkMovie != null)
            uiTalkMovie.Hide();

        if (uiAchieveReach != null)
        {
            if (NeedHideSomthing)
                uiAchieveReach.TemporarilyHide();
            else
                uiAchieveReach.Hide();
        }

        if (uiPowerChange != null)
            uiPowerChange.Hide();

        if (uiHelp != null)
            uiHelp.CloseHelpUI();

        if (uiEffect != null)
        {
            uiEffect.Hide();
        }
        if (topTip != null)
            topTip.Hide();

        if (uiBottomTip != null)
            uiBottomTip.Hide();

        if (null != uiTopRight)
            uiTopRight.Hide();

    }



    /// <summary>
    /// Hides only the top banner tip, if it is loaded.
    /// </summary>
    public void CloseTopTIp()
    {
        if (null != topTip)
            topTip.Hide();
    }


    /// <summary>
    /// Called from _ShowUI for windows that are not common. It stores references to the main HUD
    /// panels and ignores every other id. UITopRight and UIRight are hidden on arrival, so they
    /// stay hidden until ShowMainUI or OpenMainUI shows them.
    /// </summary>
    private void MainUIIsLoad(UI_ID_NAME idName, GameObject obj)
    {
        switch (idName)
        {
            case UI_ID_NAME.UIBottomRight:
                uiBR = obj.GetComponent<UIBottomRight>();
                break;
            case UI_ID_NAME.UIBottomLeft:
                uiBL = obj.GetComponent<UIBottomLeft>();
                break;
            case UI_ID_NAME.UIBottom:
                uiBottom = obj.GetComponent<UIBottom_new>();
                // UIBottom and UIBottomTip can finish loading in either order. Whichever arrives
                // second puts the bottom tip under the bottom panel, here or in _CommonUIIsLoad.
                if (uiBottomTip != null)
                {
                    uiBottomTip.transform.parent = uiBottom.transform;
                }
                break;
            case UI_ID_NAME.UITopLeft:
                uiTopL = obj.GetComponent<UITopLeft_New>();
                break;
            case UI_ID_NAME.UILeft:
                uiLeft = obj.GetComponent<UILeft_new>();
                break;
            case UI_ID_NAME.UITopRight:
                uiTopRight = obj.GetComponent<UITopRight>();
                uiTopRight.Hide();
                break;
            case UI_ID_NAME.UIRight:
                uiMyRight = obj.GetComponent<UIRight>();
                uiMyRight.Hide();
                break;
        }
    }

    /// <summary>
    /// Called from _ShowUI for common overlays. The object is switched off first, then its
    /// component is stored. Some cases switch it back on: NormalTip, BLTip and ProShow call Show,
    /// AddGoodsTip is reactivated and PowerChange is set active. Ids with no case stay inactive.
    /// </summary>
    private void _CommonUIIsLoad(UI_ID_NAME idName, GameObject obj)
    {
        obj.SetActive(false);
        switch (idName)
        {
            case UI_ID_NAME.UIGuide:
                uiguide = obj.GetComponent<UIGuide>();
                break;
            case UI_ID_NAME.UINpcTalk:
                uinpcTalk = obj.GetComponent<UINPCTalk>();
                break;
            case UI_ID_NAME.UITalkMovie:
                uiTalkMovie = obj.GetComponent<UITalkMovie>();
                break;
            //UI
            case UI_ID_NAME.UIWaitForServer:
                uiWaitServer = obj.GetComponent<UIWaitServer>();
                break;
            case UI_ID_NAME.UIMessageTip:
                ui_messageTip = obj.GetComponent<UI_Message>();
                break;
            case UI_ID_NAME.UIGoodTip:
                uiGTip = obj.GetComponent<UIGoodsTips>();
                break;
            case UI_ID_NAME.UITop:
                uiTop = obj.GetComponent<UITop>();
                uiTop.Hide();
                break;
            case UI_ID_NAME.UIRight:
                uiMyRight = obj.GetComponent<UIRight>();
                uiMyRight.Hide();
                break;
            case UI_ID_NAME.UITopRight:
                uiTopRight = obj.GetComponent<UITopRight>();
                uiTopRight.Hide();
                break;
            case UI_ID_NAME.UIBatchGoods:
                uiBatch = obj.GetComponent<UIBatchGoods>();
                break;
            case UI_ID_NAME.UIReborn:
                uiReborn = obj.GetComponent<UIReborn>();
                uiReborn.Hide();
                break;
            case UI_ID_NAME.UIEquipTip:
                uiGTip_BR = obj.GetComponent<UIGtip_BR>();
                break;
            case UI_ID_NAME.UI_TopTip:
                topTip = obj.GetComponent<UI_TopTip>();
                break;
            case UI_ID_NAME.UIBoardCast:
                uiBoardCast = obj.GetComponent<UIBoardCast>();
                break;
            case UI_ID_NAME.UINormalTip:                          //中央飘字提示
                uiNormalTip = obj.GetComponent<UINormalTip>();
                uiNormalTip.Show();
                break;
            case UI_ID_NAME.UIBLTip:                              //左下飘字提示
                uiBTip = obj.GetComponent<UIBLTip>();
                uiBTip.Show();
                break;
            case UI_ID_NAME.UIProShow:
                uiProShow = obj.GetComponent<UIProShow>();
                uiProShow.Show();
                break;
            case UI_ID_NAME.ItemPrice:
                itemPrice = obj.GetComponent<Item_Price3>();
                itemPrice.Init();
                break;
            case UI_ID_NAME.UIProgressBar:
                uiProgressBar = obj.GetComponent<UI_ProgressBar>();
                uiProgressBar.Hide();
                break;
            case UI_ID_NAME.UIPowerCHange:
                uiPowerChange = obj.GetComponent<UIPowerChange>();
                // The lock widget must be a child named ObjLock inside the power-change prefab. If
                // it is missing, Find returns null and GetComponent throws.
                uiLock = uiPowerChange.transform.Find("ObjLock").GetComponent<UILock>();
                uiLock.Init();
                uiPowerChange.gameObject.SetActive(true);
                break;
            case UI_ID_NAME.UIBlackScreen:
                uiBlackScreen = obj.GetComponent<UIBlackScreen>();
                uiBlackScreen.Hide();
                break;
            case UI_ID_NAME.UIAchieveReach:
                uiAchieveReach = obj.GetComponent<UIAchieveReach>();
                uiAchieveReach.Hide();
                break;
            case UI_ID_NAME.UIScriptClient:
                uiScriptClient = obj.GetComponent<UIScriptClient>();
                uiScriptClient.Hide();
                break;
            case UI_ID_NAME.UIEffect:
                uiEffect = obj.GetComponent<UIEffect>();
                uiEffect.Hide();
                break;
            case UI_ID_NAME.UIHelp:
                uiHelp = obj.GetComponent<UIHelp>();
                uiHelp.Hide();
                break;
            case UI_ID_NAME.UIAddGoodsTip:
                obj.SetActive(true);
                uiAddGoodsTip = obj.GetComponent<UIAddGoodsTip>();
                break;
            case UI_ID_NAME.UIBottomTip:
                uiBottomTip = obj.GetComponent<UIBottomTip>();
                uiBottomTip.Hide();
                if (uiBottom != null)
                {
                    uiBottomTip.transform.parent = uiBottom.transform;
                }
                break;
        }
    }

    public void CreateNuQiEffect(uint mID)
    {
    }

    /// <summary>
    /// Does nothing unless a main camera exists. The container is made once under center. Each call
    /// loads and instantiates a fresh DropEP prefab from Resources, adds a DropEp component and
    /// starts it toward endPos.
    /// </summary>
    public void CreateTankEffect(Vector3 endPos)
    {

        if (Camera.main != null)
        {
            if (TranNuQi == null)
            {
                TranNuQi = new GameObject("tNuQi").transform;
                TranNuQi.parent = center;
                TranNuQi.localPosition = Vector3.zero;
                TranNuQi.localScale = Vector3.one;
            }

            DropEp drop = (GameObject.Instantiate(Resources.Load("DropEP")) as GameObject).AddComponent<DropEp>();
            drop.transform.parent = TranNuQi;
            drop.transform.localScale = Vector3.one;
            drop.transform.localPosition = Vector3.zero;
            drop.Begin(endPos, true);
        }
    }

    /*---------------------------
	 * 显示主UI
	 * -------------------------*/
    public void ShowMainUI()
    {
        // Shows every HUD panel that has loaded. The equip tip and achievement popup use TryShow,
        // which leaves the choice to them. uiTop is not reshown here even though HideMainUI hides
        // it.
        if (null != uiTopL)
            uiTopL.Show();
        if (null != uiTopRight)
            uiTopRight.Show();

        if (uiGTip_BR != null)
            uiGTip_BR.TryShow();

        if (uiAchieveReach != null)
            uiAchieveReach.TryShow();


        //-----------------------------
        if (uiBR != null)
            uiBR.Show();
        if (uiBottom != null)
            uiBottom.Show();
        if (uiBL != null)
            uiBL.Show();
        if (uiLeft != null)
            uiLeft.Show();
        if (uiMyRight != null)
            uiMyRight.Show();

        // Static switch on UIAddGoodsTip, so it applies even when the component has not loaded.
        UIAddGoodsTip.SetShow(true);
    }

	public void ClearRoomTip()
	{
		if (null != uiLeft)
		{
			uiLeft.ClearRoomTip();
		}
	}

    /*---------------------------
	 * 隐藏主UI
	 * -------------------------*/
    public void HideMainUI()
    {
        // Hides the main HUD panels and uiTop. Common overlays such as tips and dialogues keep
        // their state.
        if (null != uiTopL)
            uiTopL.Hide();
        if (null != uiTopRight)
            uiTopRight.Hide();
        if (null != uiTop)
            uiTop.Hide();
        //隐藏
        if (null != uiBR)
            uiBR.Hide();
        if (null != uiBL)
            uiBL.Hide();
        if (null != uiBottom)
            uiBottom.Hide();
        if (null != uiLeft)
            uiLeft.Hide();
        if (null != uiMyRight)
            uiMyRight.Hide();
    }

    #region 各Top链接
    /// <summary>
    /// The static is set before Open, so it is in place whether the window is reactivated at once
    /// or created later when its load completes.
    /// </summary>
    public void ShowPlayerUIByEMainUIType(EMainUIType type)
    {
        UIRoleMainCtrl.OpenUIOnShow = type;
        Open(UI_ID_NAME.UIRoleMain);
    }
    #region 新手引导
    /// <summary>
    /// Uses both references without null checks, so the equip tip and message tip must already be
    /// loaded.
    /// </summary>
    public void HideByGuide()
    {
        uiGTip_BR.TemporarilyHide();
        ui_messageTip.TemporarilyHide();
    }
    public void CheckGoodIsDeletetip(int gID)
    {
        if (uiGTip_BR != null)
        {
            uiGTip_BR.CheckGoodIsDelete(gID);

        }
    }
    /// <summary>
    /// Forces the message tip to show even though UIGuide.bShowGuide may still be set.
    /// </summary>
    public void showUIAfterGuide()
    {
        uiGTip_BR.TryShow();
        TryToShowMessageTip(true);
    }

    public void HideTopLeft()
    {
        if (null != uiTopL)
            uiTopL.Hide();
    }
    #endregion


    /*---------------------------
	 * 左上界面操作
	 * -------------------------*/
    public void ShowTopLRedTip()
    {
        // When the role window exists, active or hidden, it is also flagged to refresh its red
        // dots.
        if (null != uiTopL)
        {
            uiTopL.UpdateRedTip();
            if(HasThisUI(UI_ID_NAME.UIRoleMain))
            {
                UIRoleMainCtrl.bRefreshRedTip = true;
            }
        }
    }
    public void UpdateLvl(int lvl)
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateLv(lvl);
        }
    }
    public void UpdateOccName()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateOccName();
        }
    }
    public void UpdateOccIcon()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateOccIcon();
        }
    }
    public void UpdateHp()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateHpBar();
        }
    }
    public void UpdateMp()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateMpBar();
        }
    }
	/// <summary>
	/// The top-left power display is always refreshed. The change popup appears only when
	/// ShowChange is set and the value went up.
	/// </summary>
	public void UpdatePower(int changeValue, bool ShowChange, int oldValue)
    {
        if (null != uiTopL)
        {
            uiTopL.UpdatePower();
        }
        if (ShowChange)
        {
            if (null != uiPowerChange && changeValue > 0)
            {
			    uiPowerChange.ShowFight(changeValue, oldValue);
            }
        }
    }

    /// <summary>
    /// Forwards the lock state to the widget found inside the power-change prefab. TouchCtrl stops
    /// reading input while UILock.IsLocked is true.
    /// </summary>
    public void SetLockScreen(bool block)
    {
        if (null != uiLock)
        {
            uiLock.SetLock(block);
        }
    }

    public void UpDateVipExp()
    {
        if (null != uiTopL)
        {
            uiTopL.UpDateVipExperience();
        }
    }
	
    /// <summary>
    /// Unlike UpdatePower, the pet popup appears for any changeValue, including zero or negative
    /// ones.
    /// </summary>
    public void UpdatePetPower(int changeValue, bool ShowChange, int oldValue)
    {
        if (ShowChange)
        {
            if (null != uiPowerChange)
            {
                 uiPowerChange.ShowPetFight(changeValue, oldValue);
            }
        }
    }
    public void UpdatePKState()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdatePKState();
        }
    }

    public void CheckTeamState()
    {
        if (null != uiTopL)
        {
            uiTopL.CheckIsLeader();
        }
    }

    public void SetVipLevel()
    {
        if (null != uiTopL)
        {
            uiTopL.SetVipLevel();
        }
    }

    public void UpdateEp()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateEP();
        }
    }

    public void UpdateBuildingHp()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateBuildingHp();
        }
    }

    public void UpdateNeedShowBuild()
    {
        if (null != uiTopL)
        {
            uiTopL.UpdateNeedShowBuild();
        }
    }

    public void ShowEpEffect()
    {
    }


    /*---------------------------
	 * 右下界面操作
	 * -------------------------*/
    public void ShowPreGift()
    {
        if (null != uiTopL)
            uiTopL.ShowPreGift();
    }

    /// <summary>
    /// Sets the static flag for the top-right buttons, so it applies even when that panel has not
    /// loaded. It then refreshes the bottom, bottom-left, right and top-left red dots.
    /// </summary>
    public void ShowAllUIRedTip()
    {
        if (null != uiBottom)
            uiBottom.UpdateRedTip();
        if (null != uiBL)
            uiBL.UpdateRedTip();
        if (null != uiMyRight)
            uiMyRight.SetRedTip();

        UITopRight_Btn.up_red_tip = true;
        ShowTopLRedTip();
    }


    /*---------------------------
	 * 右上界面操作
	 * -------------------------*/
    public void UpdateThousandMapName(string strMap)
    {
        if (null != uiTopRight)
        {
            uiTopRight.UpdateThousandMapName(strMap);
        }
    }

    public void ShowFunctionBtn(TopRightBtnType type)
    {
        if (uiTopRight != null)
        {
            uiTopRight.ShowFunctionBtn(type);
        }
    }

    public void UpdateBloodRoomBtn()
    {
        if (null != uiTopRight)
        {
            uiTopRight.UpdateBloodBtn();
        }
    }

    public void ShowCocktailParty(bool bShow)
    {
        if (null != uiTopL)
            uiTopL.ShowCocktailParty(bShow);
    }

    public void SortFBtn()
    {
        if (null != uiTopRight)
        {
            uiTopRight.SortFBtn();
        }
    }

    public void UpdateBeginObj()
    {
    }
    public void UpdateBeginActiveObj()
    {
        if (uiTopRight != null)
        {
            uiTopRight.UpdateBeginActiveObj();
        }
    }
    #region 服务器类型控制UI

    /// <summary>
    /// 进入场景时的特殊处理
    /// </summary>
    private void DisposSpecial()
    {
        // Clears the server-wide boss kill messages on entering any scene except the two listed
        // types.
        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_LEADERWAR && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_FVE)
        {
            //清除所有全服击杀boss信息
            UIBossHurt.ClearAllMsgData();
        }

        if (SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_LOADBALANCE)
        {

        }
    }

    /// <summary>
    /// Rebuilds the HUD for the current server scene type. topTip is used without a null check. The
    /// bottom tip is shown with text 0 at the start and hidden again at the end, after every panel
    /// has applied ShowServerTypeUI.
    /// </summary>
    public void ShowServerTypeUI()
    {
        topTip.Hide();
        ShowBottomTip(0);
        DisposSpecial();
        ShowMainUI();
        if (null != uiTop)
            uiTop.ShowServerTypeUI();

        if (null != uiTopRight)
            uiTopRight.ShowServerTypeUI();
        if (null != uiBR)
        {
            uiBR.ShowServerTypeUI();
        }
        if (null != uiTopL)
        {
            uiTopL.ShowServerTypeUI();
        }
        if (null != uiLeft)
            uiLeft.ShowServerTypeUI();
        if (null != uiBottom)
            uiBottom.ShowServerTypeUI();
        if (null != uiBL)
            uiBL.ShowServerTypeUI();
        if (null != uiMyRight)
            uiMyRight.ShowServerTypeUI();
        HideBottomTip();
    }

    /// <summary>
    /// Lighter refresh than ShowServerTypeUI. Only the top-right, bottom and right panels
    /// re-evaluate their buttons.
    /// </summary>
    public void UpdateFunctionBtn()
    {
        if (null != uiTopRight)
            uiTopRight.ShowServerTypeUI();
        if (null != uiBottom)
            uiBottom.ShowServerTypeUI();
        if (null != uiMyRight)
        {
            uiMyRight.ShowServerTypeUI();
        }
    }

    /// <summary>
    /// Ignored outside room scenes. The two left-panel stage types forward the message fields to
    /// uiLeft. The elder type only records stringid as the map's elder id.
    /// </summary>
    public void SetRoomStage(MSGS2C_SHOWREGIONRECOUNTDIALOG msg)
    {
        if (SceneManager.CurrTypeIsRoom)
        {
            switch ((EShowRoomType)msg.internalid)
            {
                case EShowRoomType.ESHOW_LEFTTYPE1:
                case EShowRoomType.ESHOW_LEFTTYPE2:
                    if (null != uiLeft)
                        uiLeft.SetRoomStage((EShowRoomType)msg.internalid, (int)msg.mapid, (int)msg.stringid, (int)msg.timeleft, msg.strParams);
                    break;
                case EShowRoomType.ESHOWL_ELDER:
                    SceneManager.SetMapElderID((int)msg.stringid);
                    break;
            }
        }
    }

    public void SetRoomXuwuTime(MSGS2C_COPYROOM_SPACEMARKINFO msg)
    {
        if (null != uiLeft)
        {
            uiLeft.XuwuCDT((int)msg.endtime);
        }
    }
    public void SetRoomXuwuValue(MSGS2C_COPYROOM_SPACEMARKANGER msg)
    {
        if (null != uiLeft)
        {
            uiLeft.SetXuwuStage((int)msg.anger);
        }
    }

    public void ShowRoomTime(int strID, int num)
    {
    }

    /// <summary>
    /// HideCountDown uses uiTop without a null check, so UITop must be loaded.
    /// </summary>
    public void ClearRoomTimeShow()
    {
        HideCountDown();
    }
    #endregion
    /// <summary>
    /// 组队界面操作
    /// </summary>

    public void ShowNewFunction()
    {
        if (null != uiMyRight)
            uiMyRight.ShowNewFunction();
    }


    public void SetMatchingShow()
    {
        if (null != uiBottom)
            uiBottom.SetMathingShow();
    }
    /// <summary>
    /// 更新右下角活动
    /// </summary>
    public void ShowGameAtipShow()
    {
        if (null != uiBR)
            uiBR.SetGameATipShow();
    }

    public void SetNewPlayerGift()
    {
        if (null != uiTopRight)
            uiTopRight.SetNewPlayerGift();
    }

    public void SetChargeBtnState()
    {
        if (null != uiTopRight)
            uiTopRight.SetChargeBtnState();
    }

    public void HideMinMap()
    {
        if (null != uiTopRight)
            uiTopRight.Hide();
    }

    public void UpdateBattleRes()
    {
        if (null != uiTopRight)
        {
            uiTopRight.UpdateBattleRes();
        }
    }

    public void UpdateTopRightBtnList(bool bshow)
    {
        if (null != uiTopRight)
            uiTopRight.UpdateTopRightBtnList(bshow);
    }

    public void UpdateBattleTank(float posX, float posY, int state)
    {
        if (null != uiTopRight)
        {
            uiTopRight.UpdateBattleTank(posX, posY, state);
        }
    }
    /// <summary>
    /// The argument is inverted for UIMove. For example, ShowBottomRight(false) calls
    /// uiBR.UIMove(true).
    /// </summary>
    public void ShowBottomRight(bool bshow)
    {
        if (null != uiBR)
        {
            uiBR.UIMove(!bshow);
        }
    }

    public UIBottomRight GetBR()
    {
        return uiBR;
    }

    /// <summary>
    /// Returns Vector3.zero when the right panel has not loaded.
    /// </summary>
    public Vector3 GetElderBtnPos()
    {
        if (null != uiMyRight)
        {
            return uiMyRight.GetElderBtnposition();
        }
        return Vector3.zero;
    }
    public void SetElderBtnEffect(bool bShow)
    {
        if (null != uiMyRight)
        {
            uiMyRight.SetElderBtnEffect(bShow);
        }
    }

    public void ShowActiveBuffBtn()
    {
        if (null != uiMyRight)
        {
            uiMyRight.ShowQMBuffBtn();
        }
    }
    public void ShowActiveBuffUI(List<ServerActiveBuffInfo> mylist)
    {
        if (null != uiMyRight)
        {
            uiMyRight.ShowQMBuffUI(mylist);
        }
    }
    public void SHowActiveBuffRed()
    {
        if (null != uiMyRight)
        {
            uiMyRight.SHowQMBuffRed();
        }
    }

    public void ShowLimitActive(int ActID)
    {
    }

    public void HideTouchDir()
    {
        if (uiBL != null)
        {
            uiBL.Hide();
        }
    }

    public void UpdateRoleBtnRotate()
    {
        if (uiBL != null)
        {
            uiBL.HideRoleBtn();
        }
    }
    public void ShowTouchDir(Vector3 v3)//移动指示
    {
        if (uiBL != null)
        {
            uiBL.SetDir(v3);
        }
    }

    /// <summary>
    /// The bottom-right panel moves the opposite way from the role button. ShowRoleBtn(true) calls
    /// ShowBottomRight(false), which calls uiBR.UIMove(true).
    /// </summary>
    public void ShowRoleBtn(bool bshow)
    {
        if (uiBottom != null)
        {
            uiBottom.ShowRoleBtn(bshow);
        }
        if (uiBR != null)
        {
            UnitySingleton<UIManager>.Instance.ShowBottomRight(!bshow);
        }
    }
    public void UpdateBtnTeamAdmin()
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateTeamApplyBtn();
        }
    }

    public void SortRoleBtn_()
    {
        if (uiBottom != null)
        {
            uiBottom.SortRBtn();
        }
    }
    public void ShowCarriage()
    {
        if (uiBottom != null)
        {
            uiBottom.ShowCarriage();
        }
    }

    public void ShowExpRoom(MSGS2C_COPYROOM_SKILLSCRIPTLIST msg)
    {
        if (uiBottom != null)
        {
            uiBottom.SetExpDD(msg);
        }
    }

    public void UpdateExpSkill(MSGS2C_COPYROOM_UPDATESKILLSCRIPT msg)
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateExpDD(msg);
        }
    }

    public void UpdateExp()
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateExp();
        }
    }

    public void UpdateExpEffect()
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateExpEffect();
        }
    }

    /// <summary>
    /// Returns null when the bottom panel has not loaded.
    /// </summary>
    public Transform GetLeftQueEffectFrom()
    {
        if (uiBottom != null)
        {
            return uiBottom.GetLeftQueEffectFrom();
        }
        return null;
    }

    public void UpdateShowRideBtn()
    {
        if (null != uiBottom)
        {
            uiBottom.UpdateShowRideBtn();
        }
    }
    /// <summary>
    /// Also reruns the bottom-right panel's scene-type layout, so its buttons follow the building
    /// change.
    /// </summary>
    public void UpdateBuildingButton()
    {
        if (null != uiBottom)
        {
            uiBottom.UpdateBuildingButton();
        }
        if (null != uiBR)
        {
            uiBR.ShowServerTypeUI();
        }
    }
    /// <summary>
    /// 是否显示主角信息
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowBottomChatUI(bool bShow)
    {
        // Switches the whole bottom GameObject on or off, bypassing the panel's own Show and Hide.
        if (uiBottom != null)
        {
            uiBottom.gameObject.SetActive(bShow);
        }
    }
    /// <summary>
    /// 活动buff控制
    /// </summary>

    public void UpdatePKBuff()
    {
        if (uiBottom != null)
        {
            uiBottom.UpdatePKBuff();
        }
    }

    public void ShowSpeaker(bool bshow)
    {
        if (uiBottom != null)
        {
            uiBottom.ShowSpeaker(bshow);
        }
    }

    public void UpdateCarriage(bool bshow)
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateCarriage(bshow);
        }
    }

    public void UpdateOffline()
    {
        if (uiBottom != null)
        {
            uiBottom.UpdateShowofflineBtn();
        }
    }

    public void ShowNPCHead()
    {
        if (uiTop != null)
            uiTop.ShowHeadInfo();
    }

    public void HideNPCHead()
    {
        if (uiTop != null)
            uiTop.HideNormal();
    }

    public void UpdateHeadHP()
    {
        if (uiTop != null)
            uiTop.UpdateHp();
    }

    /// <summary>
    /// 左侧界面操作
    /// </summary>

    public void HideLeft()
    {
        if (uiLeft != null)
            uiLeft.Hide();
    }

    //左侧活动界面操作

    public void UpdateQuest()
    {
        if (uiLeft != null)
            uiLeft.SetUpdateQuset();
    }
    public void UpdateChangeTargetQuest(Quest quest)
    {
        if (uiLeft != null)
            uiLeft.SetUpOneQuestVariable(quest);
    }

    /// <summary>
    /// After refreshing the team list, quick-chat channel 2 is shown only while the team has at
    /// least one member.
    /// </summary>
    public void UpdateTeam()
    {
        if (uiLeft != null)
            uiLeft.UpdateTeam();
        SetQuickChatShow(2, UnitySingleton<TeamManager>.Instance.teamMember.Count > 0);
    }
    public void SetQuickChatRedShow(int type, bool bShow)
    {
        if (uiBottom != null)
        {
            uiBottom.SetQuickRedShow(type,bShow);
        }
    }
    /// <summary>
    /// Sets the two quick-chat red dots from UIChat's flags: channel 1 from new trade chat and
    /// channel 2 from new team chat.
    /// </summary>
    public void SetQuickChatRedShow()
    {
        if (uiBottom != null)
        {
            uiBottom.SetQuickRedShow(1, UIChat.haveNewTradeChat);
            uiBottom.SetQuickRedShow(2, UIChat.haveNewTeamChat);
        }
    }
    public void SetQuickChatShow(int type, bool bShow)
    {
        if (uiBottom != null)
        {
            uiBottom.SetQuickChatShow(type, bShow);
        }
    }

    public void UpdateInvite()
    {
        if (uiLeft != null)
        {
            uiLeft.ShowInviteRedTips();
        }
    }
    #endregion
    //--------------------------------------

    #region 服务器等待
    /// <summary>
    /// 是否显示等待界面
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowServerWait(bool bShow = true,bool ShowBg=true)
    {
        _ShowServerWait(bShow, 0, ShowBg);
    }
    /// <summary>
    /// 是否显示等待界面
    /// </summary>
    /// <param name="bShow"></param>
    public void ShowServerWait(bool bShow, int type)
    {
        _ShowServerWait(bShow, type, true);
    }
    /// <summary>
    /// Does nothing until UIWaitForServer has loaded. The public overloads pass type 0 unless a
    /// type is given.
    /// </summary>
    private void _ShowServerWait(bool bShow, int type,bool ShowBg=true)
    {
        if (null == uiWaitServer)
            return;

        if (bShow)
        {
            uiWaitServer.ShowInType(type,ShowBg);
        }
        else
        {
            uiWaitServer.Hide();
        }
    }
    #endregion

    #region NPC对话
    /// <summary>
    /// The box is skipped while a story dialogue is playing, that is, while talkMovie_showEnd is
    /// false.
    /// </summary>
    public void ShowNpcTalk(MSGS2C_OPENNEWTALKBOX msg)
    {
        if (null != uinpcTalk && talkMovie_showEnd)
            uinpcTalk.ShowTalk(msg);
    }

    public void ShowNpcTalk(MSGS2C_OPENNEWTALKBOXEX msg)
    {
        if (null != uinpcTalk && talkMovie_showEnd)
            uinpcTalk.ShowTalk(msg);
    }

    public void StatueTalk()
    {
        if (null != uinpcTalk)
            uinpcTalk.StatueTalk();
    }

    public void HideNpcTalk()
    {
        if (null != uinpcTalk)
            uinpcTalk.Hide(true);
    }
    #endregion
    //--------------------------------------

    #region 物品提示
    public void TryToShowMessageTip(bool bForceShow = false)
    {
        // While a guide is showing, the message tip stays hidden unless bForceShow is true.
        if (!UIGuide.bShowGuide || bForceShow)
        {
            if (ui_messageTip != null)
                ui_messageTip.ShowTip();
        }
    }

    /// <summary>
    /// All four overloads only queue a MyMessageInfo in Global; display happens elsewhere. The two
    /// overloads without bTime pass 30 as the time value.
    /// </summary>
    public void ShowMyMessageTip(MessageTipType ty, int lan_ID, MessageDisposType dType = MessageDisposType.NULL, OnMessageEvent onMessageEvent =null, object msgObj = null)
    {
        Global.AddMessage(new MyMessageInfo(ty, lan_ID, dType, 30, onMessageEvent, msgObj));
    }

    public void ShowMyMessageTip(MessageTipType ty, string str, MessageDisposType dType = MessageDisposType.NULL, OnMessageEvent onMessageEvent = null, object msgObj = null)
    {
        Global.AddMessage(new MyMessageInfo(ty,str,dType,30,onMessageEvent, msgObj));
    }

    public void ShowMyMessageTip(MessageTipType ty, int lan_ID, MessageDisposType dType, int bTime, OnMessageEvent onMessageEvent = null, object msgObj = null)
    {
        Global.AddMessage(new MyMessageInfo(ty, lan_ID, dType,bTime, onMessageEvent, msgObj));
    }

    public void ShowMyMessageTip(MessageTipType ty, string str, MessageDisposType dType, int bTime, OnMessageEvent onMessageEvent = null, object msgObj = null)
    {
        Global.AddMessage(new MyMessageInfo(ty, str, dType,bTime, onMessageEvent, msgObj));
    }

    public void ShowMSGBOX(ShowMSGBox show_msg_box)
    {
        Global.AddMessage(new MyMessageInfo(show_msg_box));
    }

    public void ShowMyMessageNeedGoodsTip(string str, List<TNGGoodsInfo> list, MessageNeedGoodsType dType = MessageNeedGoodsType.NULL, OnMessageNeedGoodsEvent oEvent = null)
    {
        Global.AddNeedGoodsMessage(new MyMessageNeedGoodsInfo(str, list, dType, oEvent));
    }

    /// <summary>
    /// The statics are written before Open, so they are in place whether the window reactivates at
    /// once or is created when its load completes.
    /// </summary>
    public void ShowNoGoodTip(int goodindex, int desc = 0, string strDesc = null)
    {
        UINoGoodTip.ShowGoodIndex = goodindex;
        UINoGoodTip.desc = desc;
        UINoGoodTip.strDesc = strDesc;
        Open(UI_ID_NAME.UINoGoodTIp);
    }


    /// <summary>
    /// Replaces the pending list. index1 is always added. index2 and index3 are added only when
    /// above 0 and not already present. For example, SetTipGoodsList(5, 2, 5, 3) leaves just {5:
    /// 2}.
    /// </summary>
    public void SetTipGoodsList(int index1, int needNum1, int index2 = 0, int needNum2 = 0, int index3 = 0, int needNum3 = 0)
    {
        tip_goodsList.Clear();
        if (!tip_goodsList.ContainsKey(index1))
        {
            tip_goodsList.Add(index1, needNum1);
        }
        if (index2 > 0 && !tip_goodsList.ContainsKey(index2))
        {
            tip_goodsList.Add(index2, needNum2);
        }
        if (index3 > 0 && !tip_goodsList.ContainsKey(index3))
        {
            tip_goodsList.Add(index3, needNum3);
        }


    }
    /// <summary>
    ///  金币
    /// </summary>
    /// <param name="needGold"></param>
    /// <param name="strID"></param>
    /// <param name="KEY_type"></param>
    /// <param name="onClickOK"></param>
    public void TryGoodsTip_Gold(int needGold, int strID, KeyType KEY_type, VoidHandler onClickOK = null)
    {
        // Gold-only check, with no goods entry beyond what SetTipGoodsList left, no gems and no
        // coupons.
        TryGoodTip(needGold, 0, strID, KEY_type, onClickOK, 0);
    }

    /// <summary>
    ///  钻石
    /// </summary>
    /// <param name="needGem"></param>
    /// <param name="onClickOK"></param>
    public void TryGoodsTip_Gem(int needGem, VoidHandler onClickOK = null)
    {
        // Gem-only check, with no text id and KeyType.None.
        TryGoodTip(0, needGem, 0, KeyType.None, onClickOK, 0);
    }
    /// <summary>
    /// 打折券
    /// </summary>
    /// <param name="needGold"></param>
    /// <param name="strID"></param>
    /// <param name="KEY_type"></param>
    /// <param name="onClickOK"></param>
    public void TryGoodsTip_Coupon(int needCoupon, int strID, KeyType KEY_type, VoidHandler onClickOK = null)
    {
        // Coupon check, which TryGoodTip routes through the coupon goods index.
        TryGoodTip(0, 0, strID, KEY_type, onClickOK, needCoupon);

    }
    /// <summary>
    /// Checks one requirement per pass, in priority order: the next listed goods entry, then
    /// coupons, then gold, then gems. A shortfall ends the chain with a no-goods window, or offers
    /// to cover missing goods with coupons or gems. A requirement that is met moves on through
    /// tip_NextStep. onClickOK runs only on the pass that finds nothing left to check.
    /// </summary>
    public void TryGoodTip(int needGold, int needGem, int strID, KeyType KEY_type, VoidHandler onClickOK = null, int needCoupon = 0)
    {
        uint hadNum = 0;
        uint needNum = 0;


        // Takes whichever key the dictionary enumerates first, and its count, as this pass's goods
        // requirement.
        if (tip_goodsList.Count > 0)
        {
            foreach (int key in tip_goodsList.Keys)
            {
                tip_needIndex = key;
                needNum = (uint)tip_goodsList[key];
                break;
            }
        }
        else
        {
            tip_needIndex = 0;
            needNum = 0;
        }



        // Removing the entry now means the next pass moves on to the remaining goods or to the
        // currencies.
        if (tip_goodsList.ContainsKey(tip_needIndex))
        {
            tip_goodsList.Remove(tip_needIndex);
        }
        // Every stored value is overwritten from the arguments, so later passes and the dialog
        // callback see this call's amounts.
        tip_onClickOK = null;

        tip_onClickOK = onClickOK;
        tip_needGold = needGold;
        tip_needGem = (uint)needGem;
        tip_needCoupon = (uint)needCoupon;
        tip_strID = strID;
        tip_key = (int)KEY_type;

        bool bNeedIndex = false;
        bool bNeedGold = false;
        bool bNeedGem = false;

        //有物品优先物品
        if (tip_needIndex > 0)
        {
            // The coupon goods index is measured against the coupon balance, not the bag count.
            if (tip_needIndex == OtherSetting.CouponGoodIndex)
            {
                hadNum = GameCurrency.Coupons;
            }
            else
            {
                hadNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tip_needIndex);
            }

            bNeedIndex = true;

        }
        else if (needCoupon > 0)
        {
            hadNum = GameCurrency.Coupons;
            tip_needIndex = OtherSetting.CouponGoodIndex;
            needNum = (uint)needCoupon;


            bNeedIndex = true;

        }
        else if (needGold > 0)
        {
            needNum = (uint)needGold;
            hadNum = GameCurrency.GetCurrency(EMoneyList.EML_GOLD);

            bNeedGold = true;
        }
        else if (needGem > 0)
        {
            needNum = (uint)needGem;
            hadNum = GameCurrency.GetCurrency(EMoneyList.EML_GEM);

            bNeedGem = true;
        }
        else
        {
            // Nothing is required, so tip_NextStep(false) goes straight to onClickOK.
            tip_NextStep(false);
            return;

        }

        //下一步
        if (needNum > hadNum)
        {
            // For example, needing 5 of an item while holding 3 gives lackNum 2. The branches
            // below decide how that shortfall is reported or covered.
            int lackNum = (int)(needNum - hadNum);//缺少数量=需要数量-已有数量
            if (bNeedIndex)
            {
                uint price = 0;
                //查找物品表获取物品价格
                if (UnitySingleton<DataManager>.Instance.GetGoodPrice(tip_needIndex, out price))
                {
                    // A price of 0 means the item cannot be bought with coupons or gems, so only
                    // the no-goods window is shown.
                    if (price == 0)
                    {
                        ShowNoGoodTip(tip_needIndex);
                    }
                    else
                    {
                        //根据(缺少数量*物品价格)判断打折券数量
                        uint Coupons = GameCurrency.GetCurrency(EMoneyList.EML_COUPONS);
                        uint needGemTemp = GameCurrency.GetCurrency(EMoneyList.EML_GEM);

                        uint needCouponsValue = 0;

                        // For the coupon item itself, the cost is price × needNum. For other goods
                        // it is price × lackNum. With price 10 and lackNum 2, needCouponsValue is
                        // 20.
                        if (tip_needIndex == OtherSetting.CouponGoodIndex)
                        {
                            needCouponsValue = price * needNum;
                        }
                        else
                        {
                            needCouponsValue = (uint)(price * lackNum); //需要打折券的数量
                        }

                        // Coupons are tried first. Gems are tried only when coupons cannot cover
                        // the same amount, for example 20 coupons needed with 15 held but 30 gems.
                        if (Coupons >= needCouponsValue)
                        {
                            // The cover cost is added to the stored coupon total.
                            tip_needCoupon += needCouponsValue;
                            // A negative stored value means no "don't ask again" choice is saved,
                            // so a confirmation dialog names the goods, the amount and the coupon
                            // item. Otherwise the check continues without asking.
                            if (LocalSetting.GetOnlineSetting(Key__ + tip_needIndex.ToString() + tip_key) < 0)
                            {

                                string tipString = string.Format(UnitySingleton<DataManager>.Instance.GetString(strID),
                                  UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)tip_needIndex, true),
                                  needCouponsValue,
                                  UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)OtherSetting.CouponGoodIndex, true));

                                ShowMyMessageTip(MessageTipType.TipCanel, tipString, MessageDisposType.Goods_Tip, OnGoodsTipBtn);
                            }
                            else
                            {
                                tip_NextStep(true);
                            }
                        }
                        else if (needGemTemp >= needCouponsValue)
                        {
                            // Adding to tip_needGem means a later gem pass checks this cost
                            // together with any original gem requirement. For example, 50 gems
                            // needed plus 20 for cover means that pass requires 70.
                            tip_needGem += needCouponsValue;
                            if (LocalSetting.GetOnlineSetting(Key__ + tip_needIndex.ToString() + tip_key) < 0)
                            {

                                string tipString = string.Format(UnitySingleton<DataManager>.Instance.GetString(strID),
                                  UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)tip_needIndex, true),
                                  needCouponsValue,
                                  UnitySingleton<GoodsManager>.Instance.GetGoodsName((uint)GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), true));

                                ShowMyMessageTip(MessageTipType.TipCanel, tipString, MessageDisposType.Goods_Tip, OnGoodsTipBtn);
                            }
                            else
                            {
                                tip_NextStep(true);
                            }
                        }
                        else
                        {
                            // Neither coupons nor gems can cover the shortfall, so the no-goods
                            // window for the item opens and the chain stops.
                            ShowNoGoodTip(tip_needIndex);
                        }
                    }
                }
                else
                {
                    // When no price is found for the item, the shortfall is let through and
                    // onClickOK runs.
                    tip_NextStep(false);
                }
            }
            else if (needGold > 0)
            {
                // The gold and gem shortfalls open the no-goods window for that currency's goods
                // index, and the chain stops.
                ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GOLD));
            }
            else if (needGem > 0)
            {
                ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
            }
            else
            {
                if (LOG.LogError)
                    Debug.LogError("代码不应该进入这个分支！！！");
            }
        }
        else
        {
            // && binds tighter than ||, so this reads (!bNeedGem && needGem > 0) || needGold > 0
            // || tip_goodsList.Count > 0. After the goods or gold check passes, another pass is
            // needed if goods remain or gems are still required. When gold itself was just
            // checked, isGold zeroes gold on that pass so it is not checked again.
            tip_NextStep(!bNeedGem && needGem > 0 || needGold > 0 || tip_goodsList.Count > 0, bNeedGold);
        }
    }

    /// <summary>
    ///isGold 是否购买金币移动
    /// </summary>
    /// <param name="tryNext"></param>
    private void tip_NextStep(bool tryNext, bool isGold = false)
    {
        // Resumes with the stored gold and gem amounts. isGold true passes 0 gold so the gold just
        // checked is not checked again. needCoupon takes its default of 0, and the remaining goods
        // come from tip_goodsList. With tryNext false the chain ends and onClickOK runs.
        if (tryNext)
        {
            TryGoodTip(!isGold ? tip_needGold : 0, (int)tip_needGem, tip_strID, (KeyType)tip_key, tip_onClickOK);
            return;
        }
        if (null != tip_onClickOK)
            tip_onClickOK();
    }

    /// <summary>
    /// Only the OK button of a Goods_Tip dialog continues. A ticked box stores 1 under the same
    /// key, so the next identical prompt skips the dialog in TryGoodTip. Cancel leaves the chain
    /// stopped.
    /// </summary>
    public void OnGoodsTipBtn(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.Goods_Tip && Event == EBtnType.OK)
        {
            if (bCheck)
            {
                LocalSetting.SetOnlineSetting(Key__ + tip_needIndex.ToString() + tip_key, 1);
            }
            tip_NextStep(true);
        }
    }
    #endregion
    //--------------------------------------



    #region 顶部任务提示
    public void ShowTopTip(string str)
    {
        // The three overloads use topTip without a null check, so UI_TopTip must have loaded
        // through LoadCommonUI.
        topTip.SetData(str);
    }
    public void ShowTopTip(string str, int lastTime)
    {
        topTip.SetData(str, lastTime);
    }
    public void ShowTopTip(string str, int lastTime, TopTipSpecialType specialTip)
    {
        topTip.SetData(str, lastTime, specialTip);
    }
    #endregion
    //--------------------------------------

    #region 跑马灯，说明：系统广播，地星公告可摧跑马灯显示
    /// <summary>
    /// 显示跑马灯
    /// </summary>
    /// <param name="str"></param>
    public void ShowBoardCast(string str)
    {
        // Queues the line and asks the marquee to play. uiBoardCast is used without a check.
        BroadcastTip.Add(str);
        uiBoardCast.ShowBoardcastTip();
    }
    public void ClearBoardCast()
    {
        BroadcastTip.Clear();
        uiBoardCast.Hide();
    }
    #endregion
    //--------------------------------------

    #region 模态框，置信度高   NormalTip.cs
    /// <summary>
    /// 这个函数已经判断了场景类型
    /// </summary>
    /// <param name="type"></param>
    /// <param name="str"></param>
    public void ShowTip(TIPS_TYPE type, string str)
    {
        // Shown only in the map or login scene; the tip is dropped anywhere else.
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP || SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
            ShowTip(type, str, -1, false);
    }
    public void ClearNomalTipAll()
    {
        if (uiNormalTip != null)
            uiNormalTip.ClearTip();
    }
    /// <summary>
    /// Map scene only, through the bForceShow form of ShowTip.
    /// </summary>
    public void ShowForceTip(TIPS_TYPE type, string str)
    {
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
            ShowTip(type, str, -1, true);
    }
    /// <summary>
    /// Outside the map scene the tip is not shown. The command is handed to NetManager.SetTempMsg
    /// instead.
    /// </summary>
    public void ShowTip(TIPS_TYPE type, string str, int strIndex, CmdInfo cmd)
    {
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
            ShowTip(type, str, strIndex, false);
        else
            UnitySingleton<NetManager>.Instance.SetTempMsg(cmd);
    }
    /// <summary>
    /// bForceShow 强制显示 成就
    /// </summary>
    /// <param name="type"></param>
    /// <param name="str"></param>
    /// <param name="strIndex"></param>
    public void ShowTip(TIPS_TYPE type, string str, int strIndex, bool bForceShow)
    {
        // A tip is dropped only when both the text is empty and strIndex is 0. Most cases below
        // use only str.
        if (string.IsNullOrEmpty(str) && strIndex == 0)
        {
            if (LOG.LogError)
                Debug.LogError("提示消息为空");
            return;
        }

        switch (type)
        {
            // System and special messages appear in the center and are also copied into the system
            // chat channel.
            case TIPS_TYPE.ENOTICE_SYSTEM:                            //系统消息
            case TIPS_TYPE._Special:                                  //技能失败等也走这个   
                uiNormalTip.ShowNormalTip(true, str, EMyColor.White, 0, ShowHUDType.CENTER);
				UIChat.AddChatSystem(str, ECHATTYPE.CHAT_SYSTEM);
                break;
            case TIPS_TYPE._SystemNew:                                 //系统消息的替代方案
                uiNormalTip.ShowNewTip(str, EMyColor.White, 0, ShowHUDType.CENTER);
                break;
            case TIPS_TYPE.ENOTICE_SYSBASE:                           //基本系统消息
            case TIPS_TYPE.ENOTICE_SYSSUCESS:                         //成功
            case TIPS_TYPE._System:
                uiNormalTip.ShowNormalTip(true, str, EMyColor.White, 0, ShowHUDType.CENTER);             //显示到中间
                break;
            case TIPS_TYPE._SkillError:
                // Skill errors are shown only when the main player exists and is not in
                // auto-fight. The one exception is strIndex 180228, which is always shown.
                if ((UnitySingleton<PlayerManager>.Instance.MainPlayer != null && !UnitySingleton<PlayerManager>.Instance.MainPlayer.bAutoFight) || strIndex == 180228)
                    uiNormalTip.ShowNormalTip(true, str, EMyColor.Red, 0, ShowHUDType.CENTER);                  //技能不可用-只有手动自动战斗情况下才显示
                break;
            case TIPS_TYPE._Fighting:                                 //战斗信息

                // Empty text is skipped, so the bottom-left stream gets no blank entries.
                if (!string.IsNullOrEmpty(str))
                    uiBTip.ShowBLTip(str);                            //左下飘字
                break;
            case TIPS_TYPE._SystemChat:                               //系统消息
                UIChat.AddChatSystem(str, ECHATTYPE.CHAT_SYSTEM);
                break;
            case TIPS_TYPE.ENOTICE_TVCAST:                            //滚动通告(预留给服务器做滚动的效果)
            case TIPS_TYPE._Broadcast:
                // Same as ShowBoardCast except that empty text is ignored.
                if (!string.IsNullOrEmpty(str))
                {
                    BroadcastTip.Add(str);
                    uiBoardCast.ShowBoardcastTip();
                }
                break;
            // Window-type and talk-box notices become an OK-only message box through the message
            // queue.
            case TIPS_TYPE._Windows:                                  //模态窗口信息,原先是走服务器下发，现在改为客户端用消息窗口
                ShowMyMessageTip(MessageTipType.MessageOK, str);
                break;
            case TIPS_TYPE.ENOTICE_BOARDCAST:                         //走马灯提示（服务器下发）
                if (!string.IsNullOrEmpty(str))
                {
                    BroadcastTip.Add(str);
                    uiBoardCast.ShowBoardcastTip();
                }
                break;
            case TIPS_TYPE.ENOTICE_TALKBOX:                           //系统窗口(服务器下发)
                ShowMyMessageTip(MessageTipType.MessageOK, str);
                break;
            case TIPS_TYPE.ENOTICE_BOTTOM:                           //底部飘字
                if (!string.IsNullOrEmpty(str))
                    uiBTip.ShowBLTip(str);                            //左下飘字
                break;
            // New-quest notices go to uiEffect's quest tip. That tip does nothing while uiEffect
            // is unloaded.
            case TIPS_TYPE.ENOTICE_NEW_QUEST:
                ShowQuestNormalTip(str);
                break;
            case TIPS_TYPE._SystemTrade:
                UIChat.AddChatSystem(str, ECHATTYPE.CHAT_TRADE);
                break;
            case TIPS_TYPE._SystemTeam:
                UIChat.AddChatSystem(str, ECHATTYPE.CHAT_TEAM);
                break;
            case TIPS_TYPE._SystemTongMeng:
                UIChat.AddChatSystem(str, ECHATTYPE.CHAT_LEAGUE);
                break;
        }
    }
    #endregion
    //--------------------------------------

    #region 顶部倒计时
    public void ShowCountDown()
    {
        // Starts the top countdown from Global.LifeTime. uiTop is used without a check, so UITop
        // must be loaded.
        uiTop.ShowCountDownTime(Global.LifeTime);
    }

    public void HideCountDown()
    {
        uiTop.HideCountDownTime();
    }
    #endregion
    //--------------------------------------

    #region 飘字
    public Camera GetCameraUI()
    {
        // Returns null until Initiialize has found the _Camera child.
        if (ui_camera != null)
        {
            return ui_camera.GetComponent<Camera>();
        }

        return null;
    }

    public Transform GetCenterPos
    {
        get { return center; }
    }
    #region 左下文字提示
    /// <summary>
    /// Uses uiBTip without a check; the bool overload below checks for null.
    /// </summary>
    public void ShowBLTip(string str)
    {
        uiBTip.ShowBLTip(str);
    }
    public void ShowBLTip(bool bshow)
    {
        if (uiBTip != null)
        {
            if (bshow)
            {
                uiBTip.Show();
            }
            else
            {
                uiBTip.Hide();
            }
        }
    }

    public void ClearBLTipAll()
    {
        if (uiBTip != null)
            uiBTip.ClearBLTip();
    }
    #endregion
    /// <summary>
    /// Uses uiProShow without a check; the bool overload below checks for null.
    /// </summary>
    public void ShowProTip(string str)
    {
        uiProShow.ShowProChange(str);
    }
    public void ShowProTip(bool bshow)
    {
        if (uiProShow != null)
        {
            if (bshow)
            {
                uiProShow.Show();
            }
            else
            {
                uiProShow.Hide();
            }
        }
    }

    public void ClearLeftProAll()
    {
        if (uiProShow != null)
            uiProShow.ClearLeftTip();
    }

    #endregion
    //--------------------------------------





    //--------------------------------------
    #region 帮助说明
    public void ShowHelp(int tipID,int titleID=100242, NGUIText.Alignment labType = NGUIText.Alignment.Left)
    {
        // When the help window has not loaded yet, this call only starts loading it and the
        // requested text is not shown. Once loaded, tipID and titleID are passed straight through.
        if (uiHelp == null)
        {
            Open(UI_ID_NAME.UIHelp);
        }
        else
        {
            uiHelp.Show(tipID, titleID,labType);
        }
    }
    public void ShowHelp(string strTip, int titleID = 100242, NGUIText.Alignment labType = NGUIText.Alignment.Left)
    {
        if (uiHelp == null)
        {
            Open(UI_ID_NAME.UIHelp);
        }
        else
        {
            uiHelp.ShowTip(strTip, titleID, labType);
        }
    }
    /// <summary>
    /// Uses uiHelp without a check, so UIHelp must be loaded.
    /// </summary>
    public void CloseHelp()
    {
        uiHelp.Hide();
    }
    #endregion
    //--------------------------------------

    #region 提示界面

    /// <summary>
    /// 转职成功提示界面
    /// </summary>
    /// <param name="modelID">模型ID</param>
    /// <param name="DesString">描述信息</param>
    public void ShowSuccessInfo(string typeString, int modelID, float modelY, float modelS, string DesString, float rotY = 180.0f)
    {
        // The statics are set before Open so the window finds its data however soon it shows. The
        // same order is used by ShowBackNumInfo, ShowGameActive and ShowBeginActive.
        UIOccSuccess.ShowSuccessInfo(typeString, modelID, modelY, modelS, DesString, rotY);
        Open(UI_ID_NAME.UIOccSuccess);
    }

    public void ShowBackNumInfo(string strName, int btype, int nNum, int vNum, int nGemPrice, int nGoldPrice, int nVipPrice, int nBackDateID)
    {
        UISendBackSlider.ShowBackInfo(strName, btype, nNum, vNum, nGemPrice, nGoldPrice, nVipPrice, nBackDateID);
        Open(UI_ID_NAME.UISendBackSlider);
    }
    #endregion
    //--------------------------------------

    #region 复活界面
    public void ShowReborn(MSGS2C_RELIVE_INFO msg)
    {
        // On these three map ids, death opens UIOutXuwu with ShowType 1 instead of the normal
        // revive panel.
        if (SceneManager.CurMapID == 904 || SceneManager.CurMapID == 1002 || SceneManager.CurMapID == 1402)
        {
            UIOutXuwu.ShowType = 1;
            Open(UI_ID_NAME.UIOutXuwu);
            return;
        }

        if (null != uiReborn)
        {
            uiReborn.ShowReborn(msg);
        }
    }

    public void HideReborn()
    {
        if (null != uiReborn)
        {
            uiReborn.Hide();
        }
    }
    #endregion
    #region 活动界面
    public void ShowGameActive(UIGACITVE_TYPE type)
    {
        UIGameActive.wanShowUI = type;
        Open(UI_ID_NAME.UIGameActive);
    }

    public void ShowBeginActive(UIBEGINACTIVE_TYPE type,int partyID=0)
    {
        UIBeginActive.wanShowUI = type;
        UIBeginActive.todayActiveID = partyID;
        Open(UI_ID_NAME.UIBeginActive);
    }
    #endregion
    #region 进度条

    public void ShowProgressBar(float showtime, int strid, int times, bool bshowarms)
    {
        if (uiProgressBar != null)
        {
            // A bar that is already showing is hidden and shown again, which restarts it with the
            // new time, text and count.
            if (!uiProgressBar.IsShow)
            {
                uiProgressBar.Show(showtime, strid, times, bshowarms);
            }
            else
            {
                uiProgressBar.Hide();
                uiProgressBar.Show(showtime, strid, times, bshowarms);
            }
        }
    }

    public void HideProgressBar()
    {
        if (uiProgressBar != null)
        {
            uiProgressBar.Hide();
        }
    }
    #endregion
    //--------------------------------------

    //--------------------------------------
    private void LoadUIList()
    {
        // Empties the UI table. OnUIListLoad must run after this, or every Open fails with the
        // not-found error.
        GameUIIndex.Clear();
       
    }
   
    /// <summary>
    /// Returns null for ids the loaded configuration does not contain.
    /// </summary>
    public MyGameUIInfo GetGameUI(int uiID)
    {
        if (GameUIIndex.ContainsKey(uiID))
        {
            return GameUIIndex[uiID];
        }
        return null;
    }
    /// <summary>
    /// Entries are assigned by id, so a later entry with the same id replaces an earlier one.
    /// </summary>
    public void OnUIListLoad(XMLGameUIConfig uiList)
    {     
        for (int i = 0; i < uiList.uiList.Count; i++)
        {
            GameUIIndex[uiList.uiList[i].id] = uiList.uiList[i];
        }
    }
    //--------------------------------------
    private void Initiialize()
    {
        // Children that are missing leave their field null, and GetUILayout would then return null
        // for them. The _Camera child must exist because GetComponent is called on it directly.
        bottom = this.transform.FindChild("Bottom");
        bottomLeft = this.transform.FindChild("BottomLeft");
        bottomRight = this.transform.FindChild("BottomRight");
        top = this.transform.FindChild("Top");
        topLeft = this.transform.FindChild("TopLeft");
        topRgiht = this.transform.FindChild("TopRight");
        center = this.transform.FindChild("Center");
        left = this.transform.FindChild("Left");
        rgiht = this.transform.FindChild("Right");
        ui_camera = this.transform.FindChild("_Camera").GetComponent<UICamera>();

        top2 = this.transform.FindChild("_CameraOther/Top");
        bottom2 = this.transform.FindChild("_CameraOther/Bottom");
        bottomRight2 = this.transform.FindChild("_CameraOther/BottomRight");
        center2 = this.transform.FindChild("_CameraOther/Center");
        left2 = this.transform.FindChild("_CameraOther/Left");

        // On this device the left-side anchors are placed 115 units in from the left edge
        // (relative 0, absolute 115). The right-side anchors are placed 115 in from the right edge
        // (relative 1, absolute -115).
        if(Helper.IsDevices("iPhone10"))
        {
            float x = 115;

            left.GetComponent<UIWidget>().leftAnchor.Set(0, x);
            topLeft.GetComponent<UIWidget>().leftAnchor.Set(0, x);
            bottomLeft.GetComponent<UIWidget>().leftAnchor.Set(0, x);

            rgiht.GetComponent<UIWidget>().rightAnchor.Set(1, -x);
            bottomRight.GetComponent<UIWidget>().rightAnchor.Set(1, -x);
        }

        // The open-event tables are filled here, so Init must run before any Open whose id has a
        // veto or request function.
        InitEvent();
        InitOpenMSG();
    }

    #region 界面处理
    //测试用声音
    private VoiceState vState;
    /// <summary>
    /// Returns quietly at each missing step: no request, no asset or no instance. The bundle is
    /// unloaded right after instantiating. The object sits at the center anchor, and its VoiceState
    /// is stored for SetVoiceState and SetTime.
    /// </summary>
    public void LoadVoiceObj(AssetBundleLoadAssetOperation request)
    {
        if (request == null) 
            return;

        GameObject tmp = request.GetAsset<GameObject>();
        if (tmp == null) 
            return;

        GameObject obj = GameObject.Instantiate(tmp);
        if (obj == null) 
            return;

        AssetBundleManager.UnloadAssetBundle(Helper.GetAssetBundleName(AssetType.Model, tmp.name));
        
        obj.transform.parent = center.transform;
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;

        vState = obj.GetComponent<VoiceState>();
        vState.Init();

        tmp = null;
        obj = null;
    }


    /// <summary>
    /// First batch of common overlays. Each Open may load in the background, so the matching fields
    /// can still be null right after this returns.
    /// </summary>
    public void LoadCommonUI()
    {
        Open(UI_ID_NAME.UIMessageTip);
        Open(UI_ID_NAME.UIWaitForServer);
        Open(UI_ID_NAME.UIGoodTip);
        Open(UI_ID_NAME.UIBatchGoods);
        Open(UI_ID_NAME.UIHelp);
        Open(UI_ID_NAME.UI_TopTip);
        Open(UI_ID_NAME.UIBoardCast);
        Open(UI_ID_NAME.UINormalTip);
        Open(UI_ID_NAME.UIBLTip);
        Open(UI_ID_NAME.UIProgressBar);
        Open(UI_ID_NAME.UIAddGoodsTip);
    }
    /// <summary>
    /// The bLoadCommonUI guard makes the second batch load only once per instance, however often it
    /// is called.
    /// </summary>
    public void LoadCommonUI_2()
    {
        if (bLoadCommonUI)
            return;
        bLoadCommonUI = true;
        Open(UI_ID_NAME.UINpcTalk);
        Open(UI_ID_NAME.UIGuide);
        Open(UI_ID_NAME.UITalkMovie);

        Open(UI_ID_NAME.ItemPrice);
        Open(UI_ID_NAME.UIEquipTip);


        Open(UI_ID_NAME.UINpcTalk_Bottom);
        Open(UI_ID_NAME.UITalkMovie_Top);


        Open(UI_ID_NAME.UITop);
        Open(UI_ID_NAME.UIReborn);


        Open(UI_ID_NAME.UITopRight);
        Open(UI_ID_NAME.UIRight);



        Open(UI_ID_NAME.UIPowerCHange);
        Open(UI_ID_NAME.UIBlackScreen);
        Open(UI_ID_NAME.UIAchieveReach);
        Open(UI_ID_NAME.UIScriptClient);
        Open(UI_ID_NAME.UIScriptClient_Bottom);
        Open(UI_ID_NAME.UIEffect);
        Open(UI_ID_NAME.UIBottomTip);
        Open(UI_ID_NAME.UIProShow);
    }
    /// <summary>
    /// 初始化uiManager
    /// </summary>
    /// <returns></returns>
    public bool Init()
    {
        // Finds the layout anchors and fills the event tables, then clears the UI table and looks
        // up both cameras. Always returns true.
        Initiialize();
        LoadUIList();

        _camera = GameObject.Find("_UIRoot/_Camera");
        _camera2 = GameObject.Find("_UIRoot/_CameraOther");

        return true;
    }

    #region 增加界面打开后消息

    /// <summary>
    /// A null handler is ignored. A second handler for the same id replaces the first before it
    /// runs.
    /// </summary>
    public void AddOpenEvent(int uiID, OnUIOpenEventHandler hander)
    {
        if (hander != null)
            uiOpenEvents[uiID] = hander;
    }
    public void AddOpenEvent_Other(int uiID, OnUIOpenEventHandler hander)
    {
        if (hander != null)
            uiOpenHandler[uiID] = hander;
    }


    /// <summary>
    /// Each handler runs once and is then removed. RealOpen calls this when a hidden window is
    /// reactivated, and _ShowUI calls it for a newly loaded window that is not common.
    /// </summary>
    public void OnUIOpenEvent(int uID)
    {
        if (uiOpenEvents.ContainsKey(uID) && uiOpenEvents[uID] != null)
        {
            uiOpenEvents[uID](uID);
            uiOpenEvents.Remove(uID);
        }
        if (uiOpenHandler.ContainsKey(uID) && uiOpenHandler[uID] != null)
        {
            uiOpenHandler[uID](uID);
            uiOpenHandler.Remove(uID);
        }


    }

    #endregion

    /// <summary>
    /// True only for shown windows. Hidden windows in unActivityUI and loads still in progress
    /// count as not open.
    /// </summary>
    public bool UIisOpen(UI_ID_NAME ui_ID)
    {
        if (this.activityUI.ContainsKey((int)ui_ID))
            return true;
        else
            return false;
    }
    /// <summary>
    /// UIBottomLeft always goes through Open, which returns early when it is already active. The
    /// other panels are shown if their reference exists, or loaded otherwise.
    /// </summary>
    public void OpenMainUI()
    {
        Open(UI_ID_NAME.UIBottomLeft);
        if (uiLeft == null)
        {
            Open(UI_ID_NAME.UILeft);
        }
        else
        {
            uiLeft.Show();
        }
        if (uiBottom == null)
        {
            Open(UI_ID_NAME.UIBottom);
        }
        else
        {
            uiBottom.Show();
        }
        if (uiTopL == null)
        {
            Open(UI_ID_NAME.UITopLeft);
        }
        else
        {
            uiTopL.Show();
        }
        if (uiBR == null)
        {
            Open(UI_ID_NAME.UIBottomRight);
        }
        else
        {
            uiBR.Show();
        }
        if (uiTopRight == null)
        {
            Open(UI_ID_NAME.UITopRight);
        }
        else
        {
            uiTopRight.Show();
        }
    }

    /// <summary>
    /// Moves the shared overlays under the main UI camera's anchors and resets them to their UIData
    /// positions. It then switches _camera on. It does not switch _camera2 off; NPCTalkShowMainUI
    /// calls HideUICamera2 right after.
    /// </summary>
    public void ShowUICamera()        // 显示UI Camera   隐藏NPC Camera
    {
        //指挥官升级界面修改
        if (uiEffect != null)
        {
            uiEffect.transform.parent = center;
            uiEffect.transform.localPosition = uiEffect.GetComponent<UIData>().Position;
        }

        if (uiBlackScreen != null) //转场
        {
            uiBlackScreen.transform.parent = center;
            uiBlackScreen.transform.localPosition = uiBlackScreen.GetComponent<UIData>().Position;
        }

        if (uiGTip != null) //物品提示（通用）
        {
            // The goods tip keeps its current local position instead of its UIData one, so its
            // on-screen placement carries over to the new parent.
            Vector3 pos = uiGTip.transform.localPosition;
            uiGTip.transform.parent = center;
            uiGTip.transform.localPosition = pos;
        }

        if (uiAddGoodsTip != null)
        {
            uiAddGoodsTip.transform.parent = left;
            uiAddGoodsTip.transform.localPosition = uiAddGoodsTip.GetComponent<UIData>().Position;
        }

        if (uiPowerChange != null)        //战斗力变化框
        {
            uiPowerChange.transform.parent = bottom;
            uiPowerChange.transform.localPosition = uiPowerChange.GetComponent<UIData>().Position;
        }

        if (uiGTip_BR != null)             //装备提示（专用）
        {
            uiGTip_BR.transform.parent = bottomRight;
            uiGTip_BR.transform.localPosition = uiGTip_BR.GetComponent<UIData>().Position;
        }

        if (ui_messageTip != null)          //物品拾取提示
        {
            ui_messageTip.transform.parent = center;
            ui_messageTip.transform.localPosition = ui_messageTip.GetComponent<UIData>().Position;
        }
        _camera.SetActive(true);

        if (LOG.Log)
            Debug.Log(("测试log: 111111111111111111111111111111"));
    }

    /// <summary>
    /// Mirror of ShowUICamera. The same overlays move to the _CameraOther anchors and _camera2 is
    /// switched on.
    /// </summary>
    public void ShowUICamera2()         // 隐藏UI Camera   显示NPC Camera
    {
        //指挥官升级界面修改
        if (uiEffect != null)
        {
            uiEffect.transform.parent = center2;
            uiEffect.transform.localPosition = uiEffect.GetComponent<UIData>().Position;
        }

        if (uiBlackScreen != null) //转场
        {
            uiBlackScreen.transform.parent = center2;
            uiBlackScreen.transform.localPosition = uiBlackScreen.GetComponent<UIData>().Position;
        }

        if (uiGTip != null) //物品提示（通用）
        {
            Vector3 pos = uiGTip.transform.localPosition;
            uiGTip.transform.parent = center2;
            uiGTip.transform.localPosition = pos;
        }

        if (uiAddGoodsTip != null)   //物品堆叠提示
        {
            uiAddGoodsTip.transform.parent = left2;
            uiAddGoodsTip.transform.localPosition = uiAddGoodsTip.GetComponent<UIData>().Position;
        }

        if (uiPowerChange != null)        //战斗力变化框
        {
            uiPowerChange.transform.parent = bottom2;
            uiPowerChange.transform.localPosition = uiPowerChange.GetComponent<UIData>().Position;
        }

        if (uiGTip_BR != null)             //装备提示（专用）
        {
            uiGTip_BR.transform.parent = bottomRight2;
            uiGTip_BR.transform.localPosition = uiGTip_BR.GetComponent<UIData>().Position;
        }

        if (ui_messageTip != null)          //物品拾取提示
        {
            ui_messageTip.transform.parent = center2;
            ui_messageTip.transform.localPosition = ui_messageTip.GetComponent<UIData>().Position;
        }

        _camera2.SetActive(true);

        if (LOG.Log)
            Debug.Log(("测试log: 111111111111111111111111111111"));
    }

    public void HideUICamera()         // 隐藏UI Camera
    {
        _camera.SetActive(false);
    }

    /// <summary>
    /// An open story dialogue is hidden first, which also sets talkMovie_showEnd back to true.
    /// </summary>
    public void HideUICamera2()         // 隐藏NPC Camera
    {
        if (uiTalkMovie != null && uiTalkMovie.gameObject.activeSelf)
        {
            HideTalkMoive();
        }
        _camera2.SetActive(false);
    }

    /// <summary>
    /// Searches shown windows first, then common overlays, then hidden windows. Returns null when
    /// none has the id.
    /// </summary>
    public GameObject GetUIByID(int uID)
    {
        if (activityUI.ContainsKey(uID))
        {
            return activityUI[uID];
        }

        if (commonUI.ContainsKey(uID))
        {
            return commonUI[uID];
        }

        if (unActivityUI.ContainsKey(uID))
        {
            return unActivityUI[uID];
        }
        return null;
    }

    /// <summary>
    /// Unlike GetUIByID, hidden windows in unActivityUI count as absent here.
    /// </summary>
    public bool GetHaveThisUIByID(int uID)
    {
        if (activityUI.ContainsKey(uID))
        {
            return true;
        }

        if (commonUI.ContainsKey(uID))
        {
            return true;
        }
        return false;
    }

    public GameObject GetUIByID( UI_ID_NAME uID)
    {
        return GetUIByID((int)uID);
    }

    /// <summary>
    /// Gathers the matching ids first and hides them in a second loop, so hiding cannot disturb the
    /// scan. Reopen info is cleared before each Hide.
    /// </summary>
    public void CloseSameTypeUI( UIClassType type)
    {
        List<int> keys = new List<int>();
        for (int i = 0; i < curUIIndex.Count; i++)
        {
            if (activityUI.ContainsKey(curUIIndex[i]))
            {
                UIData uiConfig = activityUI[curUIIndex[i]].GetComponent<UIData>();
                if (uiConfig != null && uiConfig.uiType == type)
                    keys.Add(curUIIndex[i]);
            }
        }

        for (int i = 0; i < keys.Count; i++)
        {
            if (activityUI.ContainsKey(keys[i]))
            {
                UIWindow ui = activityUI[keys[i]].GetComponent<UIWindow>();
                if (null != ui)
                {
                    ui.ClearReOpenInfo();
                    ui.Hide();
                }
                ui = null;
            }
        }
    }

    /// <summary>
    /// Returns the next free depth offset within a UIDeep layer. For example, if (int)depp is 2 and
    /// one shown window in that layer has panel depth 205 and UIDeepNum 3, temp is 207 and the
    /// result is 207 − 200 = 7.
    /// </summary>
    private int UIInDeepMax(UIDeep depp)
    {
        int deep = 0;
        for (int i = 0; i < curUIIndex.Count; i++)
        {
            if (activityUI.ContainsKey(curUIIndex[i]))
            {
                UIData uiConfig = activityUI[curUIIndex[i]].GetComponent<UIData>();
                if (uiConfig.uiDeep == depp)
                {
                    if (activityUI[curUIIndex[i]].GetComponent<UIPanel>() != null)
                    {
                        int temp = activityUI[curUIIndex[i]].GetComponent<UIPanel>().depth + uiConfig.UIDeepNum - 1;
                        if (temp > deep)
                        {
                            deep = temp;
                        }
                    }
                }
            }
        }
        // Subtracting the layer's base of depp × 100 gives an offset within the layer. A layer
        // with no shown windows starts at 0 and gives a negative value, which is raised to 0.
        deep = deep - (int)depp * 100;

        if (deep < 0)
        {
            deep = 0;
        }
        return deep;
    }

    /// <summary>
    /// Clears one layer. Common overlays are only switched off. Other windows are hidden through
    /// UIWindow, or destroyed through CloseUIByID when their UIData has HideDelete set.
    /// </summary>
    private void _CloseUIInSameDeep(UIDeep deep)
    {
        for (int i = 0; i < curUIIndex.Count; i++)
        {
            if (activityUI.ContainsKey(curUIIndex[i]))
            {
                UIData uiConfig = activityUI[curUIIndex[i]].GetComponent<UIData>();
                if (uiConfig.uiDeep == deep)
                {
                    if (uiConfig.IsCommonUI)
                    {
                        activityUI[curUIIndex[i]].SetActive(false);
                    }
                    else
                    {
                        if (!uiConfig.HideDelete)
                        {
                            if (activityUI[curUIIndex[i]].GetComponent<UIWindow>() != null)
                            {
                                activityUI[curUIIndex[i]].GetComponent<UIWindow>().Hide();
                            }
                        }
                        else
                        {
                            CloseUIByID(curUIIndex[i]);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 关闭所有可缓存UI
    /// </summary>

    public void CloseAllUI()
    {
        // Loops over an array copy of curUIIndex, so changes to the list made while hiding cannot
        // break the loop.
        lock (curUIIndex)
        {
            int[] keys = curUIIndex.ToArray();
            for (int i = 0; i < keys.Length; i++)
            {
                if (activityUI.ContainsKey(keys[i]))
                {
                    UIData uiConfig = activityUI[keys[i]].GetComponent<UIData>();
                    // Common overlays are skipped. Only ordinary windows are hidden, with their
                    // reopen info cleared first.
                    if (uiConfig.IsCommonUI)
                    {
                        continue;
                    }
                    else
                    {
                        if (activityUI[keys[i]].GetComponent<UIWindow>() != null)
                        {
                            activityUI[keys[i]].GetComponent<UIWindow>().ClearReOpenInfo();
                            activityUI[keys[i]].GetComponent<UIWindow>().Hide();
                        }
                    }
                }
            }
        }
    }

    public void CloseUIByID(UI_ID_NAME uID)
    {
        CloseUIByID((int)uID);
    }

    /// <summary>
    /// Hides the window instead of destroying it. Unless openReUI is true, reopen info is cleared
    /// so the window does not bring back the one it came from.
    /// </summary>
    public void CloseWindowByID(UI_ID_NAME uID, bool openReUI = false)
    {
        _CloseWindowByID((int)uID, openReUI);
    }
    private void _CloseWindowByID(int uID, bool openReUI)
    {
        if (activityUI.ContainsKey(uID))
        {
            if (!openReUI) activityUI[uID].GetComponent<UIWindow>().ClearReOpenInfo();
            activityUI[uID].GetComponent<UIWindow>().Hide();
        }
    }
    /// <summary>
    /// Destroys the window's object and unloads its bundle by the configured name. The list
    /// removals below run even when the window was not shown.
    /// </summary>
    public void CloseUIByID(int uID)
    {
        bool bFuctionShell = false;
        if (activityUI.ContainsKey(uID))
        {
            bFuctionShell = (activityUI[uID].GetComponent<UIData>().uiType == UIClassType.FunctionUI);
            UnityEngine.Object.DestroyObject(activityUI[uID].gameObject);
            if (GetGameUI(uID) != null)
            {
                AssetBundleManager.UnloadAssetBundle(GetGameUI(uID).name);
            }
        }
        // Removing the id from startActivityUI also cancels a load in progress: _ShowUI drops the
        // result when it arrives.
        activityUI.Remove(uID);
        curUIIndex.Remove(uID);
        startActivityUI.Remove(uID);
        // Closing a function window lets a dialogue held back in waitTalkMovie replay.
        if (bFuctionShell)
        {
            ShowWaitTalkMoive();//进入战斗以前暂停 战斗结束后继续NPC对话
        }
    }

    /// <summary>
    /// Keeps the object but moves it from activityUI to unActivityUI, so Open or ShowUIByID can
    /// bring it back without reloading. As in CloseUIByID, hiding a function window lets a
    /// held-back dialogue replay.
    /// </summary>
    public void HideUIByID(UI_ID_NAME id)
    {
        int NameIndex = (int)id;
        if (activityUI.ContainsKey(NameIndex))
        {
            activityUI[NameIndex].SetActive(false);
            unActivityUI[NameIndex] = activityUI[NameIndex];
            bool bFuctionShell = (activityUI[NameIndex].GetComponent<UIData>().uiType == UIClassType.FunctionUI);
            activityUI.Remove(NameIndex);
            if (bFuctionShell)
            {
                ShowWaitTalkMoive();//进入战斗以前暂停 战斗结束后继续NPC对话
            }
        }
    }

    /// <summary>
    /// Only switches the object back on and moves it back to activityUI. Unlike RealOpen, it does
    /// not call UIWindow.Show or run open handlers.
    /// </summary>
    public void ShowUIByID(UI_ID_NAME id)
    {
        int NameIndex = (int)id;
        if (unActivityUI.ContainsKey(NameIndex))
        {
            unActivityUI[NameIndex].SetActive(true);
            activityUI[NameIndex] = unActivityUI[NameIndex];
            unActivityUI.Remove(NameIndex);
        }
    }
    #endregion

    /// <summary>
    /// Records that window openUIID, when opened, should come back to nowUIID with FuctionData.
    /// RealOpen and _ShowUI consume the record.
    /// </summary>
    public static void SetUIReOpenData(UI_ID_NAME nowUIID, UI_ID_NAME openUIID, object FuctionData = null)
    {
        LastOpenUIID = (int)nowUIID;
        NeedOpenID = (int)openUIID;
        ObjUIData = FuctionData;
    }

    public static void SetUIReOpenData(int nowUIID, int openUIID, object FuctionData = null)
    {
        LastOpenUIID = nowUIID;
        NeedOpenID = openUIID;
        ObjUIData = FuctionData;
    }

    /// <summary>
    /// Replaces only the data. The window ids stay as they were.
    /// </summary>
    public static void SetUIReOpenData(object FuctionData)
    {
        ObjUIData = FuctionData;
    }

    public static void ClearReOpenData()
    {
        LastOpenUIID = 0;
        NeedOpenID = 0;
        ObjUIData = null;
    }

    /// <summary>
    /// Hides every window whose configuration has KeyKodeBackNeedHide set and that is shown and
    /// active. Reopen data is cleared first, so a closed window is not opened again. Returns true
    /// if at least one window was hidden.
    /// </summary>
    public Boolean ReturnKeyCodeHide()
    {
        bool bHide = false;
        foreach (MyGameUIInfo var in GameUIIndex.Values)
        {
            if (var.KeyKodeBackNeedHide != 0)
            {
                if (GetHaveThisUIByID(var.id) && null != GetUIByID((UI_ID_NAME)var.id) && GetUIByID((UI_ID_NAME)var.id).activeSelf)
                {
                    //防止关闭后又被打开
                    ClearReOpenData();
                    GetUIByID((UI_ID_NAME)var.id).GetComponent<UIWindow>().Hide();
                    bHide = true;
                }
            }
        }
        return bHide;
    }

    /// <summary>
    /// 是否有功能界面打开
    /// </summary>
    public bool FunctionUIOpen()
    {
        // Every shown window, common ones included, must carry UIData or GetComponent returns null
        // and this loop throws.
        foreach (int key in activityUI.Keys)
        {
            if (activityUI[key].GetComponent<UIData>().uiType == UIClassType.FunctionUI)
                return true;
        }
        return false;
    }

    /// <summary>
    /// Assigns render order and depth to a newly created window. Continuing the UIInDeepMax
    /// example, an InTheTop window gets offset 8. Its root panel starts at render queue 4000 + 200
    /// + 8 = 4208, and every panel's depth rises by 208. InFastenDeep always uses offset 0.
    /// </summary>
    private void SetUIByInfo(UIData uData, GameObject obj)
    {
        if (uData.openType == UIOpenType.CloseSameType)
        {
            CloseSameTypeUI(uData.uiType);
        }

        int deep = UIInDeepMax(uData.uiDeep);
        if (uData.openType == UIOpenType.InTheTop)
        {
            deep++;
        }
        if (uData.openType == UIOpenType.InFastenDeep)
        {
            deep = 0;
        }

        UIPanel[] panels = obj.GetComponentsInChildren<UIPanel>(true);
        UIPanel panel = obj.GetComponent<UIPanel>();
        if (panel != null)
        {
            panel.renderQueue = UIPanel.RenderQueue.StartAt;
            panel.startingRenderQueue = 4000 + (int)uData.uiDeep * 100 + deep;
        }
        for (int i = 0; i < panels.Length; i++)
        {
            // Every panel, the root one included, is shifted by the same amount, so nested panels
            // keep their order relative to each other.
            panels[i].depth += (int)uData.uiDeep * 100 + deep;
        }
    }

    /// <summary>
    /// Counts both shown and hidden windows. A load still in progress counts as absent.
    /// </summary>
    public Boolean HasThisUI(UI_ID_NAME uID)
    {
        if (unActivityUI.ContainsKey((int)uID) || activityUI.ContainsKey((int)uID))
            return true;
        return false;
    }

    public delegate void OpenMsg();
    public delegate bool TryOpen();
    //--------------------------------------
    public bool Open(UI_ID_NAME ui_ID)
    {
        // A registered request function takes the place of opening, and this returns true whether
        // or not a window ever appears.
        if (OpenMSG.ContainsKey(ui_ID))
        {
            OpenMSG[ui_ID]();
            return true;
        }
        return RealOpen(ui_ID);
    }

    public bool RealOpen(UI_ID_NAME ui_ID)
    {
        // A registered TryOpen that returns false vetoes the open, and nothing is shown or loaded.
        if (onOpenEvent.ContainsKey(ui_ID) && null != onOpenEvent[ui_ID] && !onOpenEvent[ui_ID]())
        {
            return false;
        }

        int NameIndex = (int)ui_ID;
        //1：看字典里有没有这个ui有的话直接激活并且添加到curUIIndex队列里
        if (unActivityUI.ContainsKey(NameIndex))
        {
            // A hidden window is reused. Same-type windows close first if its UIData asks, then it
            // moves back to activityUI. It needs a UIWindow component, since Show is called on it
            // without a check.
            UIData uiConfig = unActivityUI[NameIndex].GetComponent<UIData>();
            if (uiConfig.openType == UIOpenType.CloseSameType)
            {
                CloseSameTypeUI(uiConfig.uiType);
            }

            activityUI[NameIndex] = unActivityUI[NameIndex];
            unActivityUI.Remove(NameIndex);

            // Applies a pending reopen record if this is the window it names. The record is
            // cleared so it is used only once.
            if (NameIndex == NeedOpenID && LastOpenUIID != 0)
            {
                UIWindow.SetReOpenInfo((UI_ID_NAME)LastOpenUIID, ObjUIData);
                ClearReOpenData();
            }
            activityUI[NameIndex].GetComponent<UIWindow>().Show();
            OnUIOpenEvent(NameIndex);
            return true;
        }

        // A window that is already shown, or still loading, returns true without being shown
        // again.
        if (activityUI.ContainsKey((int)ui_ID) || startActivityUI.Contains((int)ui_ID))
        {
            return true;
        }


        //2：动态读取这个ui预设，并且实例化添加到curUIIndex队列里
        MyGameUIInfo uiInfo = GetGameUI((int)ui_ID);
        // An id missing from the loaded configuration cannot be loaded, so Open returns false
        // after logging.
        if (uiInfo == null)
        {
            if (LOG.LogError)
                Debug.LogError("No Found This UI:" + ui_ID);
            return false;
        }

        // Marking the id as pending before the coroutine starts makes a repeated Open return early
        // instead of starting a second load.
        startActivityUI.Add((int)ui_ID);

        StartCoroutine(AssetBundleManager.loader.LoadUI(uiInfo.UIAssetName, uiInfo.name, (int)ui_ID, uiInfo.soundID, true, new LoadedHanderUI(_ShowUI)));

        return true;
    }

    private void _ShowUI(AssetBundleLoadAssetOperation uirequest, int ui_ID, int soundID)
    {
        // A load that produced no GameObject is logged and ignored.
        if (uirequest == null || uirequest.GetAsset<GameObject>() == null)
        {
            if (LOG.LogError)
                Debug.LogError("UI_ID " + ui_ID + " is Error");
            return;
        }

        // The id was removed while loading, by CloseUIByID, so the loaded asset is not used.
        if (!startActivityUI.Contains(ui_ID))
        {
            return;
        }

        startActivityUI.Remove(ui_ID);

        GameObject obj = GameObject.Instantiate(uirequest.GetAsset<GameObject>());
        if (obj != null)
        {
            UIData uiConfig = obj.GetComponent<UIData>();
            if (uiConfig != null)
            {
                // A window with UIData goes under its layout anchor at its configured position and
                // scale. A window without UIData goes to center with default placement and a
                // default UIData for depth.
                obj.transform.parent = GetUILayout(uiConfig.Layout);
                obj.transform.localPosition = uiConfig.Position;
                obj.transform.localScale = uiConfig.Scale;
                SetUIByInfo(uiConfig, obj);
            }
            else
            {
                obj.transform.parent = center;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;

                uiConfig = new UIData();
                SetUIByInfo(uiConfig, obj);
            }
            UIWindow wnd = obj.GetComponent<UIWindow>();

            if (wnd != null)
            {
                // The window gets its settings before InitUI, and any reopen record is applied
                // before Show runs below.
                wnd.SetUIData(uiConfig.HideDelete, ui_ID, uiConfig.HavePriceItem, uiConfig.uiCurrencyType);
                wnd.InitUI();
                if (ui_ID == NeedOpenID && LastOpenUIID != 0)
                {
                    UIWindow.SetReOpenInfo((UI_ID_NAME)LastOpenUIID, ObjUIData);
                    ClearReOpenData();
                }
            }

            // The object is renamed to its UI_ID_NAME and added to activityUI and curUIIndex. Both
            // common and ordinary windows are recorded in them.
            obj.name = ((UI_ID_NAME)ui_ID).ToString();
            activityUI[ui_ID] = obj;
            curUIIndex.Add(ui_ID);
            // An ordinary window is shown, plays its sound if soundID is above 0, fires its open
            // handlers and may be captured as a HUD panel. A common overlay is also stored in
            // commonUI, and _CommonUIIsLoad captures it and switches it off.
            if (!uiConfig.IsCommonUI)
            {
                if (wnd != null)
                {
                    wnd.Show();
                }

                if (soundID > 0)
                {
                    UnitySingleton<SoundManager>.Instance.PlaySound(soundID);
                }
                OnUIOpenEvent(ui_ID);
                MainUIIsLoad((UI_ID_NAME)ui_ID, obj);
            }
            else
            {
                commonUI[ui_ID] = obj;
                _CommonUIIsLoad((UI_ID_NAME)ui_ID, obj);
            }
            wnd = null;
        }
    }

    /// <summary>
    /// Returns null when the login window is absent. It also logs and returns null when the window
    /// exists without a UILoginCtrl.
    /// </summary>
    public UILoginCtrl GetUILoginCtrl()
    {
        if (HasThisUI(UI_ID_NAME.UILogin))
        {
            UILoginCtrl ctrl = GetUIByID(UI_ID_NAME.UILogin).transform.GetComponent<UILoginCtrl>();
            if (null == ctrl)
            {
                if (LOG.LogError)
                    Debug.LogError("not find UILoginCtrl on:" + UI_ID_NAME.UILogin);
            }
            return ctrl;
        }
        return null;
    }

    /// <summary>
    /// Maps a layout value to its anchor. Any unlisted value falls back to center with a warning.
    /// </summary>
    private Transform GetUILayout(UILayout layout)
    {
        switch (layout)
        {
            case UILayout.bottom:
                return bottom;
            case UILayout.bottomLeft:
                return bottomLeft;
            case UILayout.bottomRight:
                return bottomRight;
            case UILayout.top:
                return top;
            case UILayout.topLeft:
                return topLeft;
            case UILayout.topRgiht:
                return topRgiht;
            case UILayout.center:
                return center;
            case UILayout.left:
                return left;
            case UILayout.rgiht:
                return rgiht;
            case UILayout.top2:
                return top2;
            case UILayout.bottom2:
                return bottom2;
            case UILayout.bottomRight2:
                return bottomRight2;
            case UILayout.center2:
                return center2;
            default:
                if (LOG.Log) { Debug.LogWarning("not found this ui layout:" + layout); }
                return center;
        }
    }

    #region 置信度高的提示
    /// <summary>
    /// 显示物品提示
    /// </summary>
    /// <param name="index"></param>
    /// <param name="ItemType"></param>
    public void ShowGoodsTip(Goods good, GoodsPosType itemType = GoodsPosType.OtherDefault, object adddata = null)
    {
        // The goods-tip wrappers below do nothing until UIGoodTip has loaded.
        if (uiGTip != null)
            uiGTip.ShowTip(good, itemType, adddata);
    }

    public void ShowMolingGood(int molingIndex, int molingLv, int molID, GoodsPosType itemType = GoodsPosType.OtherDefault)
    {
        if (uiGTip != null)
            uiGTip.ShowMolingGood(molingIndex, molingLv, molID, itemType);
    }
    public void ShowMoyingGood(int moyingIndex, int moyingLv, int moyID, GoodsPosType itemType = GoodsPosType.OtherDefault)
    {
        if (uiGTip != null)
            uiGTip.ShowMoyingGood(moyingIndex, moyingLv, moyID, itemType);
    }
    public void ShowFuShiGood(GoodsData gd, GoodsPosType itemType = GoodsPosType.OtherDefault)
    {
        if (uiGTip != null)
            uiGTip.ShowYsFuShiGood(gd, itemType);
    }

    public void CloseShowGoodTip()
    {
        if (uiGTip != null)
            uiGTip.Hide();
    }

    public void ShowGoodsTip(GoodsData good, GoodsPosType itemType = GoodsPosType.OtherDefault, object adddata = null)
    {
        if (uiGTip != null)
            uiGTip.ShowTip(good, itemType, adddata);
    }

    /// <summary>
    /// Both batch wrappers do nothing until UIBatchGoods has loaded.
    /// </summary>
    public void ShowBatchGoodBuy(int gIndex, int price, int priceType, OnClickDispos onClick = null)
    {
        if (uiBatch != null)
            uiBatch.ShowGoodBuy(gIndex, price, priceType, onClick);
    }

    public void ShowBatch(int disType, uint gID, int gIndex, int amount, OnClickDispos onClick = null)
    {
        if (uiBatch != null)
            uiBatch.Show(disType, gID, gIndex, amount, onClick);
    }

    #endregion
    //--------------------------------------
    /// <summary>
    /// 场景类型改变
    /// </summary>
    /// <param name="pre"></param>
    /// <param name="cur"></param>
    public void OnChangeClientSceneType(ClientSceneType pre, ClientSceneType cur)
    {
        // Both scene-change hooks only log the transition and change no state.
        if (LOG.Log)
        {
            Debug.Log("OnChangeClientSceneType : " + pre + "->" + cur);
        }
    }

    public void OnChangeServerSceneType(ServerSceneType pre, ServerSceneType cur)
    {
        if (LOG.Log)
        {
            Debug.Log("OnChangeServerSceneType : " + pre + "->" + cur);
        }
    }

    /// <summary>
    /// 设置进度
    /// </summary>
    /// <param name="progress"></param>
    public void SetProgress(float progress)
    {
    }
    //--------------------------------------

    #region 玩家操控
    private void TouchCtrl()
    {
        // Touch input is read only in the map scene, and never while the screen lock is on.
        if (UILock.IsLocked)
            return;
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
            return;
        TouchMobile();
    }
    private void TouchMobile()
    {
        // Input is ignored while a script is running, and TouchDir keeps its last value meanwhile.
        if (MyScriptController.startScript)
            return;

        count = Input.touchCount;
        // With no touches, the gamepad direction is used if there is one. Otherwise the joystick
        // state is cleared.
        if (count == 0)
        {
            if (App.NGGPad != null)
                TouchDir = App.NGGPad.GetDir();
            else
            {
                TouchDir = Vector3.zero;
                touchStart = Vector2.zero;
                touchMoveID = -1;
            }
            return;
        }

        for (int i = 0; i < count; ++i)
        {
            Touch t = Input.GetTouch(i);
            Vector2 TouchPos = t.position;
            TouchPos = new Vector2(TouchPos.x, t.position.y);
            // A new touch becomes the joystick finger only if it begins inside the lower-left
            // area. On 1920×1080 that is x between 115.2 and 384 and y between 81 and 356.4.
            // Touches that start elsewhere are never tracked.
            if (TouchPos.x > (0.06f * Screen.width) && TouchPos.x < Screen.width * 0.2f && TouchPos.y < Screen.height * 0.33f && TouchPos.y > Screen.height * (0.075) && t.phase == TouchPhase.Began)
            {
                touchMoveID = t.fingerId;
                touchStart = t.position;
                ShowTouchDir(Vector3.zero);
            }

            // The tracked finger is found by fingerId on every frame. Lifting or cancelling it
            // resets the joystick and the direction display.
            if (touchMoveID != -1 && t.fingerId == touchMoveID)
            {
                if (t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled)
                {
                    TouchDir = Vector3.zero;
                    touchStart = Vector2.zero;
                    touchMoveID = -1;
                    ShowTouchDir(Vector3.zero);
                }
                else
                {
                    // Screen offset becomes a ground direction: horizontal movement drives x and
                    // vertical movement drives z. For example, a touch-down at (200, 200) and a
                    // finger at (260, 240) give (60, 0, 40).
                    TouchDir = new Vector3(TouchPos.x - touchStart.x, 0, TouchPos.y - touchStart.y);
                    ShowTouchDir(TouchDir);
                }
            }
        }

        if (suofang_count > 1)
        {
            suofang_count = 0;
            if (touch0.phase == TouchPhase.Moved || touch1.phase == TouchPhase.Moved)
            {
                temp0 = touch0.position;
                temp1 = touch1.position;
                if (!isEnlarge())
                    scale += 0.065f;
                else
                    scale -= 0.065f;

                if (scale > 1)
                    scale = 1;

                if (scale < 0)
                    scale = 0;
                if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                    UnitySingleton<PlayerManager>.Instance.MainPlayer.SetCameraView(scale);

                oldtemp0 = temp0;
                oldtemp1 = temp1;
            }
        }
        else
        {
            suofang_count = 0;
            temp0 = Vector2.zero;
            temp1 = Vector2.zero;
            oldtemp0 = Vector2.zero;
            oldtemp1 = Vector2.zero;
        }
    }

        /// <summary>
        /// True when the current two touches are farther apart than the previous pair, meaning the
        /// fingers are spreading.
        /// </summary>
        private static bool isEnlarge()
        {
            return Vector2.Distance(temp0, temp1) - Vector2.Distance(oldtemp0, oldtemp1) > 0f;
        }

        /// <summary>
        /// The mouse wheel zooms by subtracting its axis value from scale, kept between 0 and 1.
        /// For example, scale 1 with a wheel value of 0.1 becomes 0.9.
        /// </summary>
        private void TouchPC()
        {
            mScrollWheel = Input.GetAxis("Mouse ScrollWheel");
            scale -= mScrollWheel;
            if (scale > 1)
                scale = 1;

            if (scale < 0)
                scale = 0;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SetCameraView(scale);
        }
    #endregion
    //--------------------------------------

    #region 检测，充值/任务
    public void SetCloudBuyShow(bool bShow)
    {
        if (null != uiTopRight)
            uiTopRight.SetCloudBuyShow(bShow);
    }
    /// <summary>
    /// 跳到充值界面
    /// </summary>
    public void OpenRecharge()
    {
        // The recharge window opens only when the recharge function is unlocked. Otherwise a "not
        // yet open" tip is shown.
        if (DataManager.AppConfig.FunctionCanUse((int)FunctionState.STATE_RECHARGE_UNLOCK))
        {
            UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE;
            Open(UI_ID_NAME.UIRechargeSystem);
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(180227));//该功能还没开启
        }
    }

    /// <summary>
    /// 自动判断能不能领取任务，传送点区域触发
    /// </summary>
    private void CheckQuest()
    {
        // Runs at most once a second, and only in the map scene with a non-zero map id. It accepts
        // quests automatically when the player stands inside a quest range on the current map.
        checkQuestTime -= Time.deltaTime;
        if (checkQuestTime < 0 && SceneManager.CurMapID != 0)
        {
            if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
                return;

            checkQuestTime = 1.0f;
            if (UnitySingleton<QuestManager>.Instance.questRangeList.ContainsKey((int)SceneManager.CurMapID))
            {
                List<QuestRangeInfo> myQuestRange = UnitySingleton<QuestManager>.Instance.questRangeList[(int)SceneManager.CurMapID];
                for (int i = 0; i < myQuestRange.Count; i++)
                {
                    // The main player can disappear mid-scan, so its presence is checked on each
                    // range.
                    if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                    {
                        return;
                    }
                    // Distance is measured on the ground plane (x and z), so height differences
                    // are ignored.
                    Vector2 PlayerPoint = new Vector2(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z);
                    Vector2 RangePoint = new Vector2(myQuestRange[i].posx, myQuestRange[i].posz);
                    if (Vector2.Distance(PlayerPoint, RangePoint) < myQuestRange[i].range)
                    {
                        // An accept request is sent only for a quest the player does not hold yet
                        // and may take, with npcID and npcType 0.
                        if (UnitySingleton<QuestManager>.Instance.GetQuestByID(myQuestRange[i].questid, myQuestRange[i].gropid) == null
                            && UnitySingleton<QuestManager>.Instance.CanGetQuest(myQuestRange[i].gropid, myQuestRange[i].questid))
                        {
                            MSGC2S_ACCEPTQUEST msg = new MSGC2S_ACCEPTQUEST();
                            msg.groupID = (uint)myQuestRange[i].gropid;
                            msg.questID = (uint)myQuestRange[i].questid;
                            msg.npcID = 0;
                            msg.npcType = 0;
                            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                        }
                    }
                }
            }
        }
    }

    private void CheckGuide()
    {
        // Counts down by the fixed step and runs every 3 seconds in the map scene. It checks the
        // guide ranges for the current map.
        checkGuideTime -= Time.fixedDeltaTime;
        if (checkGuideTime < 0 && SceneManager.CurMapID != 0)
        {
            if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
                return;
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            {
                return;
            }
            checkGuideTime = 3.0f;

            List<GuideRangeInfo> myGuideRange = UnitySingleton<DataManager>.Instance.GuideRangeList;
            for (int i = 0; i < myGuideRange.Count; i++)
            {
                if (myGuideRange[i].mapid != SceneManager.CurMapID)
                    continue;

                Vector2 PlayerPoint = new Vector2(UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().x, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition().z);
                Vector2 RangePoint = new Vector2(myGuideRange[i].posx, myGuideRange[i].posz);
                if (Vector2.Distance(PlayerPoint, RangePoint) < myGuideRange[i].range)
                {
                    Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(myGuideRange[i].questid, myGuideRange[i].groupid);
                    if (quest != null)
                    {
                        // condstatus 1 needs the quest in progress or ready to hand in. condstatus
                        // 2 needs it not started, and condstatus 3 needs it failed.
                        if ((myGuideRange[i].condstatus == 1 && (quest.mQuestState == EQuestState.QUEST_STATE_CANDILIVER || quest.mQuestState == EQuestState.QUEST_STATE_DOING))
                            || (myGuideRange[i].condstatus == 2 && quest.mQuestState == EQuestState.QUEST_STATE_NONE)
                            || (myGuideRange[i].condstatus == 3 && quest.mQuestState == EQuestState.QUEST_STATE_FAILED))
                        {
                            //进入引导区域

                            if (UnitySingleton<DataManager>.Instance.GetGuideData(myGuideRange[i].guideid) != null)
                            {
                                // The server is told to activate the guide only if guide data
                                // exists for that guide id.
                                MSGC2S_MISC_GUIDEACTIVE msg = new MSGC2S_MISC_GUIDEACTIVE();
                                msg.index = myGuideRange[i].guideid;
                                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion
    //--------------------------------------

    #region 刷新消息
    public void ReturnLogin()
    {
        
        // Both server scene types are reset first, so the HUD no longer reflects the old server
        // scene.
        SceneManager.CurServerSceneType = ServerSceneType.EMPTY;
        SceneManager.preServerSceneType = ServerSceneType.EMPTY;
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_LOGIN)
        {
            GetUILoginCtrl().bShow(true);
        }
        else
        {
            if (BaseData.appSDKType == APPSDKType.TTSDK)
            {
            }

            // Leaving a map tears down in this order: close windows, temporarily hide overlays,
            // clear game managers and data, switch to the login scene, quit the socket, then clear
            // the main player.
            CloseAllUI();
            CloseAllCommon(true);
            UnitySingleton<BuildingManager>.Instance.RemoveAll();
            UnitySingleton<PlayerManager>.Instance.RemoveAll();
            UnitySingleton<PlayerManager>.Instance.ClearArenaStatue();//清除竞技场信息
            UnitySingleton<DataManager>.Instance.ClearPlayerData();
            UnitySingleton<TradeManager>.Instance.ClearTradeInfo(true);
            UnitySingleton<TradeManager>.Instance.ClearTradeOccInfo();
            UnitySingleton<ActiveManager>.Instance.EndCheck();
            UnitySingleton<SceneManager>.Instance.GoLoginScene();
            UnitySingleton<NetManager>.Instance.LS_SocketQuit();
            UnitySingleton<PlayerManager>.Instance.ClearMain();
        }
    }
    #endregion
    //--------------------------------------

    #region 技能设置
    public void UpdataAllSkillItemIcon()
    {
        // Skill icons are refreshed only in the map scene and only once the bottom-right panel has
        // loaded.
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
            return;
        if (uiBR != null)
        {
            uiBR.UpdataAllSkillItemIcon();
        }
    }

    //用于刷新npc技能
    public void SetBuildingSkill(int sID, int sLv, int pos)
    {
        if (uiBR != null)
        {
            uiBR.SetBuildingSkill(sID, sLv, pos);
        }
    }

    public void SetSkillTime(int skillID)
    {
        if (uiBR != null)
        {
            uiBR.SetSkillTime(skillID);
        }
    }

    public void SetSkillIsSendUse(int sID)
    {
        if (uiBR != null)
        {
            uiBR.SetSkillIsSendUse(sID);
        }
    }

    public void ClearSkillCD(int sID)
    {
        if (uiBR != null)
        {
            uiBR.ClearCD(sID);
        }
    }

    public void SetSkillItem(int pos, int preValue)
    {
        if (uiBR != null)
        {
            uiBR.SetSkill(pos, preValue);
        }
    }

    public void UpdateSkillCharge(MSGS2C_UPDATESKILLCHARGE chargeInfo)
    {
        if (uiBR != null)
        {
            uiBR.UpdateSkillCharge(chargeInfo);
        }
    }

    public void ClearSkillCharge(int sID, int sChargeCount)
    {
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
            return;
        if (uiBR != null)
        {
            uiBR.ClearSkillCharge(sID, sChargeCount);
        }
    }

    /// <summary>
    /// 显示技能容器
    /// </summary>
    public void ShowBottomRight_Skill()
    {
        if (uiBR != null)
        {
            uiBR.ShowSkill();
        }
    }

    /// <summary>
    /// 刷新技能容器内的技能
    /// </summary>
    public void RefreshMainPlayerSkill()
    {
        // The && checks uiBR first, so MainPlayer is read only when the panel exists. Skills are
        // not refreshed while riding a building.
        if (uiBR != null && UnitySingleton<PlayerManager>.Instance.MainPlayer.RState != RoleState.STATE_RIDEBUILDING)
            uiBR.RefreshSkilldata();
    }

    /// <summary>
    /// 显示NPC技能容器
    /// </summary>
    public void ShowBottomRight_NPC()
    {
        if (uiBR != null)
        {
            uiBR.ShowNPCTalk();
        }
    }
    #endregion
    //--------------------------------------

    #region 经验铜钱车
    /// <summary>
    /// 通过SceneManager单独调用的函数
    /// </summary>
    public void ShowExpDD()
    {
        // Both scene objects must exist, found by these paths, or nothing changes. Their
        // animations are stopped and both are set to local height 5.59.
        GameObject exp = GameObject.Find("tiebandianti/jjc_qiangti002_tieban");
        GameObject exp1 = GameObject.Find("tiebandianti1/jjc_qiangti002_tieban");

        if (null == exp || null == exp1)
            return;

        Animation ani0 = exp.GetComponent<Animation>();
        Animation ani1 = exp1.GetComponent<Animation>();
        ani0.enabled = false;
        ani1.enabled = false;

        exp.transform.localPosition = new Vector3(0, 5.59f, 0);
        exp1.transform.localPosition = new Vector3(0, 5.59f, 0);
    }
    #endregion
    //--------------------------------------

    #region 剧情对话

    /// <summary>
    /// 隐藏剧情对话界面
    /// </summary>
    public void HideTalkMoive()
    {

        // Resetting talkMovie_showEnd lets ShowNpcTalk and ShowWaitGuide run again.
        if (uiTalkMovie != null)
        {
            uiTalkMovie.Hide();
        }
        talkMovie_showEnd = true;
    }

    /// <summary>        
    /// talkMovie格式说明
    /// id|内容ID         (-1,为断线消息)
    /// gID|所属任务组ID
    /// qID|所属任务ID
    /// qState|任务状态，6为完成
    /// </summary>
    public void AddTalkMovie(int id, int gID = 0, int qID = 0, int qState = 0, int npcid = 0, bool bFindWay = false)
    {
        // Temporarily turns off the main player's auto-fight before any dialogue starts.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
            UnitySingleton<PlayerManager>.Instance.MainPlayer.SetAutoFightTemp(false);

        // Id -1 means no dialogue. The quest shell-out is sent to the server with these ids and
        // goodsSelect 0.
        if (id == -1)//任务断线消息
        {
            MSGC2S_SHELLOUTQUEST msg = new MSGC2S_SHELLOUTQUEST();
            msg.groupID = (uint)gID;
            msg.questID = (uint)qID;
            msg.npcID = (uint)npcid;
            msg.goodsSelect = 0;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            return;
        }

        if (UnitySingleton<DataManager>.Instance.HasThisTalkMovie(id))
        {
            // With a function window open and bFindWay set, the dialogue is stored in
            // waitTalkMovie instead of playing. ShowWaitTalkMoive replays it after the window
            // closes.
            if (FunctionUIOpen() && bFindWay)
            {
                waitTalkMovie.Clear();
                waitTalkMovie.id = id;
                waitTalkMovie.groupID = gID;
                waitTalkMovie.questID = qID;
                waitTalkMovie.questState = qState;
                waitTalkMovie.NpcID = npcid;
                return;
            }
            //战斗界面开启状态不显示对话 等战斗结束后继续对话
            List<TalkChat> list = new List<TalkChat>(UnitySingleton<DataManager>.Instance.GetTalkMovie(id));
            // A copy of the dialogue lines is queued, so the queue owns its own list.
            Global.talkMovieList.Enqueue(list);

            // The dialogue window is asked to show only when there is at least one line. An empty
            // list is still queued.
            if (uiTalkMovie != null && list.Count > 0)
            {
                uiTalkMovie.ShowTalkMovie(gID, qID, qState, npcid);
            }
        }
    }

    /// <summary>
    /// 脚本调用的NPC对话
    /// </summary>
    /// <param name="bShellOut"></param>
    /// <param name="id"></param>
    /// <param name="gID"></param>
    /// <param name="qID"></param>
    /// <param name="qState"></param>
    /// <param name="npcid"></param>
    public void ShellOutTalkMovie(bool bShellOut, int id, int gID = 0, int qID = 0, int qState = 0, int npcid = 0, bool bFindWay = false)
    {
        // With bShellOut false nothing happens. Without a dialogue for id, the quest shell-out is
        // sent directly, except for bounty quests. GetQuestByID must find the quest, because its
        // type is read without a check.
        if (bShellOut)
        {
            if (UnitySingleton<DataManager>.Instance.HasThisTalkMovie(id))
            {
                if (FunctionUIOpen() && bFindWay)
                {
                    waitTalkMovie.Clear();
                    waitTalkMovie.id = id;
                    waitTalkMovie.groupID = gID;
                    waitTalkMovie.questID = qID;
                    waitTalkMovie.questState = qState;
                    waitTalkMovie.NpcID = npcid;
                    return;
                }
                List<TalkChat> list = new List<TalkChat>(UnitySingleton<DataManager>.Instance.GetTalkMovie(id));
                Global.talkMovieList.Enqueue(list);

                if (uiTalkMovie != null && list.Count > 0)
                {
                    uiTalkMovie.ShowTalkMovie(gID, qID, qState, npcid);
                }
            }
            else
            {
                Quest quest = UnitySingleton<QuestManager>.Instance.GetQuestByID(qID, gID);
                if (quest.m_nQuestType == EQuestType.QUESTTYPE_BOUNTY)
                {
                    return;
                }
                MSGC2S_SHELLOUTQUEST msg = new MSGC2S_SHELLOUTQUEST();
                msg.groupID = (uint)gID;
                msg.questID = (uint)qID;
                msg.npcID = (uint)npcid;
                msg.goodsSelect = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            }
        }
    }
    /// <summary>
    /// 战斗中打开剧情对话，等战斗界面退出后重新走剧情对话
    /// </summary>
    public void ShowWaitTalkMoive()
    {
        // Does nothing while any function window is open. Otherwise it runs NetManager's pending
        // NPC talks, then replays one held-back entry: a dialogue id, a talk object or an NPC
        // name.
        if (FunctionUIOpen())
            return;
        UnitySingleton<NetManager>.Instance.DoNPCTalk_New();
        UnitySingleton<NetManager>.Instance.DoNPCTalk();
        
        if (waitTalkMovie.id != 0)
        {
            if (waitTalkMovie.NpcID != 0)
            {
                // The NPC must exist and be within 3 units of the player. Otherwise the entry
                // stays stored for a later call.
                if (null == UnitySingleton<MonsterManager>.Instance.GetMonster((uint)waitTalkMovie.NpcID))
                    return;
                if (Vector3.Distance(UnitySingleton<MonsterManager>.Instance.GetMonster((uint)waitTalkMovie.NpcID).GetPosition(), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 3)
                {
                    return;
                }
            }
            AddTalkMovie(waitTalkMovie.id, waitTalkMovie.groupID, waitTalkMovie.questID, waitTalkMovie.questState, waitTalkMovie.NpcID);
            waitTalkMovie.Clear();
        }                                   /*剧情对话带有ID型*/
        else if (waitTalkMovie.obj != null)              /*对话对象型 (企图触发剧情对话)*/
        {
            // A stored talk object must also be within 3 units before it is touched and cleared.
            if (Vector3.Distance(waitTalkMovie.obj.transform.position, UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition()) > 3)
            {
                return;
            }
            UnitySingleton<NetManager>.Instance.TouchNPC(waitTalkMovie.obj);
            waitTalkMovie.Clear();
        }
        else if (!string.IsNullOrEmpty(waitTalkMovie.NpcOrgName))  /*OrgName型*/
        {
            UnitySingleton<NetManager>.Instance.TouchNPC(null, false, waitTalkMovie.NpcOrgName);
            waitTalkMovie.Clear();
        }
    }

    /// <summary>
    /// 剧情对话开始的时候，重置剧情对话等待状态
    /// </summary>
    private void ShowTalkMovie()
    {
        // Runs every fixed tick while dialogues are queued. If bWaitTalk is false, the dialogue
        // window is asked to continue. If it is true, talkMovie_WaiteTime counts down once the
        // current line has ended, then the window continues.
        if (Global.talkMovieList.Count > 0)
        {
            if (!bWaitTalk)             //启动
            {
                if (uiTalkMovie != null)
                {
                    uiTalkMovie.ShowTalkMovie(0, 0, 0, 0);
                }
            }
            else                        //倒计时
            {
                if (bWaitTalk && talkMovie_showEnd)
                {
                    talkMovie_WaiteTime -= Time.deltaTime;
                    if (talkMovie_WaiteTime < 0 && uiTalkMovie != null)
                    {
                        bWaitTalk = false;
                        uiTalkMovie.ShowTalkMovie(0, 0, 0, 0);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 清除数据
    /// </summary>
    public void ClearAllData()
    {
        // Clears the dialogue queue, sets talkMovie_showEnd to true and drops any held-back
        // dialogue.
        ClearTalkMovie();
        waitTalkMovie.Clear();
    }

    /// <summary>
    /// 清除对话数据
    /// </summary>
    private void ClearTalkMovie()
    {
        talkMovie_showEnd = true;
        Global.talkMovieList.Clear();
    }
    #endregion
    //--------------------------------------

    #region 底部提示
    public void ClickTalkMovieNext()
    {
        // Advances the dialogue as if its BtnGet button were clicked, only when the window is
        // active.
        if (uiTalkMovie != null && uiTalkMovie.gameObject.activeSelf)
            uiTalkMovie._OnClick("BtnGet");
    }

    public bool IsUITalkShow()
    {
        return uiTalkMovie != null && uiTalkMovie.gameObject.activeSelf;
    }

    /// <summary>
    /// The bottom-tip wrappers do nothing until UIBottomTip has loaded. ShowBottomTipOnlyLab uses
    /// the bottom panel's label instead.
    /// </summary>
    public void ShowBottomTip(int stringid, bool bguide = true)
    {
        if (uiBottomTip != null)
        {
            uiBottomTip.ShowTip(stringid, bguide);
        }
    }

    public void ShowBottomTipOnlyLab(int strID)
    {
        if(uiBottom!=null)
        {
            uiBottom.ShowBottomTip(strID);
        }
    }
    

    public void HideBottomTip(bool hideguide = false)
    {
        if (uiBottomTip != null)
        {
            uiBottomTip.HideTip(hideguide);
        }
    }

    public void ShowBottomTip_(string str)
    {
        if (uiBottomTip != null)
        {
            uiBottomTip.ShowTip(str, false);
        }
    }
    #endregion
    //--------------------------------------

    #region 背包界面
    private void UpdatePackageTips()
    {
        // The timers count up only while below 9, so they stop just past 9.
        if (TipsTime_Normal < 9)
            TipsTime_Normal += Time.fixedDeltaTime;
        if (TipsTime_Equip < 9)
            TipsTime_Equip += Time.fixedDeltaTime;
    }

    public void ShowPackageTips(PackageTYPE type)//主界面 背包飘字提示
    {
        // The full-bag tip appears only for the normal bag and only once the timer reaches 9. The
        // timer then resets to 0, so the tip shows at most about once every nine seconds.
        if (type == PackageTYPE.P_Normal && TipsTime_Normal >= 9)
        {
            TipsTime_Normal = 0;
            ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160301));
        }
    }

    /// <summary>
    /// 装备装备
    /// </summary>
    public void EquipEquipment(EQUIP_POS pos)
    {
        // The new slot is recorded only when the bag window exists, shown or hidden. The peishi
        // and moyin variants below follow the same rule.
        if (HasThisUI(UI_ID_NAME.UIRolePackage))
            UIRoleEquip.EquipPosChange = pos;
    }

    public void EquipPeiShiEquipment(EQUIP_PeiShiPOS pos)
    {
        if (HasThisUI(UI_ID_NAME.UIRolePackage))
            UIPeiShi.EquipPosChange = pos;
    }

    public void EquipMoYinEquipment(MOYIN_POS pos)
    {
        if (HasThisUI(UI_ID_NAME.UIRolePackage))
            UIMoyinSystem.EquipPosChange = pos;
    }
    #endregion
    //--------------------------------------

    #region  打开等级装备来源UI
    public void ShowEquipmentUI(EquipUIType type = EquipUIType.Upgrade)
    {
        // The open type is set before Open, so the equipment window finds it however soon it
        // shows.
        UIEquipment.openType = type;
        Open(UI_ID_NAME.UIEquipment);
    }

    public void ShowStrongerUI(UIStrongerType type= UIStrongerType.Stronger)
    {
        UIBeStrong.wantShowUI = type;
        Open(UI_ID_NAME.UIBeStrong);
    }

    public void ShowQuestUI(int type = 1)
    {
        UIQuest.wantOpenUI = 1;
        Open(UI_ID_NAME.UIQuest);
    }
    #endregion
    //--------------------------------------

    #region GoodTip_BR提示框

    public void AddGTip_BR(int type,GoodsData goods)
    {
        // All GoodTip_BR wrappers do nothing until UIEquipTip has loaded.
        if (uiGTip_BR != null)
        {
            uiGTip_BR.AddGTip_BR(type, goods);
        }
    }

    public void AddGTip_BR(int type, Goods goods)
    {
        if (uiGTip_BR != null)
        {
            uiGTip_BR.AddGTip_BR(type, goods);
        }
    }
    public void AddGTip_BR(int type, string IconName = null, int nameIndex = 0, int btnIndex = 0, string strTipInfo = null, _OnClickBRTip onClickEvnet = null, int specialIndex = 0)
    {
        if (uiGTip_BR != null)
        {
            uiGTip_BR.AddGTip_BR(type, IconName, nameIndex, btnIndex, strTipInfo, specialIndex, onClickEvnet);
        }
    }

    public void AddGTip_BR(GoodsTip_BR br)
    {
        if (uiGTip_BR != null)
        {
            uiGTip_BR.AddGTip_BR(br);
        }
    }


    public void DelOneGTipBR(int type)
    {
        if (uiGTip_BR != null)
        {
            uiGTip_BR.DelOneTip(type);
        }
    }

    public void GTip_BRTryShow()
    {
        if (uiGTip_BR != null)
            uiGTip_BR.ShowGTip();
    }
    #endregion
    //--------------------------------------

    #region 地震与震动  用在Boss召唤特效时   Effect.cs

    private void UpdateShake()
    {
        // Runs each fixed tick while a shake is active on a live object.
        if (!bShake || objShake == null)
            return;
        tempTime = tempTime + Time.deltaTime;

        float x = 0.0f;
        // The offset eases from 0 toward the current phase target as tempTime passes. Halfway
        // through a phase with shake 0.4, x is 0.2.
        x = Mathf.Lerp(x, shake, (tempTime / shakeTime));

        // Each phase lasts shakeTime. The phases are: toward shakeL, then toward shakeR, then
        // toward 0. After the third the shake stops and the type returns to NONE.
        if (tempTime > shakeTime)
        {
            shakeIndex++;
            switch (shakeIndex)
            {
                case 1:
                    tempTime = 0.0f;
                    shake = shakeR;
                    break;
                case 2:
                    tempTime = 0.0f;
                    shake = 0.0f;
                    break;
                case 3:
                    tempTime = 0.0f;
                    bShake = false;
                    shakeType = EShakeType.NONE;
                    shakeIndex = 0;
                    break;
            }
        }

        switch (shakeType)
        {
            case EShakeType.SHAKE_X:
                offsetX = x;
                break;
            case EShakeType.SHAKE_Y:
                offsetY = x;
                break;
            case EShakeType.SHAKE_Z:
                offsetZ = x;
                break;
            case EShakeType.NONE:
                offsetX = 0.0f;
                offsetY = 0.0f;
                offsetZ = 0.0f;
                break;
        }

        // The offset is added to the object's position on every call rather than set, and only the
        // axis chosen by shakeType gets a non-zero value.
        objShake.transform.position += new Vector3(offsetX, offsetY, offsetZ);
    }

    public void SetShake(GameObject obj, float val1, float val2, float time, float delay, EShakeType type)
    {
        // A delay under 0.0001 seconds starts the shake at once. A longer delay starts it from a
        // coroutine after WaitForSeconds.
        if (delay < 0.0001)                      //直接震动，没有延迟
        {
            SetShake(obj, val1, val2, time, type);
            return;
        }

        StartCoroutine(_SetShake(obj, val1, val2, time, delay, type));      //延迟震动
    }

    IEnumerator _SetShake(GameObject obj, float val1, float val2, float time, float delay, EShakeType type)
    {
        yield return new WaitForSeconds(delay);
        SetShake(obj, val1, val2, time, type);
    }

    /// <summary>
    /// Splits the total time into three equal phases. For example, time 0.3 gives 0.1 seconds per
    /// phase, starting toward val1.
    /// </summary>
    private void SetShake(GameObject obj, float val1, float val2, float time, EShakeType type)
    {
        objShake = obj;
        shakeL = val1;
        shakeR = val2;
        shakeTime = time / 3.0f;               //分为0，最小值，最大值，所以是3
        tempTime = 0.0f;
        bShake = true;
        shake = val1;
        shakeIndex = 0;
        shakeType = type;
    }
    #endregion
    //--------------------------------------

    #region 摇晃 和 黑屏
    public void ShowShock(int nFrequency, int nSecond)
    {
        // Runs the shake as a coroutine, so this returns at once.
        StartCoroutine(DoShock(nFrequency, nSecond));
    }

    IEnumerator DoShock(int nFrequency, int nSecond)
    {
        // nSecond is in milliseconds and nFrequency is scaled by 1/100. For example, 500 and 20
        // give 0.5 seconds, a base offset of 0.2 and about 5 steps of 0.1 seconds. The count
        // truncates, so float rounding can drop one step.
        float time = (nSecond * 1.0f) / 1000.0f;                    //震动时间
        float baseOffset = (1.0f * nFrequency) / 100.0f;         //默认偏移值
        int count = (int)(time / 0.1f);

        // The loop is capped at 100 steps, so one call shakes for at most about 10 seconds.
        for (var i = 0; i < 100; ++i)
        {
            if (i >= (count))
                yield break;

            float rOffset = UnityEngine.Random.Range(0.01f, 0.1f);              //随机偏移值
            // Random.Range with ints excludes the upper bound, so sType is 1, 2 or 3, cast to
            // EShakeType.
            int sType = UnityEngine.Random.Range(1, 4);                       //随机方式

            if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)                //摇晃屏幕
            {
                UnitySingleton<PlayerManager>.Instance.MainPlayer.SetShake(-baseOffset - rOffset, baseOffset + rOffset, 0.1f, -1f, (EShakeType)sType);
            }
            yield return new WaitForSeconds(0.1f);
            // Yielding a plain value waits one more frame after the 0.1-second wait.
            yield return 2;
        }
    }
    #endregion
    //--------------------------------------

    #region 转场，屏幕遮蔽  右侧菜单入口/BUFF入口
    //type  1()
    //      2(黑屏)
    //      3(召唤boss)
    public void ShowEffect(float nTime, int type, int nPara1, int nPara2)
    {
        // Only type 2 acts: it shows the BS_XIONG black screen for nTime. Types 1 and 3 do
        // nothing.
        switch (type)
        {
            case 1:
                break;
            case 2:
                ShowBlackScreen((int)BLACKSCREENTYPE.BS_XIONG, nTime);
                break;
            case 3:
                break;
        }
    }

    /// <summary>
    /// Does nothing until UIBlackScreen has loaded. canClick and deep are passed through unchanged.
    /// </summary>
    public void ShowBlackScreen(int type, float time, bool canClick = false, int deep = 0)
    {
        if (uiBlackScreen != null)
        {
            uiBlackScreen.ShowBlack(type, time, canClick, deep);
        }
    }

    public void HideBlackScreen()
    {
        if (uiBlackScreen != null)
        {
            uiBlackScreen.ShowEnd();
        }
    }
    #endregion
    //--------------------------------------

    #region 显示，编辑器内可区分   右侧菜单入口
    //ID表匹配，可区分特效类型          Effect.cs
    public void ShowMainLabel(int stringID, Vector3 v3, float delayTime, bool scripPlay = false)
    {
        // Suppressed while a script is running, unless scripPlay is true. ShowMainEffect follows
        // the same rule.
        if (null != uiEffect)
        {
            if (!MyScriptController.startScript || scripPlay)
            {
                uiEffect.ShowLabel(stringID, v3, delayTime);
            }
        }
    }

    //Yellow
    public IEnumerator ShowMainCameraEffect(int EffectID, float delayTime)
    {
        // Coroutine: it waits the delay, then resolves the effect name. An empty name logs an
        // error and stops.
        yield return new WaitForSeconds(delayTime);
        string effectName = UnitySingleton<EffectManager>.Instance.GetEffectNameByID(EffectID);
        if (effectName.Equals(string.Empty))
        {
            if (LOG.LogError)
                Debug.LogError(("no Effect in ID: " + EffectID));
            yield break;
        }
        if (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
        {
            // Creates the pool when missing, then polls once a frame until it exists, so the
            // effect is fetched only after the pool is ready.
            UnitySingleton<PoolManager>.Instance.CreatePool(effectName, effectName, AssetType.Effect, 2, true);
            yield return 1;
        }
        while (!UnitySingleton<PoolManager>.Instance.HasThisPool(effectName))
        {
            yield return 1;
        }
        Effect obj = UnitySingleton<EffectManager>.Instance.GetEffects(effectName);
        GameObject cameraObj = GameObject.FindWithTag("MainCamera");
        if (obj != null)
        {
            if (cameraObj != null)
            {
                obj.transform.parent = cameraObj.transform;
            }
            // The effect is attached to the MainCamera-tagged object when one exists, started, and
            // then reset to local zero position, unit scale and no rotation.
            obj.GetComponent<Effect>().Init();
            obj.GetComponent<Effect>().goStart();
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            obj.transform.localRotation = Quaternion.identity;
        }
    }

    //ID表匹配，可区分特效类型          Effect.cs
    public void ShowMainEffect(int effectID, Vector3 v3, float delayTime, bool scripPlay = false)
    {
        if (null != uiEffect)
        {
            if (!MyScriptController.startScript || scripPlay)
            {
                uiEffect.ShowEffect(effectID, v3, delayTime, 0, null);
            }
        }
    }

    public void ShowHongBaoBtn(bool bShow)
    {
        // The red-packet button is changed only in the map scene.
        if (null != uiEffect && SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            uiEffect.ShowBtnHongBao(bShow);
        }
    }

    //Blue
    public void ShowSDEffect(int effectID, float dTime, object obj_data)
    {
        if (null != uiEffect && !MyScriptController.startScript)
        {
            uiEffect.ShowEffect(effectID, Vector3.zero, dTime, 1, "hhhh");
        }
    }
    #endregion
    //--------------------------------------

    #region 寻路按键/自动战斗




    public void ShowFindWay(bool bshow)
    {
        // The find-way, auto-fight and autofight-exp wrappers do nothing until uiEffect has
        // loaded.
        if (this.uiEffect != null)
            uiEffect.ShowFindWay(bshow);
    }

    public void ShowAutoFight(bool bshow)
    {
        if (this.uiEffect != null)
            uiEffect.ShowAutoFight(bshow);
    }
    /// <summary>
    /// 显示挂机界面，以及经验显示
    /// </summary>
    /// <param name="exp">经验</param>
    /// <param name="bShow">显示</param>

    public void SetAutoFightExp(ulong exp, bool bShow = true)
    {
        if (this.uiEffect != null)
            uiEffect.SetAutoFightExp(exp, bShow);
    }

    //===============================================
    #endregion
    //--------------------------------------

    #region 移到王者成就达成提示
    public void ShowQuestNormalTip(string str)
    {
        if (this.uiEffect != null)
            uiEffect.ShowQuestNormalTip(str);
    }
    public void HideMainEffect()
    {
        if (uiEffect != null)
        {
            uiEffect.Hide();
        }
    }
    public void DestroyEffect()
    {
        if (uiEffect != null)
        {
            uiEffect.DestroyEffect();
        }
    }

    /// <summary>
    /// Achievement popups are queued only once UIAchieveReach has loaded.
    /// </summary>
    public void AddAchieveReach(AchievementQueue info)
    {
        if (uiAchieveReach != null)
        {
            uiAchieveReach.AddAchieveReach(info);
        }
    }
    #region 引导
    /// <summary>
    /// Script client visibility follows bshow once it has loaded.
    /// </summary>
    public void ShowScriptClient(bool bshow)
    {
        if (uiScriptClient != null)
        {
            if (bshow)
            {
                uiScriptClient.Show();
            }
            else
            {
                uiScriptClient.Hide();
            }
        }
    }
    #endregion
    #region 右上角小地图
    public void SetMiniMap()
    {
        if (uiTopRight != null)
            uiTopRight.UpdateMiniMapData();
    }
    #endregion
    #endregion
    //--------------------------------------

    #region 推荐装备

    public void BetterEquipTips(Goods goods)
    {
        // Opens the quick-equip window only when it is neither shown nor hidden. goods is not
        // passed on.
        if (!HasThisUI(UI_ID_NAME.UIQuickEquip))
        {
            Open(UI_ID_NAME.UIQuickEquip);
        }
    }
    #endregion
    //--------------------------------------
    #region 定时检查红点

    private void CheckGoldRedTip()
    {
        // Map scene only. Each flag waits its delay, then runs one CheckRedTip type, 1 for gold
        // and 3 for goods, and clears itself.
        if (SceneManager.CurClientSceneType != ClientSceneType.SCENE_MAP)
            return;

        if (StartCheck_gold)
        {
            checkTime1 -= Time.deltaTime;
            if (checkTime1 < 0.01f)
            {
                StartCheck_gold = false;
                checkTime1 = 5;
                CheckRedTip(1);
            }
        }

        if (StartCheck_goods)
        {
            checkTime2 -= Time.deltaTime;
            if (checkTime2 < 0.01f)
            {
                StartCheck_goods = false;
                checkTime2 = 5;
                CheckRedTip(3);
            }
        }

    }

    /// <summary>
    /// 初始化红点   [ 数据的变化监听：红点  ]
    /// </summary>
    public void CheckAllRedTip()
    {
        // Runs every per-window red-dot check. SetNowCanDoList runs after most checks, and
        // ShowAllUIRedTip last so the HUD shows the final state.
        UIAchievement.CheckRedTip();
        UIEquipment.CheckEquipment();
        UIPet.CheckPetAllFunction();
        UIArena.CheckArena();
        UILottery.CheckLottery();
        UIDeityDemon.CheckDeityDemonRedPoint();
        UIElderScrolls.CheckSkillUp();
        UIRideSystem.CheckRed();
        UIWelfare.CheckHaveTip();
        UISocialMail.CheckRedTip();
        UIPVPActive.CheckRedTip();
        UITradeBattle.CheckRedTip();
        UIShenge.CheckRedTip();
        UIRechargeActivity.CheckRedTip();
        UITotem.CheckAllRedTip();
        UIMolInfo.CheckRedTip();
        UIGenie.CheckAllRed();
        UIWingSystem.CheckRed();
        //最后设置可做的事
        UnitySingleton<DataManager>.Instance.SetNowCanDoList();
        UIRoleProperty.CheckAllRed();
        UIRechargeSyetem.CheckRed();
        UIMedal.CheckHaveReward();
        UIDayTargetActive.CheckRedTipHaveTime();//每日目标，红点
        UIDayTargetActive.CheckRedTipNoTime();//每日目标开启条件是等级，红点
        UIBackActive.CheckHaveRedTip();//回归活动，红点

        ShowAllUIRedTip();
    }

    /// <summary>
    /// [ 数据的变化监听：红点  ]
    /// </summary>
    /// <param name="type">1 元宝，2 经验  3 物品进入背包，4 升级</param>
    public void CheckRedTip(int type, int param1 = 0)
    {
        // type 2 and unknown types only recompute the can-do list and refresh the HUD red dots.
        switch (type)
        {
            case 1:
                UIEquipment.CheckEquipment();
                break;
            case 2:
                break;
            case 3:
                UIEquipment.CheckEquipment();
                UIRideSystem.CheckRed();
                UIWingSystem.CheckRed();
                UnitySingleton<DataManager>.Instance.CheckOneThingCanDo(8);
                break;
            case 4:
                UIEquipment.CheckEquipment();
                UILottery.CheckLottery();
                UILevelWelfare.CheckHaveReward();
                UIPVPActive.CheckRedTip();
                UIRechargeActivity.CheckRedTip();
                UIElderScrolls.CheckSkillUp();
                break;
            case 5:
                UIElderScrolls.CheckSkillUp();
                break;
            case 6:
                TradeManager.CheckTradeSkill();
                break;
        }
        //最后设置可做的事
        UnitySingleton<DataManager>.Instance.SetNowCanDoList();
        ShowAllUIRedTip();
    }
    #endregion
    //--------------------------------------

    #region 
    /// <summary>
    /// 10fps
    /// </summary>
    void FixedUpdate()
    {
        // All timed checks run here. Inside FixedUpdate Unity's Time.deltaTime returns the fixed
        // step, so these countdowns advance in fixed-step time.
        CheckQuest();
        CheckGuide();
        ShowTalkMovie();
        ShowWaitGuide();
        UpdateShake();
        CheckGoldRedTip();
        UpdatePackageTips();                //背包满提示
        NPCTalkShowMainUI();
        UpdateSpeaker();
        // Once a second: the periodic red dots, two DataManager updates, and TimeForNPG counted
        // down toward 0.
        useTime -= Time.deltaTime;
        if (useTime <= 0.01f)
        {
            useTime = 1f;

            UpdateRedByTime();
            UnitySingleton<DataManager>.Instance.UpdateMJExpFull();
            //一秒判断一次 和 人保持距离
            UnitySingleton<DataManager>.Instance.UpdateSelectObjectState();
            if (TimeForNPG != 0)
                TimeForNPG--;
        }
    }

    private void UpdateSpeaker()
    {
        // Static flags let other code request the speaker icon. bRefreshSpeaker shows it on the
        // next tick. bShowSpeaker hides it again when showSpeakerTime runs out.
        if (bRefreshSpeaker)
        {
            ShowSpeaker(true);
            bRefreshSpeaker = false;
        }
        if (bShowSpeaker)
        {
            showSpeakerTime -= Time.deltaTime;
            if (showSpeakerTime < 0)
            {
                ShowSpeaker(false);
                bShowSpeaker = false;
            }
        }
    }

    /// <summary>
    /// Counted down by one each second in FixedUpdate until it reaches 0.
    /// </summary>
    public static int TimeForNPG = 0;
    public static bool bRefreshSpeaker = false;
    public static bool bShowSpeaker = false;
    public static float showSpeakerTime = 0;
    private void NPCTalkShowMainUI()
    {
        // While UINPCTalk.bShowMain_ is false, the main UI camera returns after showMainTime, 2
        // seconds. The flag is then set back and the timer reset.
        if (!UINPCTalk.bShowMain_)
        {
            showMainTime -= Time.deltaTime;
            if (showMainTime < 0)
            {
                UINPCTalk.bShowMain_ = true;
                showMainTime = 2.0f;
                ShowUICamera();
                HideUICamera2();
            }
        }
    }

    /// <summary>
    /// 逻辑计时器执行的操作
    /// </summary>
    private void UpdateRedByTime()
    {
        // In the map scene only, every tenth call reruns the online-welfare, arena and PVP red-dot
        // checks and refreshes the HUD.
        if (SceneManager.CurClientSceneType == ClientSceneType.SCENE_MAP)
        {
            updateCheckTime--;
            if (updateCheckTime <= 0)
            {
                updateCheckTime = 10;

                UIOnlineWelfare.CheckHaveReward();
                UIArena.ChechRedTip();
                UIPVPActive.CheckRedTip();
                ShowAllUIRedTip();
            }
        }
    }
    #endregion
    //--------------------------------------

    public static bool RedTip_RoleMain
    {
        // True when any of the listed role-related windows reports a red dot.
        get { return (UIMedal.HaveRedTip || UIRoleProperty.HaveRedTip || UIRideSystem.HaveRedTip || UIRoleFashion.HaveRedTip
                            || UIshenghen.HaveRedTip || UIShengwu.HaveRedTip()); }
    }

    #region 可选攻击目标

    /// <summary> 选择目标 </summary>
    private BaseObject _select_object;
    /// <summary>
    /// The setter hides the old target's monster head display and shows the new one's. Assigning
    /// null just hides the old one.
    /// </summary>
    public BaseObject SelectObject
    {
        get
        {
            return _select_object;
        }
        set
        {
            if (_select_object != null)
            {
                _select_object.SetMonsterHeadShow(false);
            }
            _select_object = value;
            if (_select_object != null)
            {
                _select_object.SetMonsterHeadShow(true);
            }
        }
    }

    public int walkEffectIndex = 0;
    private int selectEffectIndex = 0;
    /// <summary>
    /// Stores the effect index that OnSelectObject destroys before drawing a new selection effect.
    /// </summary>
    public void SetSelectEffect(int index)
    {
        selectEffectIndex = index;
    }
    /// <summary>
    /// The old target's selected flag is cleared first. If obj has the same ID, the method returns
    /// without selecting again. Passing null clears the selection and hides the head bar.
    /// </summary>
    public void OnSelectObj(BaseObject obj)
    {
        if (null != SelectObject && null != obj)
        {
            SelectObject.SetSelected(false);
            if (SelectObject.ID == obj.ID)
                return;
        }

        SelectObject = obj;
        OnSelectObject();
    }

    public void UpdateSelectRoleEffect()
    {
        OnSelectObject();
    }

    private void OnSelectObject()
    {
        // The previous selection effect is removed first, so at most the new one remains.
        UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(selectEffectIndex);
        if (null != SelectObject)
        {
            // Targets with this fixed GraphicsID get no selection effect, head bar or selected
            // flag.
            if ((SelectObject as Role).GraphicsID == (uint)FixedMonster.MAINROLYGROPE)
                return;
            int index = 0;
            switch (SelectObject.Type)
            {
                // Environment and other monsters give index 0, after _OnSMonster has hidden the
                // head bar, and return without an effect.
                case ObjectType.NTYPE_MONSTER:
                    {
                        index = _OnSMonster();
                        UnitySingleton<DataManager>.Instance.OnMonsterIsSelect(SelectObject.ID);
                        if (index == 0)
                        {
                            return;
                        }
                    }
                    break;
                case ObjectType.NTYPE_PLAYER:
                case ObjectType.NTYPE_AI_PLAYER:
                    index = _OnSPlayer();
                    UnitySingleton<DataManager>.Instance.OnPlayerIsSelect(SelectObject.ID);
                    break;
                case ObjectType.NTYPE_BUILD:
                    index = _OnSBuilding();
                    UnitySingleton<DataManager>.Instance.OnBuildIsSelect(SelectObject.ID);
                    break;
            }
            // Plays the chosen selection effect on the target's root bone. The index comes from
            // the player, building or monster helpers below.
            UnitySingleton<EffectManager>.Instance.PlaySimpleOnRole(index, (SelectObject as Role), (int)EBodyPart.EBIND_ROOT, -1.0f, true, 2, true);

            //显示目标血条
            if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA
                && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA)//竞技场里不显示头像血条
                ShowNPCHead();

            // The selected flag is set after the effect and head bar, and only for targets that
            // got an effect.
            SelectObject.SetSelected(true);      //新增自动战斗选择目标效果
        }
        else
        {
            // A null target clears the head bar.
            HideNPCHead();//对象死亡，清除血条信息
        }
    }

        /// <summary>
        /// Arena targets always get 2006. In the cross battlefield, teammates get 2005 and others
        /// 2006. Elsewhere a player the main player can attack gets 2006 and one it cannot gets
        /// 2005.
        /// </summary>
        private int _OnSPlayer()
        {
            int index = 0;
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
            {
                index = 2006;
            }
            else if (SceneManager.NowInCrossBattlefield)
            {

                if ((SelectObject as Player).CrystalTeam == UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam)
                {
                    index = 2005;
                }
                else
                {
                    index = 2006;
                }
            }
            else
            {
                index = !PlayerCanAttactByMain((SelectObject as Player), UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel) ? 2005 : 2006;
            }
            return index;
        }
        /// <summary>
        /// Arena buildings get 2006. In the cross battlefield, a building without a player or on
        /// the player's own team gets 2005, and an enemy one 2006. Everywhere else it gets 2005.
        /// </summary>
        private int _OnSBuilding()
        {
            int index = 0;
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
                || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA)
            {
                index = 2006;
            }
            else if (SceneManager.NowInCrossBattlefield)
            {
                Player p = (SelectObject as Building).GetBuildingPlayer();
                if ((p == null) || (p != null && p.CrystalTeam == UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam))
                {
                    index = 2005;
                }
                else if (p != null && p.CrystalTeam != UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam)
                {
                    index = 2006;
                }
            }
            else
            {
                index = 2005;
            }
            return index;
        }
        /// <summary>
        /// Function and gather NPCs, and the player's own carriage, get 2005. Other carriages and
        /// other monster types get 2006. Environment and other types return 0 and hide the head
        /// bar.
        /// </summary>
        private int _OnSMonster()
        {
            int index = 0;
            Monster.ENMONSTERTYPE type = (Monster.ENMONSTERTYPE)(int)(SelectObject as Monster).m_MonsterType;
            if (type == Monster.ENMONSTERTYPE.EEMTYPE_ENVOBJECT ||
                type == Monster.ENMONSTERTYPE.Other)
            {
                HideNPCHead();
                return index;
            }
            else if (type == Monster.ENMONSTERTYPE.EEMTYPE_FUNCTION
                || type == Monster.ENMONSTERTYPE.EEMTYPE_GATHERNPC)
            {
                index = 2005;
            }
            else if (type == Monster.ENMONSTERTYPE.EEMTYPE_CARRIAGE)
            {
                if ((SelectObject as Role).ID == UnitySingleton<PlayerManager>.Instance.MainPlayer.CarriageID)
                {
                    index = 2005;
                }
                else
                {
                    index = 2006;
                }
            }
            else
            {
                index = 2006;
            }
            return index;
        }
    #endregion
    //--------------------------------------

    #region 剧情环节

    #region 剧情环节 环节剧情（主角出场）

    public bool IsShowGuide;

    /// <summary>
    /// A guide held until no dialogue is playing. ShowWaitGuide runs it from FixedUpdate once
    /// talkMovie_showEnd is true.
    /// </summary>
    private GuideData waitGuide;

    public void SetGuide(GuideData guide)
    {
        waitGuide = guide;
    }
    public void ShowWaitGuide()
    {
        if (talkMovie_showEnd && waitGuide != null)
        {
            ShowGuide(waitGuide);
            waitGuide = null;
        }
    }

    /// <summary>
    /// A guide held until no script is running. ShowWaitGuide_ runs it and then clears it.
    /// </summary>
    private GuideData waitGuide_;

    public void SetGuide_(GuideData guide)
    {
        waitGuide_ = guide;
    }
    public void ShowWaitGuide_()
    {
        if (!MyScriptController.startScript && waitGuide_ != null)
        {
            ShowGuide(waitGuide_);
            waitGuide_ = null;
        }
    }

    public void HideLastGuide()
    {
        if (uiguide != null)
        {
            uiguide.HideLastGuide();
        }
    }
    #endregion

    #region 环节剧情（ID型）  and  任务状态型
    /// <summary>
    /// When the guide's CloseUI is 0, all function windows close first. Nothing happens until
    /// UIGuide has loaded.
    /// </summary>
    public void ShowGuide(GuideData data)
    {
        if (uiguide != null)
        {
            if (data.CloseUI == 0)//打开0，关闭1
            {
                CloseSameTypeUI(UIClassType.FunctionUI);
            }
            uiguide.ShowGuide(data);
        }
    }

    /// <summary>
    /// Shows the level guide when one exists for that level, looked up by key.
    /// </summary>
    public void OnGuide(int level)
    {
        if (UnitySingleton<DataManager>.Instance.HasThisGuide(level))
        {
            ShowGuide(UnitySingleton<DataManager>.Instance.GetGuideKey(level));
            return;
        }
    }

    /// <summary>
    /// Runs after every Update, so the delayed quest guide counts rendered frames.
    /// </summary>
    void LateUpdate()
    {
        UpdateQuestGuide();
    }

    private int up_guide_frame = 0;
    private int up_guide_type = 0;
    private int up_guide_quset_id = 0;
    private int up_guide_quset_group_id = 0;
    private bool up_quest_guide = false;
    /// <summary>
    /// 等3帧播放环节剧情（frame是每次调用时暂时确定的数据）
    /// </summary>
    /// <param name="tType"></param>
    /// <param name="groupid"></param>
    /// <param name="questid"></param>
    private void SetUpdateQuestGuide(int type, int quset_group_id, int quset_id)
    {
        // A new request replaces any pending one and restarts the frame count at 0.
        up_guide_type = type;
        up_guide_quset_id = quset_id;
        up_guide_quset_group_id = quset_group_id;
        up_guide_frame = 0;
        up_quest_guide = true;
    }
    private void UpdateQuestGuide()
    {
        if (up_quest_guide)
        {
            // The post-increment test fails on frame values 0 and 1 and passes on 2. The guide
            // therefore shows on the third LateUpdate after the request.
            if (up_guide_frame++ > 1)
            {
                up_quest_guide = false;
                up_guide_frame = 0;
                ShowGuide(UnitySingleton<DataManager>.Instance.GetGuideKey((GuideTriggerType)up_guide_type, up_guide_quset_group_id, up_guide_quset_id));
            }
        }
    }
    /// <summary>
    /// The quest guide is only scheduled, and only when DataManager has a guide for this trigger,
    /// group and quest.
    /// </summary>
    public void OnGuide(GuideTriggerType tType, int groupid, int questid)
    {
        if (UnitySingleton<DataManager>.Instance.HasThisGuide(tType, groupid, questid))
        {
            SetUpdateQuestGuide((int)tType, groupid, questid);
        }
    }

    public void OnGuideIndex(int index, bool bWait = false)
    {
        if (UnitySingleton<DataManager>.Instance.HasThisGuideIndex(index))
        {
            GuideData guideData = UnitySingleton<DataManager>.Instance.GetGuideData(index);

            // In the listed instance-type scenes, guides with roomPlay 0 wait in
            // DataManager.GuideQueue, and so do guides requested with bWait while another guide is
            // showing. The queue never holds duplicates.
            if (guideData != null)
            {
                //新手引导主线副本要排队显示
                if (guideData.roomPlay == 0
                    && (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NORMALCOPY
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_NEWARENA
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_THOUSANDTOWERS
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_LEADERWAR
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_FVE
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_TANKBATTLE
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_DEVILLACEY
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_DIMEN
                    || SceneManager.CurServerSceneType == ServerSceneType.ROOM_USAGE_SPECIALCOPY
                    || SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_MSERVERARENA
                    || (bWait && UIGuide.bShowGuide)))
                {
                    //让引导排队
                    if (!UnitySingleton<DataManager>.Instance.GuideQueue.Contains(index))
                        UnitySingleton<DataManager>.Instance.GuideQueue.Add(index);
                    return;
                }
                else
                {
                    // A guide that runs now leaves the queue, so it is not shown again later.
                    if (UnitySingleton<DataManager>.Instance.GuideQueue.Contains(index))
                        UnitySingleton<DataManager>.Instance.GuideQueue.Remove(index);
                }

                // The five panel-opening guide indices go under the _CameraOther center anchor.
                // All others go under the main center. Both are placed at local z −1100.
                if (index == (int)GetEffectID.EFFECT_OPEN_BOTTOM_RIGHT
                    || index == (int)GetEffectID.EFFECT_OPEN_BUTTOM
                    || index == (int)GetEffectID.EFFECT_OPEN_LEFT
                    || index == (int)GetEffectID.EFFECT_OPEN_RIGHT
                    || index == (int)GetEffectID.EFFECT_OPEN_UPGRADE)
                {
                    uiguide.transform.parent = center2;
                }
                else
                {
                    uiguide.transform.parent = center;
                }
                uiguide.transform.localPosition = new Vector3(0, 0, -1100);
                ShowGuide(guideData);
            }
        }
    }

    /// <summary>
    /// Hides the last guide and chains to guide next if next is not 0. Otherwise the guide window
    /// closes.
    /// </summary>
    public void OnGuideEnd(int next)
    {
        HideLastGuide();
        if (next != 0)
        {
            OnGuideIndex(next);
        }//引导强制结束处理
        else if (uiguide != null)
        {
            uiguide.Hide();
        }
    }
    public void ForceEndGuide()
    {
        if (null != uiguide)
        {
            uiguide.EndHide();
        }
    }

    /// <summary>
    /// Looks up the guide index for key and shows it through OnGuideIndex, queue rules included.
    /// </summary>
    private void ShowGuide(string key)
    {
        OnGuideIndex(UnitySingleton<DataManager>.Instance.GetGuideIndex(key));
    }
    #endregion
    #endregion
    //--------------------------------------

    /// <summary>
    /// 请求英雄史诗
    /// </summary>
    public void OpenRank(ERANKLIST type)
    {
        // The rank type is set before Open, so the window finds it when it shows.
        UIRank.openType = type;
        Open(UI_ID_NAME.UIRank);
    }
    /// <summary>
    /// Clears the selection only when the given id is the current target.
    /// </summary>
    public void CancelSelectObject(uint id)
    {
        if(null == SelectObject)
        {
            return ;
        }
        if(id == SelectObject.ID)
        {
            CancelSelectObject();
        }
    }
    /// <summary>
    /// Clears the target, its selection effect and the head bar together.
    /// </summary>
    public void CancelSelectObject()
    {
        SelectObject = null;
        UnitySingleton<EffectManager>.Instance.DestroyEffectInIndex(selectEffectIndex);
        HideNPCHead();//关闭血条信息
    }
    /// <summary>
    /// With a target, the search excludes its ID so a different object is chosen. If no other
    /// candidate exists, AutoSelectObject returns null and the selection is cleared.
    /// </summary>
    public void SwichTarget()
    {
        if (SelectObject == null)
            OnSelectObj(AutoSelectObject());
        else
            OnSelectObj(AutoSelectObject(SelectObject.ID));
    }
    public void AutoSelect()
    {
        OnSelectObj(AutoSelectObject());
    }
    #region AutoSelect

    /// <summary>
    /// Finds the nearest valid target around the main player. It returns null when the main player
    /// is missing or nothing qualifies.
    /// </summary>
    private BaseObject AutoSelectObject(uint notThisID)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return null;
        }
        Vector3 pos = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetPosition();
        float dis = 7.0f;
        BaseObject obj;

        // In peace mode monsters are searched first. FindNearerPlayer and FindNearerBuilding
        // return false in peace mode, so only monsters can be picked. In other modes players come
        // first, then buildings, then monsters.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel == EPKState.PKSTATE_PEACE)
        {
            if (FindNearerMonster(notThisID, pos, dis, out obj))
            {
                return obj;
            }

            if (FindNearerPlayer(notThisID, pos, dis, out obj))
            {
                return obj;
            }
            if (FindNearerBuilding(notThisID, pos, dis, out obj))
            {
                return obj;
            }
        }
        else
        {
            if (FindNearerPlayer(notThisID, pos, dis, out obj))
            {
                return obj;
            }
            if (FindNearerBuilding(notThisID, pos, dis, out obj))
            {
                return obj;
            }
            if (FindNearerMonster(notThisID, pos, dis, out obj))
            {
                return obj;
            }
        }
        return null;
    }

    private BaseObject AutoSelectObject()
    {
        return AutoSelectObject(0);
    }

    private bool FindNearerMonster(uint notThisID, Vector3 pos, float dis, out BaseObject selectObj)
    {
        List<Monster> monsters = UnitySingleton<MonsterManager>.Instance.GetAllMonster();
        // Starting at 99 means only monsters closer than 99 units can be chosen.
        float d = 99;
        float dNear = 99;
        Monster selMonster = null;
        byte mainCamp = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_btCamp;
        for (int i = 0; i < monsters.Count; i++)
        {
            if (null == monsters[i])
                continue;

            //过滤贸易战物件
            if (SceneManager.IsKFTradeWarType)
            {
                // In trade-war scenes, monsters on the trade list are skipped when the player's
                // attack flag is 0 or the second list check fails.
                if (UnitySingleton<TradeManager>.Instance.FindMonstNameByName(monsters[i].OrgName))
                {
                    if (UnitySingleton<TradeManager>.Instance.MyKFZAttackFlag == 0)//不可以攻击
                        continue;

                    if ( UnitySingleton<TradeManager>.Instance.FindMonstNameByName(monsters[i].OrgName,1) == false)
                        continue;
                }
            }
            //过滤不可攻击对象
            MonsterBase mBase = UnitySingleton<DataManager>.Instance.GetMonster(monsters[i].OrgName);
            // Monsters without base data, or with CanBeAttacked equal to 1, are skipped.
            if (mBase == null) continue;
            if (mBase.baseProperty.CanBeAttacked == 1) continue;

            // && binds tighter than ||. A monster is skipped if it is neither a normal monster nor
            // a guard, if it is a guard that ComperCamp matches to the player's camp, or if it is
            // dead.
            if (monsters[i].m_MonsterType != (byte)Monster.ENMONSTERTYPE.EEMTYPE_MONSTER
                && monsters[i].m_MonsterType != (byte)Monster.ENMONSTERTYPE.EEMTYPE_GUARD
                || (monsters[i].m_MonsterType == (byte)Monster.ENMONSTERTYPE.EEMTYPE_GUARD && Helper.ComperCamp(mainCamp, monsters[i].m_btCamp))
                || !monsters[i].IsAlive)
                continue;

            if (notThisID > 0 && monsters[i].ID == notThisID)
                continue;

            d = Vector3.Distance(pos, monsters[i].transform.position);
            if (d < dNear)
            {
                dNear = d;
                selMonster = monsters[i];
            }
        }
        monsters = null;
        selectObj = selMonster;
        return selMonster != null;
    }
    private bool FindNearerMonster(Vector3 pos, float dis, out BaseObject selectObj)
    {
        return FindNearerMonster(0, pos, dis, out selectObj);
    }

    private bool FindNearerBuilding(uint notThisID, Vector3 pos, float dis, out BaseObject selectObj)
    {
        // Buildings are never chosen in peace mode.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel == EPKState.PKSTATE_PEACE)
        {
            selectObj = null;
            return false;
        }

        List<Building> selectBuilding = UnitySingleton<BuildingManager>.Instance.GetAllBuilding();
        float d = 99;
        float dNear = 99;
        // Same nearest-first scan as for monsters, with the 99-unit starting limit. Only buildings
        // that pass CanAttakBuildingByMain count.
        int selIndex = -1;
        Building selObj = null;
        EPKState mainps = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;

        uint myTradeID = UnitySingleton<TradeManager>.Instance.GetMainTradeID();
        for (int i = 0; i < selectBuilding.Count; i++)
        {
            if (!CanAttakBuildingByMain(selectBuilding[i], mainps, notThisID))
            {
                continue;
            }
            d = Vector3.Distance(pos, selectBuilding[i].transform.position);
            if (d < dNear)
            {
                dNear = d;
                selIndex = i;
                selObj = selectBuilding[i];
            }
        }
        selectBuilding = null;
        selectObj = selObj;
        return selObj != null;
    }
        /// <summary>
        /// 主角判断是否可以攻击目标
        /// </summary>
        /// <param name="p"></param>
        /// <returns></returns>
	    public bool CanAttakBuildingByMain(Building b,EPKState mainAttM,uint noSID)
        {
            // A building is a valid target only if it is alive, not the main player's mount, not
            // the excluded id, and has a player. That player must be attackable in trade war and
            // in the temporary PK list in peace mode. It must not be a teammate, a trade member in
            // family mode, below PKYellow in evil mode, or on the same battlefield team.
            if (b == null) return false;

            if (!b.IsAlive)
            {
                return false;
            }

            if (b.IsMainRider)
            {
                return false;
            }

            if (b.ID == noSID)
            {
                return false;
            }

            Player p = b.GetBuildingPlayer();
            if (p == null)
            {
                return false;
            }
            if (SceneManager.IsKFTradeWarType && !UnitySingleton<TradeManager>.Instance.KFPlayerCanAttack(p.ID))
            {
                return false;
            }
            if (mainAttM == EPKState.PKSTATE_PEACE)
            {
                if (MySingleton<ObjectManager>.Instance.ContainsTempPK(p.ID) == false)//不在临时列表里
                    return false;
            }

            if (UnitySingleton<TeamManager>.Instance.TeamHaveMember(p.ID))
            {
                return false;
            }

            if (mainAttM == EPKState.PKSTATE_FAMILY)
            {
                if (UnitySingleton<TradeManager>.Instance.TradeHaveThisMember(p.ID))
                {
                    return false;
                }
            }

            if (mainAttM == EPKState.PKSTATE_EVIL)
            {
                if (p.nPKValue < OtherSetting.PKYellow)
                {
                    return false;
                }
            }
            if (SceneManager.NowInCrossBattlefield && p.CrystalTeam == UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam)
            {
                return false;
            }
            return true;
        }

    private bool FindNearerBuilding(Vector3 pos, float dis, out BaseObject selectObj)
    {
        return FindNearerBuilding(0, pos, dis, out selectObj);
    }

    private bool FindNearerPlayer(uint notThisID, Vector3 pos, float dis, out BaseObject selectObj)
    {
        // Players are never chosen in peace mode.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel == EPKState.PKSTATE_PEACE)
        {
            selectObj = null;
            return false;
        }

        List<Player> selectPlayers = UnitySingleton<PlayerManager>.Instance.GetAllPlayer();
        float d = 99;
        float dNear = 99;
        int selIndex = -1;
        Player selPlayer = null;
        EPKState mainps = UnitySingleton<PlayerManager>.Instance.MainPlayer.eAttackModel;
        // In evil mode players with nPKValue at or above PKRed win over all others, whatever the
        // distance.
        bool jugePriority = mainps == EPKState.PKSTATE_EVIL;
        bool havedRed = false;
        for (int i = 0; i < selectPlayers.Count; i++)
        {
            if (!PlayerCanAttactByMain(selectPlayers[i], mainps, notThisID))
            {
                continue;
            }
            if (jugePriority)
            {
                //已找到了普通玩家 and 当前目标是恶名
                if (havedRed && selectPlayers[i].nPKValue < OtherSetting.PKRed)
                {
                    continue;
                }

                //没找到过普通，并且当前是 恶名
                if (!havedRed && selectPlayers[i].nPKValue >= OtherSetting.PKRed)
                {
                    // Finding the first red player after a closer non-red one resets dNear to 99
                    // so the red one replaces it. Example: non-red A at 3 is taken, then red B at
                    // 10 resets the limit and is taken. Non-red players after that are skipped.
                    havedRed = true;
                    //当前目标是 lan色 可选中
                    if (null != selPlayer && selPlayer.nPKValue < OtherSetting.PKRed)
                    {
                        dNear = 99;
                    }
                }
            }
            d = Vector3.Distance(pos, selectPlayers[i].transform.position);
            if (d < dNear)
            {
                dNear = d;
                selIndex = i;
                selPlayer = selectPlayers[i];
            }
        }
        selectPlayers = null;
        selectObj = selPlayer;
        return selPlayer != null;
    }

    /// <summary>
    /// 主角判断是否可以攻击目标
    /// </summary>
    /// <param name="p"></param>
    /// <returns></returns>
    public bool PlayerCanAttactByMain(Player p, EPKState mainAttackModel, uint notSelect = 0)
    {
        // Checks run in order, and the first failing rule returns false. Dead, main, excluded,
        // non-attackable in trade war, or same battlefield team all fail. So does a teammate
        // outside arenas and the battlefield, or a player below PKLevel outside arenas.
        if (p == null) return false;

        if (!p.IsAlive)
        {
            return false;
        }

        if (p.IsMain)
        {
            return false;
        }

        if (p.ID == notSelect)
        {
            return false;
        }

        if (SceneManager.IsKFTradeWarType && !UnitySingleton<TradeManager>.Instance.KFPlayerCanAttack(p.ID))
        {
            return false;
        }

        if (SceneManager.NowInCrossBattlefield && p.CrystalTeam == UnitySingleton<PlayerManager>.Instance.MainPlayer.CrystalTeam)
        {
            return false;
        }

        if (SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA
            && !SceneManager.NowInCrossBattlefield
            && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA
            && UnitySingleton<TeamManager>.Instance.TeamHaveMember(p.ID))
        {
            return false;
        }
        if (p.byLevel < OtherSetting.PKLevel
            && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_NEWARENA
            && SceneManager.CurServerSceneType != ServerSceneType.REGIONAI_TYPE_MSERVERARENA)//不是 竞技场，服务器战场 才判定等级限制
        {
            return false;
        }

        // When the map has an occupying trade with a non-zero state, players inside the occupied
        // area ignore the no-war buff below. Elsewhere the buff always protects.
        bool IsInOccupan = true;
        if (UnitySingleton<TradeManager>.Instance.CurMapHaveTradeOccupied((int)SceneManager.CurMapID)
            && UnitySingleton<TradeManager>.Instance.GetMapOccTradeState((int)SceneManager.CurMapID) != 0)
        {
            IsInOccupan = !UnitySingleton<DataManager>.Instance.isInOccupiedArea(p.transform.position.x, p.transform.position.z, (int)SceneManager.CurMapID);
        }

        if (IsInOccupan && p.HaveNoWarBuff())
        {
            return false;
        }

        // In peace mode only players in the temporary PK list can be attacked. Players riding a
        // building can never be attacked.
        if (mainAttackModel == EPKState.PKSTATE_PEACE)
        {
            if (MySingleton<ObjectManager>.Instance.ContainsTempPK(p.ID) == false)//不在临时列表里
                return false;
        }

        if (p.RState == RoleState.STATE_RIDEBUILDING)
        {
            return false;
        }

        // In family mode, trade members and allied trades are protected. The crystal-mark check
        // catches the trade-member case first in that scene.
        if (mainAttackModel == EPKState.PKSTATE_FAMILY)
        {
            //国主战特殊代码 [ 国家的人忽视 封印行为 ]，与当前无关
            if (SceneManager.CurServerSceneType == ServerSceneType.REGIONAI_TYPE_CRYSTALMARK
                &&  UnitySingleton<TradeManager>.Instance.TradeHaveThisMember(p.ID))
            {
                return false;
            }
            //积分战场  国家就可以PK
            if (((UnitySingleton<TradeManager>.Instance.TradeHaveThisMember(p.ID))
                 || UnitySingleton<TradeManager>.Instance.GetTradeSocialByPlayer(p.ID) == TradeSocialType.ALLIANCE_TRADE))
            {
                return false;
            }
        }

        // In evil mode players below PKYellow are protected.
        if (mainAttackModel == EPKState.PKSTATE_EVIL)
        {
            if (p.nPKValue < OtherSetting.PKYellow)
            {
                return false;
            }
        }

        return true;
    }

    private bool FindNearerPlayer(Vector3 pos, float dis, out BaseObject selectObj)
    {
        return FindNearerPlayer(0, pos, dis, out selectObj);
    }
    #endregion
    //--------------------------------------
    public void SeverOpenUI(UI_ID_NAME UI_ID)
    {
        // Server-triggered open, routed through Open with its request and veto rules.
        Open(UI_ID);
    }
    #region 语音

    #region 设置语音状态
    /// <summary>
    /// Both voice calls do nothing until LoadVoiceObj has created vState.
    /// </summary>
    public void SetVoiceState(EVoiceState state)
    {
        if (vState != null)
        {
            vState.iVoiceState = state;
        }
    }
    #endregion
    #region 外部调用
    public void SetTime(int time)
    {
        if (vState != null)
        {
            vState.SetTime(time);
        }
    }
    #endregion
    #endregion

    public void ShowQAState()
    {
        if(null != uiTopRight)
        {
            uiTopRight.ShowQAState();
        }
    }

    /// <summary>
    /// DateTime ticks recorded when the app goes to the background. 0 means no background time has
    /// been recorded yet.
    /// </summary>
    private long runInBackgroundTime=0;
    void OnApplicationPause(bool isPause)
    {
        // Going to the background schedules local notifications and records the time. Returning
        // clears the notifications and checks how long the app was away.
        if (isPause)
        {
            //进入后台的时候设置离线本地推送
            UnitySingleton<NotificationManager>.Instance.SetLocalNotificationByConfig();
            runInBackgroundTime = System.DateTime.Now.Ticks;
        }
        else
        {
            //回到游戏的时候销毁离线推送
            UnitySingleton<NotificationManager>.Instance.ClearAll();
            if (runInBackgroundTime == 0)
            {
                return;
            }
            else
            {
                // Ticks are 100-nanosecond units, so dividing by 10,000,000 gives seconds. Six
                // minutes away gives 360, at least 300, so a player in the map scene returns to
                // login.
                float delayTime = (System.DateTime.Now.Ticks - runInBackgroundTime) / 10000000.0f;
                if (((int)delayTime)>=300 && SceneManager.CurClientSceneType== ClientSceneType.SCENE_MAP)
                {
                    ReturnLogin();
                    return;
                }
            }
        }
    }
}
