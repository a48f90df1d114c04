/*
 * Drives the ride illusion panel: a six-slot recycled scroll list of illusions, a model preview,
 * and either an unlock view or a level-up view for the selected entry. Show fetches the list and
 * displays its first entry. _ShowRideIllsuionData is the one path that picks the view, sets the
 * name and swaps the model. Button handlers send activate, level-up, gem level-up or model-change
 * messages for CurShowRID. Results come back through the statics refreshID, wantShowFID and
 * EffectType, set from outside this class, which FixedUpdate polls to redraw, continue auto
 * level-up and play the upgrade effect.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 坐骑-幻化
/// </summary>
public class UIRideIllusion : MonoBehaviour
{
    const int MaxItemNum = 6;
    const float AutoTime = 0.05f;
    /// <summary>
    /// Local setting key; a stored value of 1 skips the gem-cost confirmation dialog before a gem
    /// level-up.
    /// </summary>
    const string Key_NoTipRide = "KEY_NoTipUpRide2";

    /// <summary>
    /// Set from outside to an illusion ID after a change; FixedUpdate redraws only if it matches
    /// the shown entry, then clears it to 0.
    /// </summary>
    public static uint refreshID = 0;
    
    List<RideIllsionInfo> showList = new List<RideIllsionInfo>();
    Item_RideIllusion[] items = new Item_RideIllusion[MaxItemNum];

    UILabel labName;
    /// <summary>
    /// ID of the illusion whose details are shown; 0 means none, and resetting it to 0 forces the
    /// next _ShowRideIllsuionData call to redraw.
    /// </summary>
    uint CurShowRID = 0;

    Item_UIModelShow itemModel;
    /// <summary>
    /// Model ID currently in the preview, compared so the model is reloaded only when it changes.
    /// </summary>
    int curshowModelID = 0;
    /// <summary>
    /// Illusion ID the player currently rides with, read from the main player each time details are
    /// shown.
    /// </summary>
    int curPlayerUseRID = 0;
        
    #region 未解锁界面
    GameObject objUnLock;
    UILabel labGetTip;
    GameObject objChangeModel;
    #endregion

    #region 前置条件
    Item_Good itemUnLockGood;
    GameObject objActiveRed;
    int UnLockStuffGoodID = 0;
    int ActiveErrorType = 0; //0 正常(可以激活)， 1要求激活道具不够 2 前置条件
    #endregion

    #region 培养界面
    GameObject objLevelUp;
    UILabel labIllusionLv;
    UILabel labIllusionExp;
    UIProgressBar sliIllExp;
    Item_Good itemMyUpNeed;

    Item_RideProInfo[] itemPro = new Item_RideProInfo[4];
    GameObject objUpBtn;
    
    GameObject objUpRed;
    int UpStuffID = 0;
    int UpErrorType = 0; //0 正常(自己持有物品足够)， 1 满级 2 物品不足 3 没有这个坐骑数据
    #endregion

    #region 自动冲级配置
    
    bool bAutoUpRide = false; //自动升级
    /// <summary>
    /// The auto countdown runs only while this is true; TryToUp clears it and a handled refresh
    /// sets it, so each auto attempt waits for the server.
    /// </summary>
    bool TimeGo = false;
        
    GameObject btnAuto;
    GameObject btnStop;
    /// <summary>
    /// Seconds left before the next auto attempt, counted down in fixed steps and reset to
    /// AutoTime.
    /// </summary>
    float AutoUseTime = 0.2f;
    #endregion

    #region unity
    /// <summary>
    /// Request from outside to select an illusion; FixedUpdate consumes it and resets it to 0.
    /// </summary>
    public static uint wantShowFID = 0;
    #endregion

    #region 外部接口
    /// <summary>
    /// Resets the selection so the first entry is redrawn even if it was shown before, and ends any
    /// auto level-up. With an empty list nothing is drawn but the panel still opens.
    /// </summary>
    public void Show()
    {
        CurShowRID = 0;
        curshowModelID = 0;
        InitComponent();
        StopAuto();
        showList = UnitySingleton<DataManager>.Instance.GetRildeIllusionlist();
        int NetShowID = 0;
        if (showList.Count > 0)
        {
            _ShowRideIllsuionData(showList[0].FashionID);
            ShowUIListData(NetShowID);
        }
        this.gameObject.SetActive(true);
    }
    void _ShowRideIllsuionData(uint rideIllID)
    {
        // Selecting the same entry again is ignored; callers that need a redraw clear CurShowRID
        // first.
        if (CurShowRID == rideIllID) return;

        curPlayerUseRID = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
        // The change-model button only matters when the entry differs from the one ridden;
        // SetUnLockInfo hides it again for locked entries.
        objChangeModel.SetActive(curPlayerUseRID != rideIllID);

        CurShowRID = rideIllID;

        RideIllsionInfo rii = UnitySingleton<DataManager>.Instance.GetRideIllusionInfOnly(CurShowRID);
        bool bActiveIt = UnitySingleton<PlayerManager>.Instance.MainPlayer.RideIllusionIsActive(CurShowRID);
        // Owned entries get the level-up view, the rest get the unlock view.
        if (bActiveIt)
        {
            ShowMyUpInfo(rii);
        }
        else
        {
            SetUnLockInfo(rii);
        }

        if (rii == null) return;
        labName.text = UnitySingleton<DataManager>.Instance.GetString(rii.NameIndex);
        if (curshowModelID != rii.ModelID)
        {
            curshowModelID = rii.ModelID;
            itemModel.ShowModel(rii.ModelID, rii.ModelPosY, rii.ModelScale);
        }
        
    }

    public void ChangeModelMsg()
    {
       
        // Choosing the illusion already in use only shows a tip and sends nothing.
        if (CurShowRID == curPlayerUseRID)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501534));
            return;
        }

        MSGC2S_RIDES_CHANGE_MODEL msg = new MSGC2S_RIDES_CHANGE_MODEL();
        msg.nModelID = (int)CurShowRID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    public void Hide()
    {
        CurShowRID = 0;
        curPlayerUseRID = 0;
        StopAuto();
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the 1-based position of the first entry whose Rank equals iID, or -1 when none
    /// matches; a match at index 2 gives 3.
    /// </summary>
    int FindIllusionInListPos( uint iID)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            if (showList[i].Rank == iID)
            {
                return i + 1;
            }
        }
        return -1;
    }

    /// <summary>
    /// Each of the six slots updates its selected mark against CurShowRID.
    /// </summary>
    void CheckAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheckState(CurShowRID);
        }
    }
    /// <summary>
    /// Each slot redraws itself with the current ridden and shown IDs; FixedUpdate calls this after
    /// a server refresh.
    /// </summary>
    void ItemRefreshAll()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].refreshMe( curPlayerUseRID, (int)CurShowRID);
        }
    }
    #endregion
    #region private UI

    /// <summary>
    /// Lays out the six slots starting at list position showItemPos and sets the wrap range. With
    /// 10 entries and showItemPos 0, minIndex is -9 and maxIndex 0, so scrolling yields realIndex 0
    /// down to -9, one per entry.
    /// </summary>
    void ShowUIListData(int showItemPos)
    {
        curMoveNum = showItemPos;
        myWrap.minIndex = 1 - showList.Count + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;
        // With more entries than slots, every slot stays active and later rows are filled by
        // OnInitializeItem while scrolling; otherwise slots past the list end are hidden.
        if (showList.Count > MaxItemNum)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if ((i + showItemPos) < showList.Count)
                    items[i].SetData(showList[i + showItemPos], curPlayerUseRID, CurShowRID);
            }
            panelView.ResetPosition();
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], curPlayerUseRID, CurShowRID);
                }
            }
            panelView.ResetPosition();
        }

        // Puts the clipped panel back at its resting position with no clip offset and disables the
        // spring so no leftover scroll motion continues.
        uiPanel.transform.localPosition = new Vector3(-349, 170, 0);
        uiPanel.clipOffset = Vector2.zero;
        springP.enabled = false;
    }

    /// <summary>
    /// List offset that the wrap's realIndex is measured from.
    /// </summary>
    int curMoveNum = 0;
    /// <summary>
    /// Wrap callback that refills a recycled slot, active only with more than six entries and after
    /// InitComponent. The slot comes from the object name suffix, so Item_RIllusion_3 maps to
    /// items[2]. The list index is the negated difference realIndex minus curMoveNum: realIndex -4
    /// with curMoveNum 0 shows entry 4, while a positive difference hides the slot.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (showList.Count < 7 || !bInit)
            return;

        if (go.name.StartsWith("Item_RIllusion_"))
        {
            int ItemPos = 0;
            int.TryParse(go.name.Replace("Item_RIllusion_", string.Empty), out ItemPos);
            int MovePos = realIndex - curMoveNum;
            if (MovePos > 0)
            {
                items[ItemPos - 1].gameObject.SetActive(false);
                return;
            }
            int listIndex = Mathf.Abs(MovePos);
            // An index past the list end leaves the slot with its previous data.
            if (showList.Count > listIndex)
                items[ItemPos - 1].SetData(showList[listIndex], curPlayerUseRID, CurShowRID);
        }
    }
    #endregion
    bool bInit = false;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    /// <summary>
    /// Runs once; it looks up every widget by child path and wires the wrap callback, and all other
    /// methods rely on these fields. The list slots must be named Item_RIllusion_1 to 6 and the
    /// property rows Item_RideP_1 to 4.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        itemModel = transform.FindChild("ModelPos/MPos").GetComponent<Item_UIModelShow>();

        panelView = transform.FindChild("Panel_Illusion").GetComponent<UIScrollView>();
        uiPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = panelView.transform.FindChild("Item_RIllusion_" + (i + 1).ToString()).GetComponent<Item_RideIllusion>();
        }

        objUnLock = transform.FindChild("UnLockInfo").gameObject;
        labGetTip=objUnLock.transform.FindChild("Label_GetTip").GetComponent<UILabel>();
        itemUnLockGood = objUnLock.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objActiveRed = objUnLock.transform.FindChild("Btn_UnLockThis/sprRed").gameObject;

        objLevelUp = transform.FindChild("UpInfo").gameObject;
        for (int i=0;i<4;i++)
            itemPro[i] = objLevelUp.transform.FindChild("Pro/Item_RideP_" + (i + 1)).GetComponent<Item_RideProInfo>();


        labIllusionLv = objLevelUp.transform.FindChild("Label_LV").GetComponent<UILabel>();
        labIllusionExp = objLevelUp.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        sliIllExp = objLevelUp.transform.FindChild("sliExp").GetComponent<UIProgressBar>();
        itemMyUpNeed = objLevelUp.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        objUpBtn = objLevelUp.transform.FindChild("UpBtns").gameObject;
        btnAuto = objUpBtn.transform.FindChild("Btn_AutoUp").gameObject;
        btnStop = objUpBtn.transform.FindChild("Btn_stopAuto").gameObject;
        objChangeModel = objLevelUp.transform.FindChild("Btn_ChangeModel").gameObject;

        objUpRed = objUpBtn.transform.FindChild("Btn_PFUp/sprRed").gameObject;

        // The upgrade effect loads asynchronously on the App singleton's coroutine, and
        // LoadUIEffect receives the result.
        UnitySingleton<App>.Instance.StartCoroutine(AssetBundleManager.loader.LoadUIEffect(UnitySingleton<EffectManager>.Instance.GetEffectNameByID(100004), 1,LoadUIEffect));
    }
    ParticleSystem upEffect;
    private void LoadUIEffect(AssetBundleLoadAssetOperation request, int useType)
    {
        // The coroutine can finish after this panel is destroyed; a destroyed component compares
        // equal to null in Unity, so the result is dropped.
        if (this == null) return;

        if (request != null)
        {
            GameObject prefab = request.GetAsset<GameObject>();
            if (prefab != null)
            {
                // Any earlier effect instance is destroyed so only one exists.
                if (upEffect!=null)
                {
                    Destroy(upEffect.gameObject);
                    upEffect = null;
                }
                upEffect = GameObject.Instantiate(prefab).GetComponent<ParticleSystem>();
                if (upEffect!=null)
                {
                    upEffect.transform.parent = this.transform;
                    // The effect is parented to the panel at a fixed local offset; FixedUpdate
                    // plays it when EffectType is 1.
                    upEffect.transform.localPosition = new Vector3(36, -9, -700);
                    upEffect.transform.localScale = Vector3.one;
                    upEffect.gameObject.SetActive(true);
                }
            }
        }
    }
    ///////////////////////////////////////////////未解锁界面
    public void TryToUnLock()
    {
        // Sends the activate request only when SetUnLockInfo found the requirement met. A goods
        // shortage shows the no-goods tip for the unlock item, and an unmet prerequisite (2) does
        // nothing.
        if (ActiveErrorType == 0 )
        {
            MSGC2S_RIDES_SKIN_ACTIVE msg = new MSGC2S_RIDES_SKIN_ACTIVE();
            msg.nSkinID = CurShowRID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
            return;
        }
        else if (ActiveErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UnLockStuffGoodID);
        }
    }
    /// <summary>
    /// Switches to the unlock view and recomputes ActiveErrorType and UnLockStuffGoodID, which
    /// TryToUnLock acts on.
    /// </summary>
    public void SetUnLockInfo(RideIllsionInfo rii)
    {
        objUnLock.SetActive(true);
        objChangeModel.SetActive(false);
        objLevelUp.SetActive(false);

        ActiveErrorType = 0;
        itemUnLockGood.gameObject.SetActive(rii.UnLockType == 2);
        labGetTip.text = string.Empty;
        UnLockStuffGoodID = 0;
        // UnLockType 2 requires goods: needing 5 while owning 3 gives ActiveErrorType 1. Any other
        // type requires a prerequisite illusion level and shows a text hint instead of the item.
        if (rii.UnLockType == 2)
        {
            itemUnLockGood.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rii.UnLockGoodsID));
            uint myCnt = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(rii.UnLockGoodsID);
            itemUnLockGood.SetNumShow(rii.UnLockGoodsNum, (int)myCnt);
            ActiveErrorType = (myCnt >= rii.UnLockGoodsNum) ? 0 : 1;
            UnLockStuffGoodID = rii.UnLockGoodsID;
        }
        else
        {
            uint CurOwnLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(rii.UnLockPreID);
            // The owned level of UnLockPreID must reach UnLockPreLv.
            ActiveErrorType = (CurOwnLevel >= rii.UnLockPreLv) ? 0 : 2;
            labGetTip.text = UnitySingleton<DataManager>.Instance.GetString(rii.UnLockTip);
        }
        // The red dot marks an entry that can be activated now.
        objActiveRed.SetActive(ActiveErrorType == 0);
    }
    ///////////////////////////////////////////////培养界面
    void ShowMyUpInfo(RideIllsionInfo rii)
    {
        // Builds the level-up view from the player's level and experience for this illusion.
        // UpErrorType starts at 3 so that, when no level data exists, the view is left as it was
        // and TryToUp sends nothing.
        uint CurOwnLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionLevel(rii.FashionID);
        UpErrorType = 3;
        UpStuffID = 0;
        RideIllusionLevelInfo curII = rii.GetIllusionLevelInfoByLevel( CurOwnLevel );
        if (curII == null) return;
        
        RideIllusionLevelInfo nextII = rii.GetIllusionLevelInfoByLevel(CurOwnLevel + 1);
        UpErrorType = 0;
        
        objUnLock.SetActive(false);
        objLevelUp.SetActive(true);
        labIllusionLv.text = "Lv." + CurOwnLevel;

        itemMyUpNeed.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(curII.Stuffid));
        
        uint curIllExp = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetRideIllusionExp(rii.FashionID);
        uint myStuffNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(curII.Stuffid);
        objUpBtn.SetActive(curII.UpExp != 0);
        // An UpExp of 0 marks the top level: the bar is full, the upgrade buttons are hidden and
        // UpErrorType becomes 1.
        if (curII.UpExp == 0)
        {
            labIllusionExp.text = "Max";
            UpErrorType = 1;
            itemMyUpNeed.SetNumShow( 0, (int)myStuffNum);
            sliIllExp.value = 1;
        }
        else
        {
            itemMyUpNeed.SetNumShow(curII.StuffCount, (int)myStuffNum);
            // The bar is exp over UpExp, so 30 of 120 gives 0.25; UpErrorType is 2 when the owned
            // material count is below StuffCount.
            UpErrorType = (curII.StuffCount <= myStuffNum) ? 0 : 2;
            sliIllExp.value = (float)curIllExp / curII.UpExp;
            labIllusionExp.text = curIllExp + "/" + curII.UpExp;
            UpStuffID = curII.Stuffid;
        }

        objUpRed.SetActive(UpErrorType == 0);

        // Up to four property rows are shown; spare rows are hidden.
        for (int i = 0; i < 4; i++)
        {
            if (i < curII.proList.Count)
            {
                int tType = curII.proList[i].Type;
                if (nextII == null)
                {
                    itemPro[i].SetData(curII.proList[i].Type, curII.proList[i].Value);
                }
                else
                {
                    // With a next level the row also shows the gain, the next level's value for
                    // the same type minus the current one, so 130 and 100 give 30.
                    itemPro[i].SetData(curII.proList[i].Type, curII.proList[i].Value, nextII.getProValueByIndex(tType)- curII.proList[i].Value);
                }
            }
            else
            {
                itemPro[i].Hide();
            }
        }
    }
    /////////////////////////
    
    public void SetAuto(bool bAuto)
    {
        // Swaps the auto and stop buttons and restarts the countdown from AutoTime, whether auto
        // is switched on or off.
        btnAuto.SetActive(!bAuto);
        btnStop.SetActive(bAuto);
        bAutoUpRide = bAuto;
        AutoUseTime = AutoTime;
    }
    void _MyAutoUp()
    {
        // Turns auto on and sends one attempt at once; later attempts come from _AutoUpRide.
        SetAuto(true);
        TryToUp();
    }
    public void StopAuto()
    {
        // Before InitComponent the buttons are not found yet, so nothing is changed.
        if (bInit)
        {
            SetAuto(false);
        }
    }

    public void TryToUp()
    {
        // Pausing the countdown here makes the next auto attempt wait until a server refresh sets
        // TimeGo again in FixedUpdate.
        TimeGo = false;
        // In auto mode any blocking state, including missing level data (3), ends auto without a
        // tip.
        if (bAutoUpRide && UpErrorType != 0)
        {
            SetAuto(false);
            return;
        }
        if (UpErrorType == 0)
        {
            //提升坐骑
            MSGC2S_RIDES_LEVELUP msg = new MSGC2S_RIDES_LEVELUP();
            msg.nSkinID = CurShowRID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else if (UpErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501412));
            SetAuto(false);
        }
        else if (UpErrorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UpStuffID);
            SetAuto(false);
        }

    }
    /// <summary>
    /// Starts auto level-up when materials suffice. When only materials are lacking and they have a
    /// gem price, the server is asked to level up with gems, after a confirmation unless the player
    /// opted out. Too few gems shows the currency tip, and a price of 0 shows the material tip.
    /// </summary>
    public void TryAutoUp()//新自动
    {
        if (UpErrorType == 0)
        {
            _MyAutoUp();
        }
        else if (UpErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(501412));
        }
        else if (UpErrorType == 2) 
        {
            uint cntGem = UnitySingleton<DataManager>.Instance.GetNoGoodPrice(UpStuffID);
            if (cntGem > 0)
            {
                if (GameCurrency.Gem >= cntGem)
                {
                    if (LocalSetting.GetOnlineSetting(Key_NoTipRide) == 1)
                    {
                        _SendGemUp();
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip( MessageTipType.TipCanel,
                            string.Format( UnitySingleton<DataManager>.Instance.GetString(501427),cntGem), MessageDisposType.RideUpByGem, OnMessageEvent);
                    }
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(CurrencyType.Cash));
                }
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UpStuffID);
            }
        }

    }

    /// <summary>
    /// Acts only on OK in the gem level-up dialog; a ticked box stores the opt-out so later gem
    /// level-ups skip the dialog.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.RideUpByGem && Event == EBtnType.OK)
        {
            if (bCheck) LocalSetting.SetOnlineSetting(Key_NoTipRide, 1);
            _SendGemUp();
        }
    }

    void _SendGemUp()
    {
        MSGC2S_RIDES_AUTOMATIC_LEVELUP msg = new MSGC2S_RIDES_AUTOMATIC_LEVELUP();
        msg.nSkinID = CurShowRID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    void _AutoUpRide()
    {
        // Counts down only while TimeGo is set. With AutoTime 0.05 and a 0.02 fixed step the value
        // goes 0.03, 0.01, -0.01 and fires on the third step; the 0.001 margin absorbs float
        // rounding.
        if (TimeGo == false)
        {
            return;
        }
        AutoUseTime -= Time.fixedDeltaTime;
        if (AutoUseTime <= 0.001f)
        {
            AutoUseTime = AutoTime;
            _MyAutoUp();

        }
    }
    public static int EffectType = 0;
    void FixedUpdate()//有一帧的延迟是防止物品删掉之后还是显示还有这个物品。。实际上服务器都删掉了。。
    {
        if (!bInit) return;
        // A request for a different entry ends auto level-up first; a request for the entry
        // already shown redraws nothing but still updates the marks.
        if (wantShowFID > 0)
        {
            if ( CurShowRID != wantShowFID)
            {
                StopAuto();
            }
            _ShowRideIllsuionData(wantShowFID);
            CheckAllItem();
            wantShowFID = 0;
        }

        if (bAutoUpRide)
        {
            _AutoUpRide();
        }
        if (refreshID > 0)
        {
            // A refresh for another entry is dropped, and this early return also puts off the
            // effect check below until the next step.
            if (CurShowRID != refreshID)
            {
                refreshID = 0;
                return;
            }
            // Clearing CurShowRID forces the redraw, which recomputes UpErrorType; re-arming
            // TimeGo lets the next auto attempt run against that new state.
            CurShowRID = 0;
            if (bAutoUpRide)
            {
                TimeGo = true;
            }
            curPlayerUseRID = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.myRideUseFashionID;
            _ShowRideIllsuionData(refreshID);
            ItemRefreshAll();
            refreshID = 0;
        }
        // Any positive EffectType is consumed and reset, but only 1 plays the effect.
        if (EffectType>0)
        {
            if (EffectType == 1)
            {
                // The render-queue component with offset 40 is added only on the first play,
                // guarded by isSetEffectOffset.
                if (!isSetEffectOffset && upEffect != null)
                {
                    isSetEffectOffset = true;
                    SZUIRenderQueueToWidget RQToWid = upEffect.gameObject.AddComponent<SZUIRenderQueueToWidget>();
                    RQToWid.renderoffset = 40;
                    RQToWid.changeWithChild = true;
                }
                if (upEffect != null)
                {
                    upEffect.Play();
                }
            }
            EffectType = 0;
        }
    }
    /// <summary>
    /// 用于重新置顶
    /// </summary>
    bool isSetEffectOffset = false;
}
