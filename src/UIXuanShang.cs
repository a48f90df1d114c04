/*
 * Shows the current daily quest from the main flow. Open and SetData copy server replies into
 * static fields, and static entry points raise static flags that this window's FixedUpdate turns
 * into UpdateData, UpdateStar, currency or quest-request work on the next physics step. Players
 * can refresh or fill stars, finish at once, path-find or transfer to the quest, and collect the
 * reward. Paid steps check currency first and can ask for confirmation, with a local setting to
 * skip the prompt. Three one-second countdowns in FixedUpdate fire the find-way, collect and
 * GoodsHide handlers automatically. The day's finished count caps progress at MaxXuShangNum.
 */
using System.Collections;
using UnityEngine;
using System;

public class UIXuanShang : UIWindow
{
    /// <summary>
    /// Local setting keys for skipping the confirmation prompt. A value below 0 means the prompt is
    /// shown. OnMessageTip stores 1 when the player ticks the box.
    /// </summary>
    const string       Key_R        = "xs_r";
    const string       Key_Fu        = "xs_fU";
    const string       Key_Fi        = "xs_fi";
    /// <summary>
    /// Read through MainPlayer.GetIntData as the number of quests finished today. It is compared
    /// against MaxXuShangNum.
    /// </summary>
    public const string DAY_Key_Finish  = "RewardQ_Day";
    public const string DAY_Key_FinishRandom = "RewardT_Day";   

    /// <summary>
    /// Refresh and full-star both refuse once nStarLv reaches this value. UpdateStar draws stars 35
    /// pixels each, so 5 stars gives a width of 175.
    /// </summary>
    const int   MAX_STAR      = 5;

    /// <summary>
    /// Static quest data outlives any window instance. Open fills all of it, SetData updates only
    /// the star-related subset, and Hide clears nGroupID, nQuestID and isFinished.
    /// </summary>
    private static int      nGroupID        = 0;
    private static int      nQuestID        = 0;
    private static bool     isFinished      = false;
    private static int      nNameID         = 0;
    private static int      nDistID         = 0;
    private static int      nIconID         = 0;
    private static int      nDescID         = 0;
    private static int      nStarLv         = 0;
    private static ulong    curExp          = 0;
    private static ulong    maxExp          = 0;
    private static ulong    curGold         = 0;
    private static int      nFreeFresh      = 0;
    private static int      nPayFreshType   = 0;
    private static int      nPayFreshCost   = 0;
    private static int      nQfinshType     = 0;
    private static int      nQfinshCost     = 0;
    private static int      nQFullStarType  = 0;
    private static int      nQFullStarCost  = 0;

    private static bool     bUpdateStar     = false;
    /// <summary>
    /// Per instance, unlike the static data, so each new window instance looks up its children
    /// once.
    /// </summary>
    private        bool     bInit           = false;
    
    //组件
    private         UILabel         lab1;
    private         UILabel         lab2;
    private         UILabel         lab3;
    private         UILabel         lab4;
    private         UILabel         lab5;
    private         UILabel         labDesc;
    private         UILabel         labRefresh;
    private         UILabel         labFull;
    private         UILabel         labFinish;
    private         UILabel         labFeixie;
    private         UISprite        sp_refresh;
    private         UISprite        sp_full;
    private         UISprite        sp_finish;
    private         GameObject      vipIcon;
    private         GameObject      UIBox;
    private         GameObject      UIGoods;
    private         GameObject      chest_epic;
    private         UISprite        spStar;
    private         UISprite        spLevel;
    private         GameObject      btnFinished;
    private         GameObject      btnGet;
    private         GameObject      btnClose;
    private         GameObject      g0;
    private         GameObject      g1;

    private         UILabel         lab_coupon;
    // 自动处理
    private         UILabel         labFindWay;
    private         GameObject      objFindTip;
    private         UILabel         labGetBtn;
    private         GameObject      objAutoGou;
    private         UISprite        sp_Auto;
    private         UILabel         lab_Auto;
    private         UILabel         labGoodsHide;

