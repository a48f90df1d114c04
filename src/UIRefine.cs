/*
 * Drives the equipment refine panel. A scrolling list on the left holds the equipment positions,
 * and the detail view shows the equipped item's property slots, the locks the player chose, the
 * costs and an optional upgrade material. The panel sends refine, property-inheritance and
 * slot-unlock requests. Other code returns results by setting static fields (wantChangeLockPro,
 * bRefreshCur, drillMsg, WantShowPos, SelectUpType), which FixedUpdate polls, handles and clears.
 * InitComponent must run before the instance methods that touch components. Show and
 * ContinueTryRefine call it first.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRefine : MonoBehaviour {
    /// <summary>
    /// MaxItemNum is the number of pooled rows in the position list. upMaxItemNum is the number of
    /// property slots and also the number of upgrade-material rows.
    /// </summary>
    const int MaxItemNum = 6;
    const int upMaxItemNum = 4;

    Item_Refine[] items = new Item_Refine[MaxItemNum];
    List<RecastPosInfo> showList = new List<RecastPosInfo>();

    Item_RefinePro[] itemPros = new Item_RefinePro[upMaxItemNum];
    Item_Good itemCurRefine;
    UILabel labGoodsName;
    Item_Good ItemCostStuff;

    UILabel labRefineScroe;
    UILabel labRefineScroeChange;
    UISprite sprRefineSC;
    UILabel labPurpleCost;
    GameObject objUsePurple;

    UILabel labFreeCount;

    GameObject objProDetail;
    GameObject objNoEquip;

    ParticleSystem refineEffect;

    /// <summary>
    /// Holds the property Type values the player has locked. Its Count selects the cost tier and is
    /// compared with ThisMaxLockNum to decide whether more locks are allowed.
    /// </summary>
    List<uint> nowLockPro = new List<uint>();

    /// <summary>
    /// Mailboxes set from outside. A nonzero wantChangeLockPro toggles that type in the lock list
    /// on the next FixedUpdate, and bRefreshCur requests a redraw after a refine result.
    /// </summary>
    static public uint wantChangeLockPro = 0;
    static public bool bRefreshCur = false;

    /// <summary>
    /// CurRefineGoodID stays 0 when the shown position has no equipment. otherRefineID is filled by
    /// FindOtherRefineGoodID for _SendJCMsg.
    /// </summary>
    uint CurRefineGoodID, otherRefineID;
    int CurShowRefinePos;
    GoodRecastCostInfo GRCI;
    bool bInit;
    /// <summary>
    /// nowCanFree means free refines remain. UseGem is the gem checkbox. NotEmpty means the
    /// position has equipment. StuffEnough means owned stuff meets the current lock tier.
    /// isNotRefined means the item has holes but no refine properties yet.
    /// </summary>
    bool nowCanFree, UseGem, NotEmpty, StuffEnough, isNotRefined;
    /// <summary>
    /// Set to the hole count minus one, so at least one property always stays unlocked.
    /// </summary>
    int ThisMaxLockNum;
    /// <summary>
    /// The previous total score, kept so the next redraw can show how much the score changed.
    /// </summary>
    int curRecastPoint;

    /// <summary>
    /// Set externally when a slot-unlock reply arrives. FixedUpdate applies it and resets it to
    /// null.
    /// </summary>
    public static MSGS2C_POLISH_DRILL drillMsg = null;
    GameObject objUseGem;

    /// <summary>
    /// A position requested from outside. Because 0 means "no request", FixedUpdate only acts on
    /// positive values.
    /// </summary>
    public static int WantShowPos = 0;
    int NeedCostGem;
    // wrap content
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;

    /// <summary>
    /// Result of CheckEquipCanRefine, read elsewhere to show a hint marker.
    /// </summary>
    public static bool RedTip = false;

    /// <summary>
    /// Sets RedTip when the refine function is unlocked and some position 0–9 is both level-open
    /// and equipped, while free refines remain or the owned stuff covers the zero-lock cost. The
    /// cost test does not depend on the position, so the loop only looks for any eligible equipped
    /// position.
    /// </summary>
    public static void CheckEquipCanRefine()
    {
        RedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(FunctionID.eEquipRefine))
            return;

        Player player = PlayerManager.Instance.MainPlayer;
        if (player == null)
            return;
        GoodRecastCostInfo gRCI = DataManager.Instance.GetRecastCostInfo();

        // This can go negative if the used count exceeds FreeCount. The later "> 0" test treats
        // that the same as zero.
        int freeNum = gRCI.FreeCount - PlayerManager.Instance.MainPlayer.GetIntData(gRCI.FreeCountVar);

        uint id = player.GetSameGoodsNum(gRCI.StuffID);

        for (EQUIP_POS pos = 0; (int)pos < 10; pos++)
        {
            if (DataManager.Instance.GetRecastPosOpenLv((int)pos) > player.byLevel)
                continue;
            if (!PlayerManager.Instance.MainPlayer.HaveEquipByPos(pos))
                continue;

            if (freeNum > 0 || (id >= gRCI.GetRecastLockCostStuffNum(0)))
            {
                RedTip = true;
                return;
            }
        }
    }

    /// <summary>
    /// Binds child components by hierarchy path once, including the upgrade-material fields
    /// declared in the region below. The paths must match the prefab.
    /// </summary>
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        itemCurRefine = transform.FindChild("ItemRefineGood/Item_GoodRefine").GetComponent<Item_Good>();
        labGoodsName = transform.FindChild("ItemRefineGood/Lab_GoodsName").GetComponent<UILabel>();
        ItemCostStuff = transform.FindChild("Item_UseGoods").GetComponent<Item_Good>();

        labFreeCount = transform.FindChild("Lab_Free_T").GetComponent<UILabel>();

        objProDetail = transform.FindChild("ObjRefineDetail").gameObject;

        objNoEquip = transform.transform.FindChild("_Lab_NoEquipTip").gameObject;

        labRefineScroe = objProDetail.transform.FindChild("Lab_rScroe").GetComponent<UILabel>();
        labRefineScroeChange = objProDetail.transform.FindChild("Lab_ScoreC").GetComponent<UILabel>();
        sprRefineSC = objProDetail.transform.FindChild("SprScroeChange").GetComponent<UISprite>();
        objUseGem = objProDetail.transform.FindChild("ObjUseGem").gameObject;
        UpTip = objProDetail.transform.FindChild("Lab_UseGoodTip").GetComponent<UILabel>();

        objUsePurple = objUseGem.transform.FindChild("MustBePurple/Checkmark").gameObject;
        labPurpleCost = objUseGem.transform.FindChild("Lab_Gem").GetComponent<UILabel>();

        refineEffect = transform.FindChild("Refine_effect").GetComponent<ParticleSystem>();

        for (int i = 0; i < upMaxItemNum; i++){
            itemPros[i] = objProDetail.transform.FindChild("GPros/Item_Pro" + (i + 1)).GetComponent<Item_RefinePro>();
            // Each slot gets its index and OnMessageEvent, so its confirmation dialogs route
            // through the shared handler.
            itemPros[i].InitComponent(i, OnMessageEvent);
        }
        panelView = transform.FindChild("Panel_L").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        // Rows are named Item_XL_1 to Item_XL_6. OnInitializeItem parses that suffix back into an
        // array index.
        for (int i = 0; i < MaxItemNum; i++)
            items[i] = myWrap.transform.FindChild("Item_XL_" + (i + 1)).GetComponent<Item_Refine>();

        // Up goods
        objSelect = transform.FindChild("OperaPanel").gameObject;
        panelUpView = objSelect.transform.FindChild("Panel_O").GetComponent<UIScrollView>();
        myUpWrap = panelUpView.GetComponent<UIMyWrapContent>();
        springUpP = panelUpView.GetComponent<SpringPanel>();
        itemUpGood = transform.FindChild("Item_UpGoods").GetComponent<Item_Good>();
        itemUpGood.Init(GoodsPosType.OtherDefault, false);
        objDownBtn = transform.FindChild("Btn_DownGood").gameObject;
        for (int i = 0; i < upMaxItemNum; i++)
        {
            itemUpGoods[i] = myUpWrap.transform.FindChild("Item_UpG" + (i + 1)).GetComponent<Item_RefineUpGood>();
        }
    }

    /// <summary>
    /// GRCI must be loaded before ShowRefineDetail, which reads its free count. The detail view is
    /// filled before the list, so the rows get the current position for their check marks.
    /// </summary>
    public void Show()
    {
        InitComponent();
        gameObject.SetActive(true);
        
        // reset
        UseUpType = 0;
        TryDownSelect();

        showList = DataManager.Instance.GetRecastPosInfoList();
        // Sorted by SortListShow, which puts equipped, level-open positions first.
        showList.Sort(SortListShow);
        GRCI = DataManager.Instance.GetRecastCostInfo();
        if( showList.Count > 0 ){
                // The first position opens with its locks cleared.
                ShowRefineDetail(showList[0].Pos, true);
        }

        ShowUIListData();
    }

    /// <summary>
    /// Clears locks and flags. The gem checkmark itself is re-synced from UseGem on the next
    /// ShowRefineDetail.
    /// </summary>
    public void HIde()
    {
        nowLockPro.Clear();
        nowCanFree = UseGem = NotEmpty = StuffEnough = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Redraws the detail view for one equip position. It updates the free-count label, toggles
    /// between the detail and the no-equipment tip, optionally clears the locks, lays out the four
    /// property slots, then totals their scores and refreshes the costs.
    /// </summary>
    public void ShowRefineDetail(int pos, bool needClearLock = false)
    {
        Goods lookGoods = PlayerManager.Instance.MainPlayer.GetEquipment((EQUIP_POS)pos);
        int freeNum = GRCI.FreeCount - PlayerManager.Instance.MainPlayer.GetIntData(GRCI.FreeCountVar);
        freeNum = freeNum >= 0 ? freeNum : 0;
        ThisMaxLockNum = 0;
        isNotRefined = false;
        if (freeNum > 0){
            labFreeCount.text = string.Format(DataManager.Instance.GetString(501904), freeNum, GRCI.FreeCount);
        }
        else{
            // When no free refines remain, the count is wrapped in NGUI red color markup.
            labFreeCount.text = string.Format(DataManager.Instance.GetString(501904), "[ff0000]" + freeNum + "[-]", GRCI.FreeCount);

        }
        nowCanFree = freeNum > 0;

        objProDetail.SetActive(lookGoods != null);
        objNoEquip.SetActive(lookGoods == null);

        objUsePurple.SetActive(UseGem);
        CurShowRefinePos = pos;
        CurRefineGoodID = 0;
        StuffEnough = false;
        NotEmpty = lookGoods != null;

        // Pass true when switching position, so locks from another item don't carry over. True
        // also suppresses the score-change arrow, since there is no earlier score to compare.
        if (needClearLock){
            nowLockPro.Clear();
            for (int i = 0; i < upMaxItemNum; i++){
                itemPros[i].ClearLock();
            }
        }

        if (lookGoods != null){
            itemCurRefine.SetData(lookGoods);
            CurRefineGoodID = lookGoods.ID;
            List<PropertyBase> recastList = lookGoods.RecastList;
            // set good Name
            GoodsData good = GoodsManager.Instance.GetGoods(lookGoods.OrgName);
            if (good != null){
                labGoodsName.text = good.GetName(true);
            }
            
            int MaxShowPro = lookGoods.GetAddValue(EGOODS_ADDON_PRO.EGAP_PLSH_HOLE);
            // For example, 3 holes allow at most 2 locks.
            ThisMaxLockNum = MaxShowPro - 1;
            int id = -1;
            
            int StartSealIndex = MaxShowPro - recastList.Count;
            int i = 0;
            for (i = 0; i < StartSealIndex; i++){
                itemPros[i].SetData(CurRefineGoodID, false, 0, 0, nowLockPro.Count < ThisMaxLockNum);
            }
            // An item with holes but no properties yet triggers the inheritance offer in
            // TrySendRefine and TrySendUnLockOneMsg.
            isNotRefined = lookGoods.RecastList.Count == 0 && MaxShowPro > 0;

            for (i = 0; i < MaxShowPro - StartSealIndex; i++){
                // Locked properties are skipped, so the slot already showing them keeps its data.
                if (nowLockPro.Contains((uint)recastList[i].Type))
                    continue;

                // Each remaining property goes into the next slot after the last one used (tracked
                // in id), skipping slots where isLockPurple is true.
                for (int instance = StartSealIndex; instance < upMaxItemNum; instance++){
                    if (itemPros[instance].isLockPurple())
                        continue;
                    if (id >= instance)
                        continue;
                    id = instance;

                    itemPros[id].SetData(CurRefineGoodID, false, recastList[i].Type, recastList[i].Value, nowLockPro.Count < ThisMaxLockNum);
                    break;
                }
            }

            for (i = MaxShowPro; i < upMaxItemNum; i++){
                itemPros[i].SetData(CurRefineGoodID, true, 0, 0, nowLockPro.Count < ThisMaxLockNum);
            }

            int ScroeNow = 0;
            for (int instance = 0; instance < upMaxItemNum; instance++){
                ScroeNow += itemPros[instance].MyScroe;
            }
            labRefineScroe.text = ScroeNow.ToString();
            // Example: previous 120, now 150 gives "30" in green with arrow_small; now 100 gives
            // "20" in red with arrow_red; no change hides the arrow.
            if (!needClearLock){
                int ScroeChange = ScroeNow - curRecastPoint;
                labRefineScroeChange.text = Mathf.Abs(ScroeChange).ToString();
                sprRefineSC.enabled = ScroeChange != 0;
                if (ScroeChange != 0){
                    sprRefineSC.spriteName = ScroeChange <= 0 ? "arrow_red" : "arrow_small";
                    labRefineScroeChange.color = ScroeChange <= 0 ? Color.red : Color.green;
                }
            }
            else{
                labRefineScroeChange.text = string.Empty;
                sprRefineSC.enabled = false;
            }
            curRecastPoint = ScroeNow;
            RefreshCurCost();
        }
        else{
            curRecastPoint = 0;
            itemCurRefine.ShowEmpty();
            ItemCostStuff.ShowEmpty();

            labGoodsName.text = string.Empty;
        }

    }

    /// <summary>
    /// Gem cost of the tier for the current lock count, or 0 when no tier is configured for that
    /// count.
    /// </summary>
    int GetLockCost()
    {
        GRecastLockCost lockCost = GRCI.GetRecastLockCost(nowLockPro.Count);
        if (lockCost == null)
            return 0;
        return lockCost.GemCost;
    }

    /// <summary>
    /// Shows the refine stuff with required and owned counts, and the gem cost in red when gems
    /// fall short. It sets NeedCostGem and StuffEnough, which TrySendRefine checks. With no tier
    /// for the lock count it returns before touching them.
    /// </summary>
    void RefreshCurCost()
    {
        ItemCostStuff.SetData(GoodsManager.Instance.GetGoods(GRCI.StuffID));
        uint myNow = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(GRCI.StuffID);

        GRecastLockCost gRLC = GRCI.GetRecastLockCost(nowLockPro.Count);
        if (gRLC == null)
            return;
        labPurpleCost.text = gRLC.GemCost.ToString();
        NeedCostGem = gRLC.GemCost;
        labPurpleCost.color = GameCurrency.Gem < NeedCostGem ? Color.red : Color.white;

        StuffEnough = myNow >= gRLC.StuffCount;
        ItemCostStuff.SetNumShow(gRLC.StuffCount, (int)myNow);
    }

    /// <summary>
    /// Runs the checks in order: the item exists; inheritance is offered for an unrefined item;
    /// gems suffice when UseGem is on; stuff suffices or a free refine remains; the upgrade
    /// material suffices. Last, it asks for confirmation if an unlocked red property would be
    /// rerolled. That confirmation sends directly, so every cost check must come before it.
    /// </summary>
    public void TrySendRefine()
    {
        if (!NotEmpty)
            return;


        if (isNotRefined && FindOtherRefineGoodID() > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501917,
                MessageDisposType.RefineWithOtherEquip, OnMessageEvent);
            return;
        }

        if (UseGem && GameCurrency.Gem < NeedCostGem){
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
            return;
        }
        if (!StuffEnough && !nowCanFree){
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GRCI.StuffID);
            return;
        }
        if (UseUpType > 0 && !HaveEnoughUpGoods){
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(UpGoodsID);
            return;
        }
        for (int i = 0; i < upMaxItemNum; i++){
            if (itemPros[i].RedIsNotLock()){
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501909,
                    MessageDisposType.RecastRedProperty, OnMessageEvent);
                return;
            }
        }
        _SendRefineMsg();
    }

    /// <summary>
    /// Asks the player data for another item with refine properties, excluding the current id and
    /// position. The result is stored for _SendJCMsg and is 0 when none is found.
    /// </summary>
    private uint FindOtherRefineGoodID()
    {
        otherRefineID = 0;
        otherRefineID = PlayerManager.Instance.MainPlayer.FindGoodHaveRecastProWithoutGoodID(CurRefineGoodID, CurShowRefinePos);
        return otherRefineID;
    }

    void _SendJCMsg()
    {
        // Does nothing without a distinct other item.
        if (otherRefineID <= 0 || otherRefineID == CurRefineGoodID)
            return;

        // The current item is sent as srcgoodsid and the other as dstgoodsid. Only the ispolish
        // flag is set.
        MSGC2S_INHERIT_GOODS msg = new MSGC2S_INHERIT_GOODS();
        msg.srcgoodsid = CurRefineGoodID;
        msg.dstgoodsid = otherRefineID;

        msg.isupgrade = 0;	// 是否继承强化等级
        msg.isinlay = 0;		// 是否继承镶嵌属性
        msg.ispolish = 1;	// 是否继承洗练属性
        msg.issuit = 0;		// 是否继承套装属性

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

    }

    /// <summary>
    /// Packs up to three locked types into lockindex1–3, using 0 for unused ones. Example: locks
    /// [5, 9] send 5, 9, 0.
    /// </summary>
    void _SendRefineMsg(){
        MSGC2S_POLISH_POS pos = new MSGC2S_POLISH_POS();
        pos.goodid = CurRefineGoodID;
        pos.lockindex1 = (int)(nowLockPro.Count <= 0 ? 0 : nowLockPro[0]);
        pos.lockindex2 = (int)(nowLockPro.Count <= 1 ? 0 : nowLockPro[1]);
        pos.lockindex3 = (int)(nowLockPro.Count <= 2 ? 0 : nowLockPro[2]);
        pos.usegem = (byte)(UseGem ? 1 : 0);

        if (UseUpType > 0){
            // A chosen upgrade material replaces the gem flag: its UseUpType value goes in the
            // usegem field.
            pos.usegem = (byte)UseUpType;
        }
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(pos));
    }

    /// <summary>
    /// Turning gems on when the lock tier costs something first asks for confirmation, and the
    /// XiLianGem OK branch then does the toggle. Turning gems off, or turning them on at zero cost,
    /// toggles at once.
    /// </summary>
    public void CheckUseGem(){
        if (!UseGem && GetLockCost() != 0){ // toogle to on and cost something
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 
                string.Format(DataManager.Instance.GetString(530039), GetLockCost()), MessageDisposType.XiLianGem, OnMessageEvent);
            return;
        }
        UseGem = !UseGem;
        objUsePurple.SetActive(UseGem);
    }

    /// <summary>
    /// Shared callback for every confirmation dialog on this panel and its property slots. Only the
    /// OK button acts.
    /// </summary>
    void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.RefineWithOtherEquip:
                    _SendJCMsg();
                    break;

                case MessageDisposType.XiLianGem:
                    UseGem = !UseGem;
                    objUsePurple.SetActive(UseGem);
                    break;
                case MessageDisposType.RecastRedProperty:
                    _SendRefineMsg();
                    break;
                case MessageDisposType.RefineAfterInher:
                    // Reruns every TrySendRefine check after the inheritance flow.
                    TrySendRefine();
                    break;
                case MessageDisposType.UnLockRecast:
                    _SendUnLockOne();
                    break;
            }
        }
    }

    /// <summary>
    /// Requests opening one more property hole. It makes the same inheritance offer as refining,
    /// then requires gems or coupons to cover OpenGemCost before asking for confirmation, which
    /// leads to _SendUnLockOne.
    /// </summary>
    public void TrySendUnLockOneMsg()
    {
        if (!NotEmpty)
            return;
        if (isNotRefined && FindOtherRefineGoodID() > 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501917,
                MessageDisposType.RefineWithOtherEquip, OnMessageEvent);
            return;
        }

        int recastCost = DataManager.Instance.GetRecastCostInfo().OpenGemCost;
        // The shortage tip appears only when both gems and coupons are below the cost.
        if (GameCurrency.Gem < recastCost && GameCurrency.Coupons < recastCost)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
            return;
        }
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(DataManager.Instance.GetString(501905), recastCost), MessageDisposType.UnLockRecast, OnMessageEvent);
    }

    void _SendUnLockOne()
    {
        MSGC2S_POLISH_DRILL msg = new MSGC2S_POLISH_DRILL();
        msg.goodid = CurRefineGoodID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    /// <summary>
    /// Applies a slot-unlock reply only if it targets the item being shown. addon_Num is 1-based,
    /// so 3 fills itemPros[2]. It then retotals the score and rereads the hole count to update
    /// ThisMaxLockNum.
    /// </summary>
    void UnlockOneRecastNum()
    {
        if (drillMsg == null)
            return;
        if (CurRefineGoodID != drillMsg.goodid)
            return;

        
        itemPros[drillMsg.addon_Num - 1].SetData(CurRefineGoodID, false, drillMsg.addon_prop,
           drillMsg.addon_val, nowLockPro.Count < ThisMaxLockNum); ;
        
        int ScroeNow = 0;
        isNotRefined = false;
        for (int i = 0; i < upMaxItemNum; i++)
        {
            ScroeNow += itemPros[i].MyScroe;
        }

        Goods now = PlayerManager.Instance.MainPlayer.GetEquipment((EQUIP_POS)CurShowRefinePos);
        if (now != null)
        {
            ThisMaxLockNum = now.GetAddValue(EGOODS_ADDON_PRO.EGAP_PLSH_HOLE) - 1;
        }
        labRefineScroe.text = ScroeNow.ToString();
        int ScroeChange = ScroeNow - curRecastPoint;
        labRefineScroeChange.text = Mathf.Abs(ScroeChange).ToString();
        sprRefineSC.enabled = ScroeChange != 0;
        curRecastPoint = ScroeNow;
        if (ScroeChange != 0)
        {
            sprRefineSC.spriteName = ScroeChange <= 0 ? "arrow_red" : "arrow_small";
            labRefineScroeChange.color = ScroeChange <= 0 ? Color.red : Color.green;
        }
    }

    void UpdateAllItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
            items[i].RefreshMe();
    }

    /// <summary>
    /// Equipped, level-open positions sort ahead of the rest. Within a group, lower OpenLv comes
    /// first, and equal OpenLv returns 1 instead of 0.
    /// </summary>
    int SortListShow(RecastPosInfo rA, RecastPosInfo rB)
    {
        int nowLv = PlayerManager.Instance.MainPlayer.byLevel;
        int haveA = PlayerManager.Instance.MainPlayer.GetEquipment((EQUIP_POS)rA.Pos) == null || nowLv < rA.OpenLv ? 0 : 1;
        int haveB = PlayerManager.Instance.MainPlayer.GetEquipment((EQUIP_POS)rB.Pos) == null || nowLv < rB.OpenLv ? 0 : 1;
        if (haveA > haveB)
            return -1;
        else if (haveA < haveB)
            return 1;

        return rA.OpenLv >= rB.OpenLv ? 1 : -1;
    }

    /// <summary>
    /// With more than six entries, the wrap content scrolls: minIndex of 1 - Count lets realIndex
    /// reach -(Count-1). For example, 9 entries give -8. Otherwise the unused rows are hidden.
    /// Either way, the rows are spaced by itemSize.
    /// </summary>
    void ShowUIListData()
    {
        if (showList.Count > MaxItemNum) {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i], CurShowRefinePos);
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++) {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count) {
                    items[i].Hide();
                }
                else {
                    items[i].SetData(showList[i], CurShowRefinePos);
                }        
            }
            panelView.ResetPosition();
        }
    }

    /// <summary>
    /// Called when the wrap recycles a row, and only acts when the list exceeds six. The row's name
    /// suffix gives its array slot. realIndex 0 or below maps to showList[-realIndex] (for example,
    /// -7 shows showList[7]). A positive realIndex hides the row.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if ( showList.Count < MaxItemNum + 1 || !bInit )
            return;
        
        if (go.name.StartsWith("Item_XL_"))
        {
            int index = 0;
            int.TryParse(go.name.Replace("Item_XL_", string.Empty), out index);
            if (realIndex > 0)
            {
                items[index - 1].gameObject.SetActive(false);
            }
            else
            {
                int realT = Mathf.Abs(realIndex);
                if (showList.Count > realT)
                    items[index - 1].SetData(showList[realT], CurShowRefinePos);
            }
        }
    }

    void updateAllItemCheck()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].SetCheck(CurShowRefinePos);
        }
    }

    #region JIANGLIANG
    public static int SelectUpType = 0;
    /// <summary>
    /// Can run before Show, so it initializes and loads GRCI itself. It redraws without clearing
    /// locks, then asks for confirmation; OK reaches TrySendRefine.
    /// </summary>
    public void ContinueTryRefine()
    {
        InitComponent();
        if (GRCI == null)
            GRCI = DataManager.Instance.GetRecastCostInfo();
        ShowRefineDetail(CurShowRefinePos, false);
        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, 501918, MessageDisposType.RefineAfterInher, OnMessageEvent);
    }

    /// <summary>
    /// Tells each slot whether another lock may still be added.
    /// </summary>
    void RefreshLockInfo()
    {
        for (int i = 0; i < upMaxItemNum; i++)
        {
            itemPros[i].SetLockShow(nowLockPro.Count < ThisMaxLockNum);
        }
    }

    void ShowOperaList()
    {
        // The offered materials depend on the current lock count.
        goodshowList = GRCI.GetUpGoodsListByLockN(nowLockPro.Count);
        goodshowList.Sort(SortUpListShow);
        ShowUpUIListData();
        objSelect.SetActive(true);
    }

    int SortUpListShow(GRecastUpG rA, GRecastUpG rB)
    {
        return rA.UpType > rB.UpType ? 1 : (rA.UpType < rB.UpType ? -1 : 0);
    }

    /// <summary>
    /// Looks up the material for the current lock count and the chosen type, and shows the required
    /// and owned counts. It hides the gem option, since the material takes the gem flag's place in
    /// the refine message. The lookup depends on nowLockPro.Count, so FixedUpdate reruns this after
    /// lock or result changes.
    /// </summary>
    void SetUpGoodByType(int useTy)
    {
        GRecastUpG gRCU = GRCI.GetUpGoodsListByLockN(nowLockPro.Count, useTy);
        if (gRCU == null)
            return;
        itemUpGood.SetData(GoodsManager.Instance.GetGoods(gRCU.stuffID));
        uint myStuffNum = PlayerManager.Instance.MainPlayer.GetSameGoodsNum(gRCU.stuffID);
        itemUpGood.SetNumShow(gRCU.stuffCount, (int)myStuffNum);
        objDownBtn.SetActive(true);

        UpGoodsID = gRCU.stuffID;
        HaveEnoughUpGoods = myStuffNum >= gRCU.stuffCount;
        objSelect.SetActive(false);
        objUseGem.SetActive(false);
        UpTip.text = string.Format(DataManager.Instance.GetString(gRCU.UpTip), gRCU.stuffCount);
    }

    List<GRecastUpG> goodshowList = new List<GRecastUpG>();

    UIScrollView panelUpView;
    UIMyWrapContent myUpWrap;
    SpringPanel springUpP;

    /// <summary>
    /// Uses the same layout scheme as ShowUIListData, with four rows and the material list.
    /// </summary>
    void ShowUpUIListData()
    {
        if (goodshowList.Count > upMaxItemNum){
            myUpWrap.maxIndex = 0;
            myUpWrap.minIndex = 1 - goodshowList.Count;
            for (int i = 0; i < upMaxItemNum; i++){
                itemUpGoods[i].gameObject.SetActive(true);
                itemUpGoods[i].SetData(goodshowList[i]);
                itemUpGoods[i].transform.localPosition = new Vector3(0, -myUpWrap.itemSize * i, 0);
            }
            panelUpView.ResetPosition();
        }
        else{
            myUpWrap.minIndex = 1 - goodshowList.Count;
            for (int i = 0; i < upMaxItemNum; i++){
                itemUpGoods[i].transform.localPosition = new Vector3(0, -myUpWrap.itemSize * i, 0);
                if (i >= goodshowList.Count){
                    itemUpGoods[i].Hide();
                }
                else{
                    itemUpGoods[i].SetData(goodshowList[i]);
                }
            }
            panelUpView.ResetPosition();
        }
    }

    /// <summary>
    /// Maps recycled rows named Item_UpG to list entries the same way OnInitializeItem does.
    /// </summary>
    void OnUpInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (goodshowList.Count < upMaxItemNum + 1 || !bInit)
            return;

        if (go.name.StartsWith("Item_UpG")){
            int index = 0;
            int.TryParse(go.name.Replace("Item_UpG", string.Empty), out index);
            if (realIndex > 0){
                items[index - 1].gameObject.SetActive(false);
            }
            else{
                int realT = Mathf.Abs(realIndex);
                if (goodshowList.Count > realT)
                    itemUpGoods[index - 1].SetData(goodshowList[realT]);
            }
        }
    }

    public void CloseUpList()
    {
        objSelect.SetActive(false);
    }

    /// <summary>
    /// Gems and upgrade material exclude each other: the material list is refused while UseGem is
    /// on.
    /// </summary>
    public void TrySelectUpGoods()
    {
        if (UseGem)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,
                DataManager.Instance.GetString(501682));
            return;
        }
        ShowOperaList();
    }

    /// <summary>
    /// Clears the chosen material and shows the gem option again.
    /// </summary>
    public void TryDownSelect()
    {
        UseUpType = 0;
        itemUpGood.ShowEmpty("jiahao_icon");
        objDownBtn.SetActive(false);
        HaveEnoughUpGoods = false;
        UpGoodsID = 0;
        objSelect.SetActive(false);
        objUseGem.SetActive(true);
        UpTip.text = string.Empty;
    }

    GameObject objDownBtn;
    Item_Good itemUpGood;
    Item_RefineUpGood[] itemUpGoods = new Item_RefineUpGood[upMaxItemNum];
    /// <summary>
    /// 0 means no material is chosen. A positive value is sent as usegem.
    /// </summary>
    int UseUpType;
    GameObject objSelect;
    bool HaveEnoughUpGoods;
    int UpGoodsID;
    UILabel UpTip;

    #endregion

    /// <summary>
    /// Handles the mailboxes each physics step, in order: lock toggle, refine result, slot-unlock
    /// reply, position switch, material choice. Each is cleared after use, so it runs once.
    /// </summary>
    void FixedUpdate()
    {
        if (!bInit)
            return;

        if (wantChangeLockPro > 0)
        {
            if (nowLockPro.Contains(wantChangeLockPro))
                nowLockPro.Remove(wantChangeLockPro);
            else
                nowLockPro.Add(wantChangeLockPro);
            RefreshLockInfo();
            // Cleared before the cost refresh. The material requirement is re-fetched because it
            // depends on the lock count.
            wantChangeLockPro = 0;
            RefreshCurCost();
            if (UseUpType > 0)
                SetUpGoodByType(UseUpType);
        }

        if (bRefreshCur)
        {
            bRefreshCur = false;
            // After a refine the locks are kept, so the redraw shows the score change.
            refineEffect.Play();
            ShowRefineDetail(CurShowRefinePos, false);
            if (UseUpType > 0)
                SetUpGoodByType(UseUpType);
        }

        if (drillMsg != null)
        {
            UnlockOneRecastNum();
            UpdateAllItem();
            RefreshLockInfo();
            updateAllItemCheck();
            if (UseUpType > 0)
                SetUpGoodByType(UseUpType);
            drillMsg = null;
        }

        // Switching position clears the locks and the chosen material and moves the list's check
        // marks.
        if (WantShowPos > 0 && WantShowPos != CurShowRefinePos)
        {
            ShowRefineDetail(WantShowPos, true);
            updateAllItemCheck();
            TryDownSelect();
            WantShowPos = 0;
        }

        if (SelectUpType > 0)
        {
            UseUpType = SelectUpType;
            SelectUpType = 0;
            SetUpGoodByType(UseUpType);
        }
    }

}
