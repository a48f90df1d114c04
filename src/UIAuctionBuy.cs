/*
 * Runs one auction window in three modes: browsing one category of goods to buy, listing the
 * player's own items on sale, and showing sale or purchase logs. ShowBuy, ShowSelling and
 * ShowRecord each call Show, which runs Init once to cache child objects, and then switch frames
 * and set showType. Data arrives through static flags that FixedUpdate polls. A goods refresh
 * copies the source list into AucGoodsList and SelectGoodsList, CheckShowGoods applies the first
 * category button, and CheckShowGoodsList filters into ShowGoodsList before SortType and ShowGoods
 * fill six recycled rows. _OnClick routes button clicks by the clicked object's name.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAuctionBuy : MonoBehaviour
{
    /// <summary>
    /// Guards Init so the child lookups and wrap callbacks are set up only once, even though Show
    /// calls Init every time the window opens.
    /// </summary>
    bool bInit;

    GameObject objBuy;
    GameObject objRecord;
    GameObject objSelling;

    UIMyWrapContent uiWrap;
    UIScrollView uiScrollView;
    UIPanel panel;
    SpringPanel springP;

    UIMyWrapContent uiWrapLog;
    UIScrollView uiScrollViewLog;
    UIPanel panelLog;
    SpringPanel springPLog;

    UILabel labTip;
    UILabel labTipLog;
    UIInput inputName;

    UILabel labQuality;
    UILabel labLevel;
    UILabel labOcc;

    UISprite sprQuality;
    UISprite sprLevel;
    UISprite sprOcc;

    GameObject checkMarkLog;

    GameObject btn_ListQuality;
    GameObject btn_ListLevel;
    GameObject btn_ListOcc;

    GameObject objClose;
    GameObject page;

    UIGrid grid_Btn;
    Transform checkMark;

    /// <summary>
    /// Six pooled rows per panel that the wrap content recycles while scrolling. A row's slot
    /// number is parsed back from its object name suffix, so names and array slots must stay
    /// aligned.
    /// </summary>
    Item_Auction[] item_Auction = new Item_Auction[6];
    Item_Auction[] item_Log = new Item_Auction[6];
    GameObject item_Btn;

    AuctionBuyInfo buyInfo;
    AuctionBuyType curBuyType;

    /// <summary>
    /// Maps "Item_Btn{i}" names to the visible category buttons. ShowSBtn rebuilds it, and
    /// CheckMark looks names up here to place the check mark.
    /// </summary>
    Dictionary<string, GameObject> checkList = new Dictionary<string, GameObject>();
    /// <summary>
    /// Children of BtnList_Record keyed by name, filled once in InitSelect. CheckMarkLog looks up
    /// "Item_Sell" and "Item_Buy" here.
    /// </summary>
    Dictionary<string, Transform> checkListLog = new Dictionary<string, Transform>();

    /// <summary>
    /// Only grows: clones of item_Btn are reused across categories, and any beyond the current
    /// count stay hidden.
    /// </summary>
    List<GameObject> sBtnList = new List<GameObject>();
    /// <summary>
    /// Assigned by reference in UpdateGoodsList, so it is the same list object DataManager holds,
    /// and RemoveAt in UpdateGoods changes that list too.
    /// </summary>
    List<AuctionInfo> AucGoodsList = new List<AuctionInfo>();
    List<AuctionLogInfo> logList = new List<AuctionLogInfo>();
    /// <summary>
    /// The candidate set that CheckShowGoodsList filters. It is either a full copy of AucGoodsList
    /// or the subset left by SelectByGoods.
    /// </summary>
    List<AuctionInfo> SelectGoodsList = new List<AuctionInfo>();
    /// <summary>
    /// The rows actually displayed, in the order set by SortType or CompareGoodsByTime. Wrap
    /// indices map onto this list.
    /// </summary>
    List<AuctionInfo> ShowGoodsList = new List<AuctionInfo>();

    /// <summary>
    /// Category filter taken from the chosen sub-type button. valueType 1 keeps goods whose value
    /// equals pValue, 2 keeps greater and 3 keeps smaller. With 0, as after InitParam, no goods
    /// pass.
    /// </summary>
    int pValue;
    int valueType;
    /// <summary>
    /// For quality, level and class, a value of 0 disables that filter in CheckShowGoodsList.
    /// </summary>
    int checkQuality;
    int checkLevel;
    int checkOcc;
    int buyGoodsType = 0;
    /// <summary>
    /// The page indicator is shown only when there are more than this many category buttons, e.g. 8
    /// buttons shows it and 7 hides it.
    /// </summary>
    int maxNum = 7;
    /// <summary>
    /// 1 = buy, 2 = record, 3 = selling. Rows receive showType == 1 as a flag, OnClickGoods ignores
    /// clicks in mode 2, and the value is forwarded to UIAuction.ShowTip.
    /// </summary>
    int showType = 0;
    /// <summary>
    /// Blocks a second log request until FixedUpdate sees a log refresh flag and clears it. Until
    /// then, repeat clicks only show a tip.
    /// </summary>
    bool bWaitSendMsg = false;

    /// <summary>
    /// This class only reads and clears these flags. FixedUpdate acts on each one once it is true.
    /// </summary>
    public static bool bRefreshAucList = false;
    public static bool bRefreshLogSell = false;
    public static bool bRefreshLogBuy = false;

    GameObject GoodsFrame;
    GameObject LogFrame;
    /// <summary>
    /// 0/1 = unit price ascending/descending, 2/3 = TagMaxPrice ascending/descending, as dispatched
    /// in SortType.
    /// </summary>
    int SortWay;
    GameObject btnSort0;
    GameObject btnSort1;
    GameObject btnSort2;
    GameObject btnSort3;
    GameObject btnChoseQuality;
    GameObject btnChoseStage;
    GameObject btnChoseOcc;
    UIPanel Panel_SBtn;
    UIScrollView SBtnScrollView;
    /// <summary>
    /// 0 for the sell log and 1 for the buy log. It is passed to each log row's SetData, so it must
    /// be set before ShowLog runs.
    /// </summary>
    int logType;

    /// <summary>
    /// Caches every child reference by path relative to this transform. A renamed child in the
    /// prefab makes FindChild return null and the following .gameObject or GetComponent call fail.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        objBuy = transform.FindChild("Buy").gameObject;
        GoodsFrame = transform.FindChild("GoodsFrame").gameObject;
        LogFrame = transform.FindChild("LogFrame").gameObject;
        objRecord = transform.FindChild("BtnList_Record").gameObject;
        objSelling = transform.FindChild("BtnList_Selling").gameObject;
        checkMark = transform.FindChild("CheckMark");
        checkMarkLog = objRecord.transform.FindChild("CheckMark").gameObject;

        Panel_SBtn = transform.FindChild("Buy/Panel_SBtn").GetComponent<UIPanel>();
        SBtnScrollView = Panel_SBtn.GetComponent<UIScrollView>();
        item_Btn = transform.FindChild("Buy/Panel_SBtn/Grid/Item_Btn").gameObject;
        grid_Btn = transform.FindChild("Buy/Panel_SBtn/Grid").GetComponent<UIGrid>();
        Transform chose = transform.FindChild("Buy/Panel");
        btnChoseQuality = chose.transform.FindChild("ItemChoseQuality").gameObject;
        btnChoseStage = chose.transform.FindChild("ItemChoseStage").gameObject;
        btnChoseOcc = chose.transform.FindChild("ItemChoseOcc").gameObject;
        labQuality = chose.transform.FindChild("ItemChoseQuality/LabDes").GetComponent<UILabel>();
        labLevel = chose.transform.FindChild("ItemChoseStage/LabDes").GetComponent<UILabel>();
        labOcc = chose.transform.FindChild("ItemChoseOcc/LabDes").GetComponent<UILabel>();
        sprQuality = chose.transform.FindChild("ItemChoseQuality/sprFZ").GetComponent<UISprite>();
        sprLevel = chose.transform.FindChild("ItemChoseStage/sprFZ").GetComponent<UISprite>();
        sprOcc = chose.transform.FindChild("ItemChoseOcc/sprFZ").GetComponent<UISprite>();
        btn_ListQuality = chose.transform.FindChild("ObjOperaQ").gameObject;
        btn_ListLevel = chose.transform.FindChild("ObjOperaS").gameObject;
        btn_ListOcc = chose.transform.FindChild("ObjOperaO").gameObject;
        btnSort0 = GoodsFrame.transform.FindChild("Btn_collate0").gameObject;
        btnSort1 = GoodsFrame.transform.FindChild("Btn_collate1").gameObject;
        btnSort2 = GoodsFrame.transform.FindChild("Btn_collate2").gameObject;
        btnSort3 = GoodsFrame.transform.FindChild("Btn_collate3").gameObject;
        objClose = chose.transform.FindChild("Close0").gameObject;
        page = transform.FindChild("Buy/Page").gameObject;
        labTip = transform.FindChild("Lab_GoodsTip").GetComponent<UILabel>();
        labTipLog = transform.FindChild("Lab_LogTip").GetComponent<UILabel>();
        inputName = transform.FindChild("Buy/InputName").GetComponent<UIInput>();
        uiScrollView = transform.FindChild("Panel_Goods").GetComponent<UIScrollView>();
        uiWrap = transform.FindChild("Panel_Goods").GetComponent<UIMyWrapContent>();
        panel = transform.FindChild("Panel_Goods").GetComponent<UIPanel>();
        springP = transform.FindChild("Panel_Goods").GetComponent<SpringPanel>();

        uiScrollViewLog = transform.FindChild("Panel_Log").GetComponent<UIScrollView>();
        uiWrapLog = transform.FindChild("Panel_Log").GetComponent<UIMyWrapContent>();
        panelLog = transform.FindChild("Panel_Log").GetComponent<UIPanel>();
        springPLog = transform.FindChild("Panel_Log").GetComponent<SpringPanel>();
        // Both panels hold rows named Item_AucGoods0 to Item_AucGoods5. OnInitializeItem relies on
        // the same suffix to pick the array slot.
        for (int i = 0; i < 6; i++)
        {
            item_Auction[i] = transform.FindChild("Panel_Goods/Item_AucGoods" + i).GetComponent<Item_Auction>();
            item_Log[i] = transform.FindChild("Panel_Log/Item_AucGoods" + i).GetComponent<Item_Auction>();
        }

        // From here on the wrap components call back whenever a row scrolls into a new index, so
        // the callbacks must be set before any list is shown.
        uiWrap.onInitializeItem = OnInitializeItem;

        uiWrapLog.onInitializeItem = OnInitializeItemLog;

        // Runs last because it uses objClose, which is looked up above.
        InitSelect();
    }
    
    /// <summary>
    /// Clearing ShowGoodsList first stops rows from the previous mode being redrawn by a wrap
    /// callback before the new mode fills the list.
    /// </summary>
    public void Show()
    {
        Init();
        ShowGoodsList.Clear();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// If the config has no BuyInfo, it returns before filling checkListLog. CheckMarkLog then
    /// finds no match and the log check mark never appears.
    /// </summary>
    void InitSelect()
    {
        buyInfo = UnitySingleton<DataManager>.Instance.auctionConfig.BuyInfo;
        if (buyInfo == null)
            return;
        Transform tm1 = transform.FindChild("BtnList_Record");
        for (int i = 0; i < tm1.childCount; i++)
        {
            // Duplicate child names keep only the first child found.
            if (!checkListLog.ContainsKey(tm1.GetChild(i).name))
            {
                checkListLog.Add(tm1.GetChild(i).name, tm1.GetChild(i));
            }
        }
        tm1 = null;
        objClose.SetActive(false);
    }

    /// <summary>
    /// Wrap callback for goods rows. realIndex runs from 0 down to minIndex (1 - count), so
    /// Mathf.Abs turns it into a list index: with 10 goods, realIndex -9 shows ShowGoodsList[9]. If
    /// the name suffix fails to parse, the slot falls back to 0.
    /// </summary>
    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_AucGoods"))
        {
            int name = 0;
            int.TryParse(go.name.Replace("Item_AucGoods", string.Empty), out name);
            int rIndex = Mathf.Abs(realIndex);

            // Indices past the end, such as right after UpdateGoods removes an entry, hide the row
            // instead of reading out of range.
            if (rIndex > ShowGoodsList.Count - 1)
            {
                item_Auction[name].Hide();
            }
            else
            {			
				item_Auction[name].SetData(ShowGoodsList[rIndex], showType == 1);
            }
        }
    }

    /// <summary>
    /// Same mapping as OnInitializeItem, but it reads logList and passes logType.
    /// </summary>
    void OnInitializeItemLog(GameObject go, int wrapIndex, int realIndex)
    {
        if (go.name.StartsWith("Item_AucGoods"))
        {
            int name = 0;
            int.TryParse(go.name.Replace("Item_AucGoods", string.Empty), out name);
            int rIndex = Mathf.Abs(realIndex);

            if (rIndex > logList.Count - 1)
            {
                item_Log[name].Hide();
            }
            else
            {
                item_Log[name].SetData(logList[rIndex], logType);
            }
        }
    }

    /// <summary>
    /// Returns the buy view to a neutral state: filters reset, search text cleared, check mark and
    /// all category buttons hidden. No goods show until a category is applied.
    /// </summary>
    public void InitShowBuy()
    {
        InitParam();
        inputName.value = string.Empty;
        checkMark.gameObject.SetActive(false);
        labTipLog.text = string.Empty;
        for (int i = 0; i < sBtnList.Count; i++)
        {
            sBtnList[i].SetActive(false);
        }

        GoodsFrame.SetActive(true);
        LogFrame.SetActive(false);
    }

    /// <summary>
    /// Each Check* call also rewrites its selector label. Zeroing pValue and valueType means
    /// CheckShowGoodsList accepts nothing until CheckShowGoods sets a category.
    /// </summary>
    void InitParam()
    {
        CheckQuality(0);
        CheckLevel(0);
        CheckOcc(0);
        pValue = 0;
        valueType = 0;
    }

    /// <summary>
    /// Opens the buy view for one goods type. With sendMsg false, no request is sent, and the list
    /// appears only when bRefreshAucList is next raised.
    /// </summary>
    public void ShowBuy(int type, bool sendMsg = true)
    {
        Show();
        InitShowBuy();
        logList.Clear();
        buyGoodsType = type;
        // If no entry matches, curBuyType keeps whatever an earlier call set. It is null only if
        // no earlier call matched.
        for (int i = 0; i < buyInfo.buyType.Count; i++)
        {
            if (type == buyInfo.buyType[i].Type)
            {
                curBuyType = buyInfo.buyType[i];
                break;
            }
        }
        if (curBuyType == null)
            return;
        showType = 1;
        objBuy.SetActive(true);
        objSelling.SetActive(false);
        objRecord.SetActive(false);
        HideShowGoods();
        // The reply is not handled here. Goods appear once FixedUpdate sees bRefreshAucList and
        // runs UpdateGoodsList and CheckShowGoods(0).
        if(sendMsg)
            SendGoodsListMsg(type);
        checkMark.gameObject.SetActive(false);
        // Springs are disabled before the panel is moved back so the scroll view does not animate
        // toward its old offset after the category strip is reset.
        SBtnScrollView.DisableSpring();
        Panel_SBtn.transform.localPosition = new Vector3(103.4f, 269.1f, 0);
        Panel_SBtn.clipOffset = Vector2.zero;
        SBtnScrollView.ResetPosition();

        ShowSBtn();
    }

    /// <summary>
    /// Hides all pooled buttons, then re-enables and relabels one per sub-type of curBuyType,
    /// cloning item_Btn only when the pool is short. With 3 pooled and 5 needed, two clones are
    /// added.
    /// </summary>
    void ShowSBtn()
    {
        for (int i = 0; i < sBtnList.Count; i++)
        {
            sBtnList[i].SetActive(false);
        }
        checkList.Clear();
        List<AuctionBuyTypeList> buyList = new List<AuctionBuyTypeList>();
        buyList = curBuyType.myList;
        for (int i = 0; i < buyList.Count; i++)
        {
            if (i >= sBtnList.Count)
            {
                GameObject btn = GameObject.Instantiate(item_Btn);
                btn.transform.parent = grid_Btn.transform;
                btn.transform.localPosition = Vector3.zero;
                btn.transform.localScale = Vector3.one;
                sBtnList.Add(btn);
            }
            sBtnList[i].transform.FindChild("Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(buyList[i].StringID);
            // The name encodes the index that _OnClick parses back into CheckShowGoods(index), so
            // renaming breaks the mapping.
            sBtnList[i].name = "Item_Btn" + i;
            sBtnList[i].SetActive(true);
            if (!checkList.ContainsKey(sBtnList[i].name))
            {
                checkList.Add(sBtnList[i].name, sBtnList[i]);
            }
        }
        page.SetActive(buyList.Count > maxNum);
    }

    /// <summary>
    /// Stores the quality filter and updates its label. A value with no case, such as 2, is still
    /// stored as the filter but leaves the previous label text.
    /// </summary>
    void CheckQuality(int quality)
    {
        checkQuality = quality;
        switch (quality)
        {
            case 0:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531209);
                break;
            case 1:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531212);
                break;
            case 3:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531213);
                break;
            case 4:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531214);
                break;
            case 5:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531215);
                break;
            case 6:
                labQuality.text = UnitySingleton<DataManager>.Instance.GetString(531216);
                break;
        }
    }

    /// <summary>
    /// Levels 1 to 13 share one format string, with the number passed as its argument. Values
    /// outside 0 to 13 are stored but leave the label unchanged.
    /// </summary>
    void CheckLevel(int lvl)
    {
        checkLevel = lvl;
        switch (lvl)
        {
            case 0:
                labLevel.text = UnitySingleton<DataManager>.Instance.GetString(531210);
                break;
            case 1:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 1);
                break;
            case 2:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 2);
                break;
            case 3:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 3);
                break;
            case 4:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 4);
                break;
            case 5:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 5);
                break;
            case 6:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 6);
                break;
            case 7:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 7);
                break;
            case 8:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 8);
                break;
            case 9:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 9);
                break;
            case 10:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 10);
                break;
            case 11:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 11);
                break;
            case 12:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 12);
                break;
            case 13:
                labLevel.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531217), 13);
                break;
        }
    }

    /// <summary>
    /// Values outside 0 to 3 are stored as the class filter but leave the label unchanged.
    /// </summary>
    void CheckOcc(int occ)
    {
        checkOcc = occ;
        switch (occ)
        {
            case 0:
                labOcc.text = UnitySingleton<DataManager>.Instance.GetString(531211);
                break;
            case 1:
                labOcc.text = UnitySingleton<DataManager>.Instance.GetString(531218);
                break;
            case 2:
                labOcc.text = UnitySingleton<DataManager>.Instance.GetString(531219);
                break;

            case 3:
                labOcc.text = UnitySingleton<DataManager>.Instance.GetString(531220);
                break;
        }
    }

    /// <summary>
    /// An empty search only shows a tip and keeps the current list. Otherwise the text is matched
    /// as a substring of DisName inside CheckShowGoodsList, together with every other active
    /// filter.
    /// </summary>
    void SelectByName()
    {
        string value = inputName.value;
        if (string.IsNullOrEmpty(value))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150501));
            return;
        }
        CheckShowGoodsList();
    }

    /// <summary>
    /// Narrows SelectGoodsList to auctions whose display name contains the given goods' name and
    /// whose quality matches. InitParam runs before CheckQuality so the quality filter ends up
    /// equal to that goods' quality while the other filters are reset.
    /// </summary>
    public void SelectByGoods(Goods goods)
    {
        string name = goods.DisName;
        int quality = goods.GetQuality();
        InitParam();
        CheckQuality(quality);
        SelectGoodsList.Clear();
        for (int i = 0; i < AucGoodsList.Count; i++)
        {
            if (AucGoodsList[i].goods.DisName.IndexOf(name) != -1 && AucGoodsList[i].goods.GetQuality() == quality)
            {
                SelectGoodsList.Add(AucGoodsList[i]);
            }
        }
        CheckShowGoodsList();
    }

    /// <summary>
    /// Rebuilds ShowGoodsList from SelectGoodsList by applying the quality, level, class, name and
    /// category filters in turn. Any failed test skips the entry. Goods with no GoodsData are
    /// skipped, and only goods that pass the valueType comparison are added.
    /// </summary>
    void CheckShowGoodsList()
    {
        ShowGoodsList.Clear();
        string sName = inputName.value;
        for (int i = 0; i < SelectGoodsList.Count; i++)
        {
            Goods gd = SelectGoodsList[i].goods;
            if(checkQuality != 0)
            {
                if (gd.GetQuality() != checkQuality)
                    continue;
            }
            if (checkLevel != 0)
            {
                if (gd.GetStepLV() != checkLevel)
                    continue;
            }
            if (checkOcc != 0)
            {
                if (checkOcc != gd.GoodsOcc)
                    continue;
            }
            if (!string.IsNullOrEmpty(sName))
            {
                if (SelectGoodsList[i].goods.DisName.IndexOf(sName) == -1)
                    continue;
            }
            bool bAdd = false;
            GoodsData data = UnitySingleton<GoodsManager>.Instance.GetGoods(gd.OrgName);
            if(data == null)
            {
                continue;
            }
            int value = 0;

            // The compared value is EquipType for equipment and AuxType for auxiliary goods. Any
            // other type compares 0, so with valueType 1 and pValue 0 every item of that type
            // passes.
            if (curBuyType.Type == (int)EM_AUCTION_GOODS_TYPE.emType_Equipment)
            {
                value = data.EquipType;
            }
            else if (curBuyType.Type == (int)EM_AUCTION_GOODS_TYPE.emType_Auxiliary)
            {
                value = data.AuxType;
            }

            // Example: with valueType 2 and pValue 3, an EquipType of 5 passes, while 3 fails.
            if (valueType == 1)
            {
                if (value == pValue)
                {
                    bAdd = true;
                }
            }
            else if (valueType == 2)
            {
                if (value > pValue)
                {
                    bAdd = true;
                }
            }
            else if (valueType == 3)
            {
                if (value < pValue)
                {
                    bAdd = true;
                }
            }
            if (bAdd)
                ShowGoodsList.Add(SelectGoodsList[i]);

            gd = null;
        }
        // Each rebuild returns to ascending unit price, and the sort buttons below are reset to
        // match.
        SortWay = 0;
        SortType();

        // Only one button of each pair is visible: collate0 and collate2 are the ascending states
        // that a click switches to descending.
        btnSort0.gameObject.SetActive(true);
        btnSort1.gameObject.SetActive(false);
        btnSort2.gameObject.SetActive(true);
        btnSort3.gameObject.SetActive(false);
    }

    /// <summary>
    /// Selects the source list: the search result list when UIAuction.startSelect is set, otherwise
    /// the per-type list from AuctionAllList. If that type has no entry, AucGoodsList keeps its
    /// previous contents.
    /// </summary>
    void UpdateGoodsList()
    {
        if (UIAuction.startSelect)
        {
            AucGoodsList = UnitySingleton<DataManager>.Instance.AuctionGoodsList;
        }
        else
        {
            if (UnitySingleton<DataManager>.Instance.AuctionAllList.ContainsKey(buyGoodsType))
            {
                AucGoodsList = UnitySingleton<DataManager>.Instance.AuctionAllList[buyGoodsType];
            }
        }
        // A copy, so SelectByGoods can narrow the candidates without changing AucGoodsList.
        SelectGoodsList = new List<AuctionInfo>(AucGoodsList);
    }

    /// <summary>
    /// Lays out the six goods rows 105 units apart downward and sets the wrap range to realIndex 0
    /// down to 1 - count. With 10 goods, minIndex is -9. With 0 goods, minIndex is 1 and every row
    /// is hidden.
    /// </summary>
    void ShowGoods()
    {
        labTipLog.text = string.Empty;
        uiWrap.minIndex = 1 - ShowGoodsList.Count;
        // Above six entries, all rows are filled and the wrap callback supplies later entries as
        // the user scrolls. Otherwise, rows past the count are hidden.
        if (ShowGoodsList.Count > 6)
        {
            uiWrap.maxIndex = 0;
            uiWrap.minIndex = 1 - ShowGoodsList.Count;
            for (int i = 0; i < 6; i++)
            {
                item_Auction[i].SetData(ShowGoodsList[i], showType == 1);
                item_Auction[i].transform.localPosition = new Vector3(0, 0 - i * 105, 0);
            }
        }
        else
        {
            uiWrap.minIndex = 1 - ShowGoodsList.Count;
            for (int i = 0; i < 6; i++)
            {
                item_Auction[i].transform.localPosition = new Vector3(0, 0 - i * 105, 0);
                if (i >= ShowGoodsList.Count)
                {
                    item_Auction[i].Hide();
                }
                else
                {
					item_Auction[i].SetData(ShowGoodsList[i], showType == 1);
                }
            }
        }
        // The spring is turned off before ResetPosition and the panel is moved back so the view
        // snaps to the top instead of animating.
        springP.enabled = false;
        uiScrollView.ResetPosition();
        panel.transform.localPosition = new Vector3(-440.0f, 125f, 0);
        panel.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Sorts ShowGoodsList by SortWay, sets the empty-list tip, and always redraws through
    /// ShowGoods, so a sort-button click refreshes the rows as well.
    /// </summary>
    void SortType()
    {
        switch (SortWay)
        {
            case 0:
                ShowGoodsList.Sort(CompareGoods0);
                break;
            case 1:
                ShowGoodsList.Sort(CompareGoods1);
                break;
            case 2:
                ShowGoodsList.Sort(CompareGoods2);
                break;
            case 3:
                ShowGoodsList.Sort(CompareGoods3);
                break;
        }
        if(ShowGoodsList.Count == 0)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(150506);
        }
        else
        {
            labTip.text = string.Empty;
        }
        ShowGoods();
    }

    /// <summary>
    /// Cheaper unit price first. Used for SortWay 0.
    /// </summary>
    int CompareGoods0(AuctionInfo a, AuctionInfo b)
    {
        if (a.unitPrice < b.unitPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Higher unit price first. Used for SortWay 1.
    /// </summary>
    int CompareGoods1(AuctionInfo a, AuctionInfo b)
    {
        if (a.unitPrice > b.unitPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Lower TagMaxPrice first. Used for SortWay 2.
    /// </summary>
    int CompareGoods2(AuctionInfo a, AuctionInfo b)
    {
        if (a.TagMaxPrice < b.TagMaxPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Higher TagMaxPrice first. Used for SortWay 3.
    /// </summary>
    int CompareGoods3(AuctionInfo a, AuctionInfo b)
    {
        if (a.TagMaxPrice > b.TagMaxPrice)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Less remaining time first. Used only for the selling list.
    /// </summary>
    int CompareGoodsByTime(AuctionInfo a, AuctionInfo b)
    {
        if (a.lefttime < b.lefttime)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Reparents the single shared check mark under the chosen button so it scrolls with the grid.
    /// Unknown names leave the mark where it was.
    /// </summary>
    void CheckMark(string name)
    {
        if (checkList.ContainsKey(name))
        {
            checkMark.parent = checkList[name].transform;
            checkMark.localPosition = new Vector3(0, 5.1f, 0);
            checkMark.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same as CheckMark but for the log tab buttons gathered in InitSelect.
    /// </summary>
    void CheckMarkLog(string name)
    {
        if (checkListLog.ContainsKey(name))
        {
            checkMarkLog.transform.parent = checkListLog[name];
            checkMarkLog.transform.localPosition = new Vector3(0, 5.1f, 0);
            checkMarkLog.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Shows the player's own listings from a copy of AuctionSellList, sorted by time left. The buy
    /// filters and sort buttons are not applied to this list.
    /// </summary>
    public void ShowSelling()
    {
        Show();
        logList.Clear();
        ShowGoodsList = new List<AuctionInfo>(UnitySingleton<DataManager>.Instance.AuctionSellList);
        showType = 3;
        LogFrame.SetActive(false);
        GoodsFrame.SetActive(true);
        objBuy.SetActive(false);
        objSelling.SetActive(true);
        objRecord.SetActive(false);
        HideShowGoods();

        ShowGoodsList.Sort(CompareGoodsByTime);
        if (ShowGoodsList.Count == 0)
        {
            labTip.text = UnitySingleton<DataManager>.Instance.GetString(97130);
        }
        else
        {
            labTip.text = string.Empty;
        }

        // Resets the sort buttons to their ascending state. A later sort click re-sorts this list
        // by price through SortType.
        btnSort0.gameObject.SetActive(true);
        btnSort1.gameObject.SetActive(false);
        btnSort2.gameObject.SetActive(true);
        btnSort3.gameObject.SetActive(false);

        ShowGoods();
    }

    void UpdateSellingList()
    {
    }

    /// <summary>
    /// Only switches frames. Log data loads when Item_Sell or Item_Buy is clicked and arrives
    /// through the FixedUpdate log flags.
    /// </summary>
    public void ShowRecord()
    {
        Show();
        showType = 2;
        objBuy.SetActive(false);
        objSelling.SetActive(false);
        objRecord.SetActive(true);
        HideShowGoods();
        LogFrame.SetActive(true);
        GoodsFrame.SetActive(false);
    }

    /// <summary>
    /// Sorts logList oldest first and lays out the log rows like ShowGoods. The goods tip is
    /// cleared because it shares the screen with the log frame.
    /// </summary>
    void ShowLog()
    {
        if (logList.Count == 0)
        {
            labTipLog.text = UnitySingleton<DataManager>.Instance.GetString(150506);
        }
        else
        {
            labTipLog.text = string.Empty;
        }
        logList.Sort(CompareLogList);
        labTip.text = string.Empty;
        // With 8 entries, minIndex is -7, and OnInitializeItemLog maps realIndex -7 to logList[7].
        uiWrapLog.minIndex = 1 - logList.Count;
        if (logList.Count > 6)
        {
            uiWrapLog.maxIndex = 0;
            uiWrapLog.minIndex = 1 - logList.Count;
            for (int i = 0; i < 6; i++)
            {
                item_Log[i].SetData(logList[i], logType);
                item_Log[i].transform.localPosition = new Vector3(0, 0 - i * 105, 0);
            }
        }
        else
        {
            uiWrapLog.minIndex = 1 - logList.Count;
            for (int i = 0; i < 6; i++)
            {
                item_Log[i].transform.localPosition = new Vector3(0, 0 - i * 105, 0);
                if (i >= logList.Count)
                {
                    item_Log[i].Hide();
                }
                else
                {
                    item_Log[i].SetData(logList[i], logType);
                }
            }
        }
        springPLog.enabled = false;
        uiScrollViewLog.ResetPosition();
        panelLog.transform.localPosition = new Vector3(-440.0f, 125f, 0);
        panelLog.clipOffset = Vector2.zero;
    }

    /// <summary>
    /// Earlier nLogTime first.
    /// </summary>
    int CompareLogList(AuctionLogInfo a, AuctionLogInfo b)
    {
        if (a.nLogTime < b.nLogTime)
        {
            return -1;
        }
        return 1;
    }

    /// <summary>
    /// Requests the goods list for one type. The reply shows up only through bRefreshAucList in
    /// FixedUpdate.
    /// </summary>
    public void SendGoodsListMsg(int type)
    {
        MSGC2S_QUESTAUCTION quest = new MSGC2S_QUESTAUCTION();
        quest.nType = type;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
    }

    /// <summary>
    /// Ignores null entries, clicks in record mode, expired auctions and the player's own listings.
    /// Anything else opens the UIAuction tip with the price, mode and auction id.
    /// </summary>
    public void OnClickGoods(AuctionInfo info)
    {
        if (info == null || showType == 2 || info.lefttime <= 0)
            return;
        if (info.strSellerId == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
            return;

        GameObject go = UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAuction);
        UIAuction uiPanel = go.GetComponent<UIAuction>();
        uiPanel.ShowTip(info.goods, info.goods.Amount, info.TagMaxPrice, showType, 0, info.dwAuctionID);
    }

    /// <summary>
    /// Hides both row sets when switching modes so rows from the previous mode do not stay on
    /// screen.
    /// </summary>
    void HideShowGoods()
    {
        for(int i = 0; i < 6; i ++)
        {
            item_Log[i].gameObject.SetActive(false);
            item_Auction[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Removes the auction with this id from each list, first match only. The three lists are
    /// separate objects, except that AucGoodsList may be DataManager's own list.
    /// </summary>
    public void UpdateGoods(uint id)
    {
        for (int i = 0; i < AucGoodsList.Count; i++)
        {
            if (AucGoodsList[i].dwAuctionID == id)
            {
                AucGoodsList.RemoveAt(i);
                break;
            }
        }
        for (int i = 0; i < SelectGoodsList.Count; i++)
        {
            if (SelectGoodsList[i].dwAuctionID == id)
            {
                SelectGoodsList.RemoveAt(i);
                break;
            }
        }
        for(int i = 0; i < ShowGoodsList.Count; i ++)
        {
            if(ShowGoodsList[i].dwAuctionID == id)
            {
                ShowGoodsList.RemoveAt(i);
                // Shrinks the wrap range by one to match the shorter list, e.g. minIndex -9
                // becomes -8 when 10 goods drop to 9, then forces the visible rows to refresh.
                uiWrap.minIndex += 1;
                uiWrap.WrapContentForce();
                uiWrap.onInitializeItem = OnInitializeItem;
                break;
            }
        }
    }

    /// <summary>
    /// Applies the sub-type button at index from curBuyType: it sets the category filter, moves the
    /// check mark and refilters. An out-of-range index changes nothing.
    /// </summary>
    void CheckShowGoods(int index)
    {
        List<AuctionBuyTypeList> buyList = new List<AuctionBuyTypeList>();
        buyList = curBuyType.myList;
        if (index >= buyList.Count)
            return;
        pValue = buyList[index].Type;
        valueType = buyList[index].ValueType;
        CheckMark("Item_Btn" + index);
        CheckShowGoodsList();

        // Stage and class selectors appear only for equipment. Hiding them does not clear
        // checkLevel or checkOcc, so earlier choices keep filtering.
        if(curBuyType.Type == (int)EM_AUCTION_GOODS_TYPE.emType_Equipment)
        {
            btnChoseStage.SetActive(true);
            btnChoseOcc.SetActive(true);
        }
        else
        {
            btnChoseStage.SetActive(false);
            btnChoseOcc.SetActive(false);
        }
    }

    /// <summary>
    /// Dispatches clicks by object name. Prefixed names carry a numeric suffix read with int.Parse,
    /// which throws if the suffix is not a number.
    /// </summary>
    public void _OnClick(string name)
	{
		if (name.StartsWith("Item_Btn"))
		{
			int nIndex = int.Parse(name.Replace("Item_Btn", string.Empty));
			// Any open filter dropdown is closed before the new category is applied.
			Close0();
			CheckShowGoods(nIndex);
		}
		else if (name.StartsWith("Btn_Q"))
		{
			// Choosing a quality closes its dropdown, restores the arrow sprite and refilters with
			// the new value.
			int nIndex = int.Parse(name.Replace("Btn_Q", string.Empty));
			btn_ListQuality.SetActive(false);
			sprQuality.flip = UIBasicSprite.Flip.Nothing;
			objClose.SetActive(false);
			CheckQuality(nIndex);
			CheckShowGoodsList();
		}
		else if (name.StartsWith("Btn_S"))
		{
			int nIndex = int.Parse(name.Replace("Btn_S", string.Empty));
			btn_ListLevel.SetActive(false);
			sprLevel.flip = UIBasicSprite.Flip.Nothing;
			objClose.SetActive(false);
			CheckLevel(nIndex);
			CheckShowGoodsList();
		}
		else if (name.StartsWith("Btn_O"))
		{
			int nIndex = int.Parse(name.Replace("Btn_O", string.Empty));
			btn_ListOcc.SetActive(false);
			sprOcc.flip = UIBasicSprite.Flip.Nothing;
			objClose.SetActive(false);
			CheckOcc(nIndex);
			CheckShowGoodsList();
		}
		else
		{
			switch (name)
			{
				// Opening a dropdown flips its arrow and shows objClose, whose click calls Close0
				// to shut every dropdown.
				case "ItemChoseQuality":
				{
											 btn_ListQuality.SetActive(true);
											 sprQuality.flip = UIBasicSprite.Flip.Horizontally;
											 objClose.SetActive(true);
				}
					break;
				case "ItemChoseStage":
				{
											btn_ListLevel.SetActive(true);
											sprLevel.flip = UIBasicSprite.Flip.Horizontally;
											objClose.SetActive(true);
				}
					break;
				case "ItemChoseOcc":
				{
											 btn_ListOcc.SetActive(true);
											 sprOcc.flip = UIBasicSprite.Flip.Horizontally;
											 objClose.SetActive(true);
				}
					break;
				case "Btn_Chazhao":
				{
											SelectByName();
				}
					break;
				case "Close0":
				{
											Close0();
				}							   
					break;
				case "Item_Sell":
				{
											// Only one log request can be pending. bWaitSendMsg is
											// cleared in FixedUpdate when either log flag arrives.
											if (bWaitSendMsg)
											{
												UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
												return;
											}
											bWaitSendMsg = true;

											MSGC2S_LOGAUCTION quest = new MSGC2S_LOGAUCTION();
											// nType 0 requests the sell log, and the matching
											// refresh flag is bRefreshLogSell.
											quest.nType = 0;
											UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
				}
					break;
				case "Item_Buy":
				{
											   if (bWaitSendMsg)
											   {
												   UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150553));
												   return;
											   }
											   bWaitSendMsg = true;

											   MSGC2S_LOGAUCTION quest = new MSGC2S_LOGAUCTION();
											   // nType 1 requests the buy log, and the matching
											   // refresh flag is bRefreshLogBuy.
											   quest.nType = 1;
											   UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(quest));
				}
					break;
				case "Btn_collate0":
				{
				   // collate0 is shown in the ascending unit-price state, so a click switches to
				   // descending and swaps in collate1.
				   SortWay = 1;
				   SortType();
				   btnSort0.gameObject.SetActive(false);
				   btnSort1.gameObject.SetActive(true);
				}
					break;
				case "Btn_collate1":
				{
					   SortWay = 0;
					   SortType();
					   btnSort0.gameObject.SetActive(true);
					   btnSort1.gameObject.SetActive(false);
				}
					break;
				case "Btn_collate2":
				{
					   // collate2 is the ascending TagMaxPrice state, so a click switches to
					   // descending (SortWay 3) and swaps in collate3.
					   SortWay = 3;
					   SortType();
					   btnSort2.gameObject.SetActive(false);
					   btnSort3.gameObject.SetActive(true);
				}
					break;
				case "Btn_collate3":
				{
					   SortWay = 2;
					   SortType();
					   btnSort2.gameObject.SetActive(true);
					   btnSort3.gameObject.SetActive(false);
				}
					break;
			}
		}
	}

    /// <summary>
    /// Closes all three filter dropdowns together, resets their arrow sprites and hides the close
    /// overlay.
    /// </summary>
    void Close0()
    {
        btn_ListQuality.SetActive(false);
        sprQuality.flip = UIBasicSprite.Flip.Nothing;
        btn_ListLevel.SetActive(false);
        sprLevel.flip = UIBasicSprite.Flip.Nothing;
        btn_ListOcc.SetActive(false);
        sprOcc.flip = UIBasicSprite.Flip.Nothing;
        objClose.SetActive(false);
    }

    /// <summary>
    /// Polls the static refresh flags once per fixed step so the list work runs on this component.
    /// </summary>
    void FixedUpdate()
    {
        if (bRefreshAucList)
        {
            // UpdateGoodsList must run first so CheckShowGoods(0) filters the new list, with the
            // first sub-type button selected by default.
            UpdateGoodsList();
            CheckShowGoods(0);
            bRefreshAucList = false;
        }
        if(bRefreshLogSell)
        {
            bRefreshLogSell = false;
            bWaitSendMsg = false;
            // Both log flags copy the same AuctionLogList. The flag that fired decides which tab
            // is marked and which logType the rows receive.
            logList = new List<AuctionLogInfo>(UnitySingleton<DataManager>.Instance.AuctionLogList);
            CheckMarkLog("Item_Sell");
            logType = 0;
            ShowLog();
        }
        if (bRefreshLogBuy)
        {
            bRefreshLogBuy = false;
            bWaitSendMsg = false;
            logList = new List<AuctionLogInfo>(UnitySingleton<DataManager>.Instance.AuctionLogList);
            CheckMarkLog("Item_Buy");
            logType = 1;
            ShowLog();
        }
    }
}
