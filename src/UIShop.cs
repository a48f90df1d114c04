/*
 * Runs the shop window. Server data is placed in static fields (ShopData, ChangeDataMsg,
 * wantShowGood and the refresh flags), and FixedUpdate applies them on the next tick. Show builds
 * the shop tags once, then lays goods out two per row across a pool of five Item_ShopB rows that
 * UIMyWrapContent recycles when there are more rows. The right panel tracks the selected goods,
 * quantity, cost and whether the player can afford it. Buying goes through a confirmation tip
 * whose callback SureBuy sends MSGC2S_SHOPBUY. Tag clicks and SetGoWayInfo request a shop with
 * MSGC2S_SHOPOPEN.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class UIShop : UIWindow
{
    /// <summary>
    /// Size of the pool of row items reused for the goods list.
    /// </summary>
    private const int MaxItemNum = 5;

    /// <summary>
    /// Cleared in Hide, so a later Show without fresh data hides the window again.
    /// </summary>
    public static MSGS2C_SHOPOPEN ShopData = null;
    public static MSGS2C_GOODSCANBUYNUMCHANGE ChangeDataMsg = null;
    public static ShopGoods wantShowGood = null;
    public static bool bRefreshData = false;
    /// <summary>
    /// Each static flag or message is applied once in FixedUpdate and then reset.
    /// </summary>
    public static bool bRefreshCurGood = false;

    private List<ItemShopTag> itemTags = new List<ItemShopTag>(); //左侧的tag标签列表
    private List<ShopGoods> showList = new List<ShopGoods>();
    private UIInput inputNum = null;
    private UILabel labCost = null;
    private UISprite sprCurrency = null;
    private Item_ShopB[] items = new Item_ShopB[MaxItemNum];
    private bool bInit = false;
    private int curShowShopID;
    private Transform tranTag = null;
    private Transform tranTagSmall = null;
    private UIScrollView panelView = null;

    private int OneLineCount = 2; //每行放几个
    private int MaxItemLine = 0;//最多多少行

    private UIMyWrapContent myWrap = null;
    private SpringPanel springP = null;

    //购买数量与其它信息
    private int maxCanBuy = 0;
    private int curBuyNum = 0;
    private int CostCurrency = 0;
    private int CurOneCost = 0;
    private int currencyType = 0;
    private bool CurrencyCanBuy = false;
    private uint CurCurrencyNum = 0;

    //当前选中的目标
    private ShopGoods CurSelectGoods = null;
    private byte CurSelectIdx = 0;
    private uint CurSelectGoodIndex = 0;

    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;

        tranTag = transform.FindChild("Checkmark");
        tranTagSmall = transform.FindChild("CheckSmallTag");

        inputNum = transform.FindChild("ObjShop/Item_UseNum/InputNum").GetComponent<UIInput>();
        labCost = transform.FindChild("ObjShop/Item_UseNum/LabCost").GetComponent<UILabel>();
        sprCurrency = transform.FindChild("ObjShop/Item_UseNum/sprCurrency").GetComponent<UISprite>();
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // InitThis runs before the callback is hooked, and the five pooled rows are looked up
        // afterwards.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < UIShop.MaxItemNum; i++)
        {
            // Rows are named Item_Shop_B_1 to Item_Shop_B_5. OnInitializeItem parses this suffix
            // to find the array slot.
            items[i] = myWrap.transform.FindChild("Item_Shop_B_" + (i + 1)).GetComponent<Item_ShopB>();
        }
    }

    public override void Hide()
    {
        ShopData = null;
        base.Hide();
    }

    public override void Show()
    {
        // With no shop data, or num of 0 or less, the window closes instead of showing.
        if (ShopData == null || ShopData.num <= 0)
        {
            Hide();
            return;
        }

        base.Show();

        InitComponent();        

        // SetTagData appends to itemTags and clones the template for every tag after the first, so
        // it runs only while no tags have been built yet.
        if (itemTags.Count == 0)
            SetTagData();

        ShowCurShopData();
    }

    void ShowCurShopData()
    {
        UnitySingleton<UIManager>.Instance.SetCurrency(0, ShopData.lMainPriceType1);
        UnitySingleton<UIManager>.Instance.SetCurrency(1, ShopData.lMainPriceType2);

        CheckTheShop(ShopData.nShopID);

        showList.Clear();
        if (ShopData.goods != null)
        {
            for (int i = 0; i < ShopData.goods.Length; i++)
            {
                showList.Add(ShopData.goods[i]);
            }
        }

        // Rows round up: 5 goods at 2 per row give 3 rows, 4 goods give 2.
        MaxItemLine = showList.Count % OneLineCount == 0 ? showList.Count / OneLineCount : showList.Count / OneLineCount + 1;

        ShowUIListData();

        //默认选中第一个，如果没有就显示为空
        if (showList.Count > 0)
            SelectShopItem(showList[0]);

        SetItemsCheck();
    }

    public void CheckTheShop(int sID)
    {
        for (int i = 0; i < itemTags.Count; i++)
        {
            // The first tag that accepts the shop ID takes the check marks. If none does, both
            // marks are hidden.
            if (itemTags[i].SetCheck(sID, tranTag, tranTagSmall))
                return;
        }
        tranTag.gameObject.SetActive(false);
        tranTagSmall.gameObject.SetActive(false);
    }

    public void SetTagData()
    {
        UITable table = transform.FindChild("Toggle").GetComponent<UITable>();
        ItemShopTag tagItem = table.transform.FindChild("ToggleBuy1").GetComponent<ItemShopTag>();
        List<MyShopTagF> shopTagList = UnitySingleton<DataManager>.Instance.shopTagConfig.mShopTF;
        for (int i = 0; i < shopTagList.Count; i++)
        {
            ItemShopTag t;
            if (i == 0)
            {
                t = tagItem;
            }
            else
            {
                // Tags after the first are clones of the template. Their names carry the index and
                // shop ID that _OnClick later reads.
                t = GameObject.Instantiate(tagItem);
            }

            t.transform.name = "ToggleBuy_" + shopTagList[i].index.ToString() + "_" + shopTagList[i].shopID.ToString();
            t.transform.parent = table.transform;
            t.transform.localScale = Vector3.one;
            t.SetData(shopTagList[i]);
            itemTags.Add(t);
        }  
        table.Reposition();      
    }

    void RefreshAllItem()
    {
        for (int i = 0; i < UIShop.MaxItemNum; i++)
        {
            items[i].UpdateNum();
        }
    }

    /**初始化UI列表*/
    void ShowUIListData()
    {
        // With more rows than pooled items, recycling is enabled. minIndex = 1 - MaxItemLine, so 8
        // rows give -7, and items are stacked at -itemSize * i.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - MaxItemLine;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                SetItemData(i, i);
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
            }

            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - MaxItemLine;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                // With five rows or fewer, items beyond the last row are hidden and the rest
                // filled directly.
                if (i >= MaxItemLine)
                {
                    items[i].Hide();
                    continue;
                }
                else
                {
                    SetItemData(i, i);
                }
            }

            panelView.ResetPosition();
        }
    }

    /**设置具体某一个ITEM的数据*/
    void SetItemData(int itemPos, int LinePos)
    {
        List<ShopGoods> tempGoods = new List<ShopGoods>();
        // Gathers up to four consecutive goods starting at OneLineCount * LinePos, stopping at the
        // end of showList.
        for (int i = 0; i < 4; i++)
        {
            if ((OneLineCount * LinePos + i) < showList.Count)
                tempGoods.Add(showList[OneLineCount * LinePos + i]);
        }

        // The current selection is passed along so the row can mark the selected goods.
        items[itemPos].SetData(tempGoods,CurSelectIdx, CurSelectGoodIndex);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling is only handled once initialized and when the list has more rows than the
        // pool.
        if (MaxItemLine <= UIShop.MaxItemNum || !bInit)
            return;

		if( go.name.StartsWith( "Item_Shop_B_" ) )
		{
            int index = 0;
			int.TryParse(go.name.Replace( "Item_Shop_B_", string.Empty ), out index );

			// A positive realIndex hides the row. Otherwise the row number is |realIndex|: -6
			// fills row 6, but only if that row exists.
			if( realIndex > 0 )
			{
			    items[index - 1].gameObject.SetActive( false );
				return;
            }

            int RealRow = Mathf.Abs(realIndex);
            if (MaxItemLine > RealRow)
            {
                SetItemData(index - 1, RealRow);
            }
        }      
    }

    /**更改某个道具的数量*/
    public void UpdateShopItem(byte uIndex, uint goodIndex, int amoutNum)
    {
        for (int i = 0; i < showList.Count; i++)
        {
            // The first goods matching both lIdx and dwGoodsIndex takes the new count. The change
            // is then sent to every row, and the selection is forced to refresh so limits are
            // recomputed.
            if (showList[i].lIdx == uIndex && showList[i].dwGoodsIndex == goodIndex)
            {
                showList[i].nNum = amoutNum;
                break;
            }
        }

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].UpdateData(uIndex, goodIndex, amoutNum);
        }

        SelectShopItem(CurSelectGoods, true);
    }

    #region 右侧区域
    public void OnBuyNumChange()
    {
        int cNum = 0;
        // Non-numeric input parses as 0, which _SetBuyNum raises to 1, or keeps at 0 when nothing
        // can be bought.
        int.TryParse(inputNum.value, out cNum);
        _SetBuyNum(cNum);
    }

    /**真正设置购买的数量*/
    void _SetBuyNum(int cNum)
    {
        // Clamping example: with maxCanBuy 3, typing 7 gives 3 and typing 0 gives 1. The cost is
        // the unit price times the count, shown in red when the currency held is short.
        if (cNum > maxCanBuy)
            cNum = maxCanBuy;
        if (cNum <= 0)
            cNum = maxCanBuy == 0 ? 0 : 1;
        curBuyNum = cNum;
        inputNum.value = cNum.ToString();
        CostCurrency  = CurOneCost * curBuyNum;
        labCost.text = CostCurrency.ToString();
        labCost.color = CurCurrencyNum < CostCurrency ? Color.red : Color.white;
        // Buying is allowed only with enough currency and at least one item available.
        CurrencyCanBuy = (CurCurrencyNum >= CostCurrency) && maxCanBuy > 0;
    }

    /**设置物品选中*/
    void SetItemsCheck()
    {
        for (int i = 0; i < UIShop.MaxItemNum; i++)
        {
            items[i].JudgeCheck(CurSelectIdx, CurSelectGoodIndex);
        }
    }

    /**设置选中的的商品*/
    public void SelectShopItem(ShopGoods sp, bool forceShow = false)
    {
        if (sp == null)
            return;
        // Reselecting the same object without forceShow keeps the quantity already entered.
        if (CurSelectGoods == sp && !forceShow)
            return;

        CurSelectGoods = sp;
        // An nNum of -1 means unlimited and is capped at 999. An nNum of 0 starts the quantity at
        // 0.
        maxCanBuy = CurSelectGoods.nNum != -1 ? CurSelectGoods.nNum : 999;
        curBuyNum = CurSelectGoods.nNum == 0 ? 0 : 1;        
        CurSelectGoodIndex = sp.dwGoodsIndex ;
        CurSelectIdx = sp.lIdx;
        CurOneCost = (int)CurSelectGoods.dwPrice;
        CostCurrency = curBuyNum * CurOneCost;
        labCost.text = CostCurrency.ToString();
        currencyType = CurSelectGoods.lPriceType;
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(currencyType);
        // The currency held is read at selection time. Affordability is then only recomputed on a
        // new selection or a quantity change.
        CurCurrencyNum = GameCurrency.GetCurrency((EMoneyList)currencyType);
        labCost.color = CurCurrencyNum < CostCurrency ? Color.red : Color.white;
        CurrencyCanBuy = (CurCurrencyNum >= CostCurrency) && maxCanBuy > 0;
        inputNum.value = curBuyNum.ToString();

        SetItemsCheck();
    }
    #endregion

    //确认购买的时候回调
    void SureBuy(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (messageType == MessageDisposType.SHOP_BUY)
        {
            // Only the OK button of a SHOP_BUY message sends the purchase, for curBuyNum units of
            // the selected goods.
            if(Event == EBtnType.OK)
            {
                MSGC2S_SHOPBUY buyMsg = new MSGC2S_SHOPBUY();
                buyMsg.nShopID = ShopData.nShopID;
                buyMsg.ucIdx = CurSelectGoods.lIdx;
                buyMsg.dwIdx = CurSelectGoods.dwGoodsIndex;
                buyMsg.unAmount = (uint)curBuyNum;
                buyMsg.andUse = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(buyMsg)); 
            }
        }
    }

    #region 点击事件
    public void _OnClick(string btnName)
    {  
        if (btnName.StartsWith("ToggleBuy_") || btnName.StartsWith("TS_"))
        {//点击了左侧UITAB
            // Tag names such as ToggleBuy_index_shopID split into three parts, and the third is
            // the shop ID. The server's answer comes back through ShopData.
            string[] tempStr = btnName.Split('_');
            if (tempStr.Length == 3)
            {
                curShowShopID = int.Parse(tempStr[2]);
                MSGC2S_SHOPOPEN openShop = new MSGC2S_SHOPOPEN();
                openShop.nShopID = curShowShopID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(openShop));                
            }
        }

        switch (btnName)
        {          
            // Both buttons go through _SetBuyNum so clamping applies. Subtracting from 1 gives 0,
            // which is raised back to 1.
            case "Btn_SubNum": _SetBuyNum(curBuyNum - 1); break;//移除购买数目
            case "Btn_AddNum": _SetBuyNum(curBuyNum + 1); break;//添加购买数目
            case "btn_Buy":
                {                  
                    if (!CurrencyCanBuy)//检查购买条件
                    {                        
                        // Failure tips come in order: no stock when maxCanBuy is 0, then a gold
                        // message, then the currency-goods tip for other currencies.
                        if (maxCanBuy == 0)
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100136));
                        else
                        {
                            if (currencyType == (int)EMoneyList.eMONEY_GOLD)
                                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199000));
                            else
                            {                                
                                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(currencyType));
                            }
                        }

                        return;
                    }

                    string wantBuyName = UnitySingleton<GoodsManager>.Instance.GetGoodsName(CurSelectGoodIndex);
                    string rightStr = UnitySingleton<DataManager>.Instance.GetString(100135);
                    string costStr = CostCurrency.ToString() + GameCurrency.GetCurrencyName(currencyType);
                    // The confirmation shows the cost with its currency name, the total count
                    // curBuyNum * buyNum (3 purchases of a 10-pack show 30), and the goods name.
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(rightStr, costStr, curBuyNum * CurSelectGoods.buyNum, wantBuyName), MessageDisposType.SHOP_BUY, SureBuy);

                    return;
                }//点击购买
            case "btn_Close": Hide(); break;//关闭
        }
    }
    #endregion

    private void FixedUpdate()
    {
        if (bRefreshData)
        {
            bRefreshData = false;
            // New shop data is only shown when it matches the shop ID last requested by a tag
            // click.
            if (curShowShopID == ShopData.nShopID)
                ShowCurShopData();
        }

        if (wantShowGood != null)
        {
            // A goods requested from outside is selected once and the request cleared.
            SelectShopItem(wantShowGood);

            wantShowGood = null;
        }

        if (ChangeDataMsg != null)
        {
            // A stock-change message is applied once and then dropped.
            UpdateShopItem(ChangeDataMsg.ucIndex, ChangeDataMsg.unGoodIndex, ChangeDataMsg.nGoodsCanBuyNum);
            ChangeDataMsg = null;
        }

        if (bRefreshCurGood)
        {
            bRefreshCurGood = false;
            // Forces the current selection to recompute cost and affordability, for example after
            // the currency held changes.
            SelectShopItem(CurSelectGoods, true);
        }
    }

    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        // Sends the same open request as a tag click, using gwInfo.SpecialType as the shop ID.
        MSGC2S_SHOPOPEN openShop = new MSGC2S_SHOPOPEN();
        openShop.nShopID = gwInfo.SpecialType;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(openShop));  
    }
}