    /// <summary>
    /// Set by TryOpen when the daily cap is reached but the FinishRandom key is still 0.
    /// FixedUpdate then switches to the g1 panel.
    /// </summary>
    private static  bool     bRandomData = false;
    public  static  bool     bePlayEffect = false;

	/// <summary>
	/// Passed to Item_Good.SetData when the reward item is shown. Hide resets it to 0.
	/// </summary>
	public static int		GoldNum = 0;

    /// <summary>
    /// Daily cap. GetCount displays as "n of 20", and both UpdateData and TryOpen switch to g1 at
    /// or above it.
    /// </summary>
    static int MaxXuShangNum = 20;               

    /// <summary>
    /// Requests a refresh only when the finished count equals the cap exactly. For example, 19 does
    /// nothing; 20 sets bUpdateData, so UpdateData shows g1.
    /// </summary>
    public static void SetDataUpdate()
    {
        if (GetFinishCount() == MaxXuShangNum)
        {
            bUpdateData = true;
        }
    }

    /// <summary>
    /// A null message is ignored. isFinished comes from the local QuestManager state rather than
    /// the message: it is true only when the quest is in QUEST_STATE_CANDILIVER. nDistID is always
    /// reset to 0.
    /// </summary>
    public static void Open(MSGS2C_QUERYREWARDQUESTDETAIL msg)
    {
        if (msg != null)
        {
            nGroupID            = msg.nGroupID;
            nQuestID            = msg.nQuestID;
            nNameID             = msg.nMonsterID;
            nDistID             = 0;
            nIconID             = msg.nIconID;
            nDescID             = msg.nDescID;
            nStarLv             = msg.nStarLv;
            curExp              = msg.nRewardExp;
            maxExp              = msg.nFullRewardExp;
            curGold             = msg.nRewardGold;
            nFreeFresh          = msg.nFreeFresh;
            nPayFreshType       = msg.nPayFreshType;
            nPayFreshCost       = msg.nPayFreshCost;
            nQfinshType         = msg.nQfinshType;
            nQfinshCost         = msg.nQfinshCost;
            nQFullStarType      = msg.nQFullStarType;
            nQFullStarCost      = msg.nQFullStarCost;
            isFinished          = UnitySingleton<QuestManager>.Instance.GetQuestState(nQuestID, nGroupID) == EQuestState.QUEST_STATE_CANDILIVER;

            bUpdateData = true;
            UnitySingleton<UIManager>.Instance.RealOpen(UI_ID_NAME.UIXuanShang);
        }
    }

    /// <summary>
    /// Leaves quest identity, gold and costs untouched. It only raises bUpdateStar, so UI changes
    /// wait for the next FixedUpdate.
    /// </summary>
    public static void SetData(MSGS2C_REFRESHSTARREWARDQUEST msg)
    {
        if (msg != null)
        {
            nStarLv             = msg.nStarLv;
            curExp              = msg.nRewardExp;
            nFreeFresh          = msg.nFreeFresh;
            nPayFreshType       = msg.nPayFreshType;
            nPayFreshCost       = msg.nPayFreshCost;
            bUpdateStar         = true;
        }
    }

    /// <summary>
    /// When free refreshes remain, the label shows the free count and sp_refresh keeps its previous
    /// sprite. Otherwise it shows the paid cost with that currency's icon.
    /// </summary>
    void UpdateStar()
    {
        spStar.SetDimensions(nStarLv * 35, 33);
        lab3.text = Helper.GetNumShowString(curExp, 1);

        if (nFreeFresh > 0)
        {
            labRefresh.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(160063), nFreeFresh);
        }
        else
        {
            labRefresh.text = nPayFreshCost.ToString();
            sp_refresh.spriteName = GameCurrency.GetCurrencyIcon(nPayFreshType);
        }

    }

    /// <summary>
    /// Defers the detail request to SendQuest on the next FixedUpdate, which only runs while a
    /// window instance is active.
    /// </summary>
    public static void NewData() 
    {
        bSendQuest = true;
    }

    /// <summary>
    /// Copies bAutoLJState into AutoLJState, so the UpdateData run triggered here starts the
    /// collect countdown when auto collection was armed earlier.
    /// </summary>
    public static void Finished()
    {
        isFinished      = true;
        bUpdateData     = true;
        AutoLJState     = bAutoLJState;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIXuanShang);
    } 

    /// <summary>
    /// Each path must exist under this window, or GetComponent or gameObject on a missing child
    /// throws.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }        
        bInit = true;

        lab1            = transform.FindChild("g0/lab1").GetComponent<UILabel>();
        lab2            = transform.FindChild("g0/lab2").GetComponent<UILabel>();
        lab3            = transform.FindChild("g0/lab3").GetComponent<UILabel>();
        lab4            = transform.FindChild("g0/lab4").GetComponent<UILabel>();
        lab5            = transform.FindChild("g0/lab5").GetComponent<UILabel>();
        labDesc         = transform.FindChild("g0/labDesc").GetComponent<UILabel>();
        labRefresh      = transform.FindChild("g0/labRefresh").GetComponent<UILabel>();
        labFull         = transform.FindChild("g0/labFull").GetComponent<UILabel>();
        labFeixie       = transform.FindChild("g0/btnTransfer/Label_feixie").GetComponent<UILabel>();
        vipIcon         = transform.FindChild("g0/btnTransfer/VipIcon").gameObject;
        labFinish       = transform.FindChild("g0/btnFinish/labFinish").GetComponent<UILabel>();
        btnFinished     = transform.FindChild("g0/btnFinish").gameObject;
        btnGet          = transform.FindChild("g0/btnGet").gameObject;
        labGetBtn       = transform.FindChild("g0/btnGet/lab").GetComponent<UILabel>();
        spStar          = transform.FindChild("g0/spStar").GetComponent<UISprite>();
        spLevel         = transform.FindChild("g0/spLevel").GetComponent<UISprite>();
        sp_refresh      = transform.FindChild("g0/sp_refresh").GetComponent<UISprite>();
        sp_full         = transform.FindChild("g0/sp_full").GetComponent<UISprite>();
        sp_finish       = transform.FindChild("g0/btnFinish/sp_finish").GetComponent<UISprite>();
        g0              = transform.FindChild("g0").gameObject;
        g1              = transform.FindChild("g1").gameObject;
        btnClose        = transform.FindChild("Btn_Close").gameObject;
        UIBox           = transform.FindChild("UIBox").gameObject;
        UIGoods         = transform.FindChild("UIGoods").gameObject;
        chest_epic      = transform.FindChild("chest_epic").gameObject;
        lab_coupon      = transform.FindChild("g0/_bg_coupon/lab_coupon").GetComponent<UILabel>();
        labFindWay      = transform.FindChild("g0/btnMove/lab").GetComponent<UILabel>();
        objFindTip      = transform.FindChild("g0/btnMove/lab1").gameObject;
        objAutoGou      = transform.FindChild("g0/btnAutoStart/Gou").gameObject;
        lab_Auto        = transform.FindChild("g0/btnAutoStart/labFull").GetComponent<UILabel>();
        
        // Searched under UIGoods, so UIGoods must be assigned first.
        labGoodsHide    = UIGoods.transform.FindChild("Btn_CloseUI/Lab").GetComponent<UILabel>();
    }

    /// <summary>
    /// Run from InitUI, UpdateData and the bRandomData branch. Each run waits 0.1 s, hides UIBox
    /// and re-parents chest_epic under it at a fixed local offset, so repeated runs end in the same
    /// layout.
    /// </summary>
    IEnumerator InitEffect()
    {
        yield return new WaitForSeconds(0.1f);
        UIBox.SetActive(false);
        chest_epic.transform.parent = UIBox.transform;
        chest_epic.transform.localPosition = new Vector3(0, -120, -502);
    }

    /// <summary>
    /// One-based index of the current quest. With 3 finished today it returns 4.
    /// </summary>
    public static int GetCount()
    {
        return GetFinishCount() + 1;
    }

    /// <summary>
    /// Without a main player the count is 0, which keeps the g0 panel reachable.
    /// </summary>
    public static int GetFinishCount()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
        {
            return 0;
        }

        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(DAY_Key_Finish);
    }

    public static bool GetFinishRandom()
    {
        return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(DAY_Key_FinishRandom) > 0;
    }

    /// <summary>
    /// Three cases. Cap reached with FinishRandom set: show tip 160068 and refuse. Cap reached
    /// without it: flag the g1 panel. Below the cap: only refresh. Both accepted cases set
    /// bUpdateData.
    /// </summary>
    public static bool TryOpen()
    {
        if (GetFinishCount() >= MaxXuShangNum && GetFinishRandom())
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160068));
            return false;
        }
        
        if (GetFinishCount() >= MaxXuShangNum && !GetFinishRandom())
        {
            bRandomData = true;
        }

        bUpdateData = true;

        return true;
    }

    public override void InitUI()
    {
        InitComponent();
        StartCoroutine(InitEffect());
        ShowMyCurrency();
    }


    //数据更新
    void UpdateData()
    {
        // Components and layout are prepared before the early return, so the g1 branch still has
        // valid references.
        InitComponent();
        StartCoroutine(InitEffect());
        // At or above the cap, or with no quest loaded (nQuestID is 0 after Hide), only g1 is
        // shown and the close button is hidden; labels are not refreshed.
        if (GetFinishCount() >= MaxXuShangNum || nQuestID == 0)
        {
            g0.SetActive(false);
            g1.SetActive(true);
            btnClose.SetActive(false);
            return;
        }

        g0.SetActive(true);
        g1.SetActive(false);
        btnClose.SetActive(true);
        lab1.text       = UnitySingleton<DataManager>.Instance.GetString(nNameID);
        lab2.text       = string.Format(UnitySingleton<DataManager>.Instance.GetString(160064), GetCount(), MaxXuShangNum);
        lab4.text       = Helper.GetNumShowString(maxExp, 1);
        lab5.text       = Helper.GetNumShowString(curGold, 1);
        labDesc.text    = UnitySingleton<DataManager>.Instance.GetString(nDescID);

        //自动
        labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);
        labGetBtn.text  = UnitySingleton<DataManager>.Instance.GetString(150228);
        objFindTip.SetActive(false);

        // Grade from the one-based index. Index 20 gives S, 8 to 19 gives A, and 1 to 7 gives B;
        // for example, 7 finished gives index 8, so A.
        EScore addLv = EScore.B;
        if (GetCount() == MaxXuShangNum)
        {
            addLv = EScore.S;
        }
        else if (GetCount() > 7)
        {
            addLv = EScore.A;
        }

        spLevel.spriteName = Helper.GetScoreIcon(addLv);
        
        // isFinished swaps the finish button for the collect button and hides the coupon
        // background.
        btnFinished.SetActive(!isFinished);
        btnGet.SetActive(isFinished);
        transform.FindChild("g0/_bg_coupon").gameObject.SetActive(!isFinished);
        labFinish.text = nQfinshCost.ToString();
        labFull.text = nQFullStarCost.ToString();
        lab_Auto.text = nQFullStarCost.ToString();

        // With a count above 0 for VIP index 101, the label is blank and vipIcon is shown.
        // Otherwise the label shows how many transfer goods the player holds.
        labFeixie.text = MyVip.GetVipCountByIndex(101)>0?string.Empty: UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(UnitySingleton<DataManager>.Instance.transferInfo.goodsName).ToString();

        vipIcon.SetActive(MyVip.GetVipCountByIndex(101) > 0);
        UpdateStar();
        // Auto flow. A finished quest starts the 5-second collect countdown if AutoLJState is set;
        // an unfinished one starts the find-way countdown if AutoState is set.
        if (isFinished && AutoLJState) StartLJAuto();
        if (!isFinished && GetFinishCount() >= 0 && AutoState) StartXLAuto();
    }

    static bool     updateCurrency = false;

    public static void SetUpdateCurrency()
    {
        updateCurrency = true;
    }

    void ShowMyCurrency()
    {
        if (lab_coupon != null)
        {
            lab_coupon.text = Helper.GetNumShowString(GameCurrency.Gem, 0);
        }
    }

    /// <summary>
    /// Static flags let static entry points, which have no instance, schedule instance work.
    /// FixedUpdate clears each flag before doing the work.
    /// </summary>
    static bool bUpdateData     = false;
    static bool bSendQuest      = false;

    public static void SendQuest()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QUERYREWARDQUESTDETAIL>();
    }

    // 关闭界面
    public override void Hide()
    {
        // Clearing nQuestID makes a later UpdateData without Open show g1. The auto countdowns and
        // both static auto flags are also cleared.
        nGroupID = 0;
        nQuestID = 0;
        GoldNum = 0;
        isFinished = false;
        _CancelAllAuto();
        InitAutoState();
        
        base.Hide();
    }

    // 关闭界面 -- 自动
    public void MyAutoHide()
    {
        nGroupID    = 0;
        nQuestID    = 0;
        isFinished  = false;
        ClearReOpenInfo();

        // The same resets then happen again inside Hide; ClearReOpenInfo is the only extra step.
        Hide();
    }
    
    public void _OnClose() 
    {
        Hide();
    }
    
    //传送回城
    public void GoodsHide() 
    {
        // Sends the main player toward DataManager's current recommended position, then closes the
        // window.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.FindRole(UnitySingleton<DataManager>.Instance.GetPlayerCurrRecommendPos(), true);
        Hide();
    }

    /// <summary>
    /// State of the GoodsHide countdown: whether it runs, the whole seconds left, and the fraction
    /// of the current second left.
    /// </summary>
    bool        bTimeGoGH       = false;
    int         ClickTimeGH     = 0;
    float       useTimeGH       = 1;

    /// <summary>
    /// At zero it restores the label, stops the countdown and calls GoodsHide. Otherwise it shows
    /// the seconds left through format 531276.
    /// </summary>
    private void _ShowGHAutoTime()
    {
        if (ClickTimeGH <= 0)
        {
            labGoodsHide.text = UnitySingleton<DataManager>.Instance.GetString(100057);
            bTimeGoGH = false;
            GoodsHide();
        }
        else
        {
            labGoodsHide.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531276), ClickTimeGH);
        }
    }

    /// <summary>
    /// Waits one second, then raises bePlayEffect through _GetRandom.
    /// </summary>
    IEnumerator SendLJGoods()
    {
        yield return new WaitForSeconds(1);
        _GetRandom();
    }

    //刷新
    public void _RefreshFree() 
    {
        // Any running countdown is cancelled first, so a manual press is not followed by an
        // automatic one.
        _CancelAllAuto();

        if (nStarLv >= MAX_STAR)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160066));
            return;
        }

        // Checked in order: a free refresh is sent directly. Paid coupons, when the balance is
        // short, go through the coupon tip. Gold always goes through the gold tip. Any other case
        // asks for confirmation unless Key_R was remembered.
        if (nFreeFresh > 0)
        {
            SendRefresh(0);
        }
        else if (nPayFreshType == (int)EMoneyList.EML_COUPONS && Int64.Parse(nPayFreshCost.ToString()) > GameCurrency.Coupons)
        {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(nPayFreshCost, 160104, KeyType.Xuanshang_Refresh, TrySendRefresh0);
        }
        else if (nPayFreshType == (int)EMoneyList.EML_GOLD)
        {
            UnitySingleton<UIManager>.Instance.TryGoodsTip_Gold(nPayFreshCost, 160104, KeyType.Xuanshang_Refresh, TrySendRefresh0);
        }
        else if (LocalSetting.GetOnlineSetting(Key_R) < 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
                MessageTipType.TipCanel, 
                string.Format(UnitySingleton<DataManager>.Instance.GetString(160065), GameCurrency.GetCurrencyName(nPayFreshType), nPayFreshCost), 
                MessageDisposType.Xuanshang_Refresh, OnMessageTip);                            
        }
        else
        {
            SendRefresh(0);
        }
    }

    /// <summary>
    /// Parameterless wrappers for callbacks. nType 0 is sent by _RefreshFree and nType 1 by
    /// _FullStar.
    /// </summary>
    void TrySendRefresh1()
    {
        SendRefresh(1);
    }
    void TrySendRefresh0()
    {
        SendRefresh(0);
    }

    /// <summary>
    /// Only sends the request. The star UI changes when the reply reaches SetData.
    /// </summary>
    void SendRefresh(int type)
    {
        MSGC2S_REFRESHSTARREWARDQUEST msg = new MSGC2S_REFRESHSTARREWARDQUEST();
        msg.nType = type;        
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_REFRESHSTARREWARDQUEST>(msg);
    }

    /// <summary>
    /// Only OK acts; cancelling does nothing. A ticked box stores 1, so the matching
    /// GetOnlineSetting check skips the prompt next time.
    /// </summary>
    void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {
            case MessageDisposType.Xuanshang_Refresh:
                {
                    if (Event == EBtnType.OK)
                    {
                        if (bCheck) LocalSetting.SetOnlineSetting(Key_R, 1);
                        SendRefresh(0);
                    }            
                }
                break;
            case MessageDisposType.Xuanshang_Full:
                {
                    if (Event == EBtnType.OK)
                    {
                        if (bCheck) LocalSetting.SetOnlineSetting(Key_Fu, 1);
                        SendRefresh(1);
                    }            
                }
                break;   
            case MessageDisposType.Xuanshang_Finish:
                {
                    if (Event == EBtnType.OK)
                    {
                        if (bCheck) LocalSetting.SetOnlineSetting(Key_Fi, 1);
                        SendFinishNow();
                    }            
                }
                break;                              
        }        
    }

    //满星
    public void _FullStar()
    {
        // Unlike refresh, it also goes ahead when only coupons cover the cost. With neither enough
        // gems nor enough coupons it shows the gem shortage tip.
        _CancelAllAuto();
        if (nStarLv >= MAX_STAR)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160066));
            return;
        }

        if (GameCurrency.Gem >= nQFullStarCost || GameCurrency.Coupons >= nQFullStarCost)
        {
            if (LocalSetting.GetOnlineSetting(Key_Fu) < 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
                    MessageTipType.TipCanel,
                    string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), nQFullStarCost),
                    MessageDisposType.Xuanshang_Full, OnMessageTip);
            }
            else
            {
                SendRefresh(1);
            }
        }
        else
        {            
           UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    //立即完成
    public void _FinishNow() 
    {
        _CancelAllAuto();
        // Same currency and prompt rules as _FullStar, but with no star-level limit.
        if (GameCurrency.Gem >= nQfinshCost || GameCurrency.Coupons >= nQfinshCost)
        {
            if (LocalSetting.GetOnlineSetting(Key_Fi) < 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(
                    MessageTipType.TipCanel,
                    string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), nQfinshCost),
                    MessageDisposType.Xuanshang_Finish, OnMessageTip);
            }
            else
            {
                SendFinishNow();
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    /// <summary>
    /// Arms both auto flags, so the next UpdateData starts the find-way countdown and a later
    /// Finished re-arms collection.
    /// </summary>
    public void _Get()
    {
        _CancelAllAuto();
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_ACHIEVEREWARDQUEST>();
        AutoState = true;
        bAutoLJState = true;
    }
    
    public void _GetRandom()
    {
        bePlayEffect = true;
    }

    /// <summary>
    /// Arms only AutoState. Collection waits for the player unless bAutoLJState was already set.
    /// </summary>
    public void SendFinishNow()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_QSHELLOUTREWARDQUEST>();
        AutoState = true;
    }

    /// <summary>
    /// Refused once the quest is finished. After starting path-finding it sets bAutoLJState, so
    /// Finished can auto-collect, and closes through MyAutoHide.
    /// </summary>
    public void _FindWay() 
    {
        _CancelAllAuto();
        if (isFinished)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(801324));
            return;
        }

        int proc = 0;
        QuestManager.QuestFindWay(nGroupID, nQuestID, ref proc, EQuestState.NULL, null);
        bAutoLJState = true;
        MyAutoHide();
    }
    
    /// <summary>
    /// Mirrors _FindWay but hands the quest to TransferManager instead of path-finding.
    /// </summary>
    public void _TransferTo()
    {
        _CancelAllAuto();
        if (isFinished)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(801324));
            return;
        }

        TransferManager.Transfer_Quest(nGroupID, nQuestID, 1);

        bAutoLJState = true;
        MyAutoHide();
    }

    /// <summary>
    /// Turning chest_epic off and on restarts its effects. ShowGoods runs on the App instance, so
    /// it does not depend on this object's coroutines. Then a 33-second GoodsHide countdown begins.
    /// </summary>
    void OpenChuanSongMen()
    {
        UnitySingleton<SoundManager>.Instance.PlaySound(2031);
        UIBox.SetActive(true);
        chest_epic.SetActive(false);
        chest_epic.SetActive(true);
        UnitySingleton<App>.Instance.StartCoroutine(ShowGoods());
        ClickTimeGH = 33;
        _ShowGHAutoTime();
        useTimeGH = 1;
        bTimeGoGH = true;
    }

    /// <summary>
    /// After 3 seconds the chest is hidden and the reward item is filled with reward index 2 and
    /// GoldNum.
    /// </summary>
    IEnumerator ShowGoods()
    {
        yield return new WaitForSeconds(3);
        UIBox.SetActive(false);
        UIGoods.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(QuestManager.GetRewardIndex(2)), GoldNum);
        UIGoods.SetActive(true);
    }
    public static void InitAutoState()
    {
        AutoState       = false;
        AutoLJState     = false;
    }

    void _CancelAllAuto()
    {
        CancelXLAuto();
        CancelLJAuto();
    }
    
    //autoInfo Button
    public void _SendAutoStateValue()
    {
        MSGC2S_AUTO_UPDATE_STAR msg = new MSGC2S_AUTO_UPDATE_STAR();
        if (AutoStateValue == 0)
            msg.nState = 1;
        else
            msg.nState = 0;

        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_AUTO_UPDATE_STAR>(msg);
    }

    //悬赏寻路 
    bool        bTimeGoXL       = false;
    int         ClickTimeXL     = 0;
    float       useTimeXL       = 1;


    public static bool     bAutoLJState = false;
    static bool     AutoState   = false;
    static bool     AutoLJState = false;
    public static int      AutoStateValue = 0;
    public static bool     bAutoStateValue = false;

    /// <summary>
    /// Shows 5 at once, then counts down one step per second. About 5 seconds later _ShowXLAutoTime
    /// reaches 0 and calls _FindWay.
    /// </summary>
    void StartXLAuto()
    {
        ClickTimeXL     = 5;
        _ShowXLAutoTime();
        useTimeXL   = 1;
        bTimeGoXL   = true;
    }
    void CancelXLAuto()
    {
        bTimeGoXL = false;
        labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);
        objFindTip.SetActive(false);
    }

    void _ShowXLAutoTime()
    {
        if (ClickTimeXL <= 0)
        {
            labFindWay.text = UnitySingleton<DataManager>.Instance.GetString(100070);
            objFindTip.SetActive(false);
            bTimeGoXL = false;
            _FindWay();
        }
        else
        {
            labFindWay.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530534), ClickTimeXL);
            objFindTip.SetActive(true);
        }
    }

    //立即领取
    bool        bTimeGoLJ       = false;
    int         ClickTimeLJ     = 0;
    float       useTimeLJ       = 1;

    /// <summary>
    /// Same 5-step countdown, ending in _Get.
    /// </summary>
    void StartLJAuto()
    {
        ClickTimeLJ = 5;
        _ShowLJAutoTime();
        useTimeLJ       = 1;
        bTimeGoLJ       = true;        
    }

    void CancelLJAuto()
    {
        bTimeGoLJ = false;
        labGetBtn.text = UnitySingleton<DataManager>.Instance.GetString(150228);
    }

    void _ShowLJAutoTime()
    {
        if (ClickTimeLJ <= 0)
        {
            labGetBtn.text = UnitySingleton<DataManager>.Instance.GetString(150228);
            bTimeGoLJ = false;
            _Get();
        }
        else
        {
            labGetBtn.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(530535), ClickTimeLJ);
        }
    }

    /// <summary>
    /// Inside FixedUpdate, Time.deltaTime is the fixed step. Each countdown subtracts it from a
    /// one-second budget, and at or below 0.01 it decrements the count, resets to 1 and refreshes
    /// the label.
    /// </summary>
    void FixedUpdate()
    {        
        //AutoState按钮状态，与服务器联动
        if (bAutoStateValue)
        {
            objAutoGou.SetActive(AutoStateValue == 1);
            bAutoStateValue = false;
        }

        //悬赏寻路自动执行倒计时 5秒 -- 执行
        if (bTimeGoXL)
        {
            useTimeXL -= Time.deltaTime;
            if (useTimeXL <= 0.01f)
            {
                --ClickTimeXL;
                useTimeXL = 1;
                _ShowXLAutoTime();
            }
        }

        //立即领取自动执行倒计时 5秒 -- 执行
        if (bTimeGoLJ)
        {
            useTimeLJ -= Time.deltaTime;
            if (useTimeLJ <= 0.01f)
            {
                --ClickTimeLJ;
                useTimeLJ = 1;
                _ShowLJAutoTime();
            }
        }

        if (bTimeGoGH)
        {
            useTimeGH -= Time.deltaTime;
            if (useTimeGH <= 0.01f)
            {
                --ClickTimeGH;
                useTimeGH = 1;
                _ShowGHAutoTime();
            }
        }


        // Flags run after the countdowns, in this order. When bRandomData is also set, its g1
        // layout is applied after UpdateData.
        if (bUpdateData)
        {
            bUpdateData = false;
            UpdateData();
        }

        if (bSendQuest)
        {
            bSendQuest = false;
            SendQuest();
        }

        if (bUpdateStar)
        {
            bUpdateStar = false;
            UpdateStar();
        }

        if (updateCurrency)
        {
            updateCurrency = false;
            ShowMyCurrency();
        }

        // Repeats the g1 branch of UpdateData for the case TryOpen flags at the daily cap.
        if (bRandomData)
        {
            bRandomData = false;
            InitComponent();
            StartCoroutine(InitEffect());
            g0.SetActive(false);
            g1.SetActive(true);
            btnClose.SetActive(false);
        }
        // Consumes the request raised by _GetRandom, opening the chest and starting the reward
        // sequence.
        if (bePlayEffect)
        {
            bePlayEffect = false;
            OpenChuanSongMen();
        }

    }
}
