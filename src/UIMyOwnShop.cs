/*
 * A shop window that shows the goods in the static ShopData message through five recycled
 * Item_Shop rows. It tracks one selected entry and a buy quantity, and sends a purchase request
 * once the player confirms. ShopData, upShop and bRefreshData are public static handoff fields
 * that FixedUpdate polls to rebuild the list or update one entry's remaining count. SelectShopItem
 * sets the selection state (shop idx, goods index, unit price, max count, currency), and
 * _SetBuyNum, the buy button and SureBuy read it.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMyOwnShop : MonoBehaviour
{
    const int MaxItemNum = 5;
    UIInput inputNum;      //修改数量
    UILabel labCost;
    UISprite sprCurrency;
    bool bInit = false;

    UIScrollView panelView;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    
    private List<ShopGoods> showList = new List<ShopGoods>();
    Item_Shop[] items = new Item_Shop[MaxItemNum];
    /// <summary>
    /// -1 means nothing is selected yet. It holds the selected row's iPos, which click handling
    /// compares and the buy button uses as an index into showList.
    /// </summary>
    private int curSelectID = -1;
    GameObject objUp;
    GameObject objDown;
    /// <summary>
    /// Reset to 0 on each rebuild and added to the panel's y in ChangeUpDownState.
    /// </summary>
    float UpItemMove = 0;

    //要购买的数量
    int maxCanBuy = 0;
    int curBuyNum = 0;
    uint CostCurrency = 0;    //花费
    uint CurOneCost = 0;
    int currencyType = 0;      //购买方式
    /// <summary>
    /// Gates the buy button: true only when the cost is affordable and maxCanBuy is above zero.
    /// </summary>
    bool CurrencyCanBuy = false;
    uint CurCurrencyNum = 0;

    /// <summary>
    /// Cleared by Hide, so a later Show without new data shows an empty list.
    /// </summary>
    public static MSGS2C_SHOPOPEN ShopData = null;
    public static MSGS2C_GOODSCANBUYNUMCHANGE upShop = null;
    public static bool bRefreshData = false;

    private byte curSelectShopIdx = 0;

    private uint curSelectShopGoodsIndex = 0; //要购买商品下标

    private void InitComponent()
    {
        if (bInit == true)
        {
            return;
        }
        
        bInit = true;
        inputNum = transform.FindChild("ObjShop/Item_UseNum/InputNum").GetComponent<UIInput>();
        labCost = transform.FindChild("ObjShop/Item_UseNum/LabCost").GetComponent<UILabel>();
        sprCurrency = transform.FindChild("ObjShop/Item_UseNum/sprCurrency").GetComponent<UISprite>();
        
        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.transform.FindChild("wrap").GetComponent<UIMyWrapContent>();
        // The wrap is initialised and given OnInitializeItem as its callback, which refills rows
        // as they scroll into view.
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = panelView.GetComponent<SpringPanel>();
        
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("ItemShop" + (i + 1).ToString()).GetComponent<Item_Shop>();
        }

        objUp = transform.FindChild("objUp").gameObject;
        objDown = transform.FindChild("objDown").gameObject;
    }
    
    /// <summary>
    /// 非窗口模式隐藏界面
    /// </summary>
    public void Hide()
    {
        ShopData = null;

        gameObject.SetActive(false);
    }

    public void Show()
    {       
        InitComponent();
        ShowCurShopData();
        gameObject.SetActive(true);
    }

    void ShowCurShopData()
    {
        showList.Clear();

        // A null message or null goods array leaves the list empty.
        if (ShopData != null && ShopData.goods != null)
        {
            for (int i = 0; i < ShopData.goods.Length; i++)
            {
                showList.Add(ShopData.goods[i]);
            }
        }

        ShowUIListData();
        // The first row is selected after the rows are filled, because SelectShopItem reads
        // items[0].shopGoodData; on an empty list it returns at once.
        SelectShopItem(0);
        SetItemsCheck();
    }
    /// <summary>
    /// 刷新已展示列表物品
    /// </summary>
    void RefreshAllItem()
    {
        for (int i = 0; i < MaxItemNum;i++ )
        {
            items[i].UpdateNum();
        }
    }

    void ShowUIListData()
    {
        UpItemMove = 0;
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            // With more than five goods the wrap range runs from 0 down to 1-Count, e.g. 8 goods
            // give -7 to 0, and only the down arrow shows at first.
            myWrap.minIndex = 1 - showList.Count;
            objDown.SetActive(true);
            objUp.SetActive(false);
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                // Rows are placed 130 units apart going down.
                items[i].transform.localPosition = new Vector3(0, -130 * i, 0);
                items[i].SetData(showList[i], i, curSelectShopIdx, curSelectShopGoodsIndex);
            }
            panelView.ResetPosition();
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;

            // The arrows are switched off only when there are fewer than five goods; with exactly
            // five they keep their state until ChangeUpDownState sets them.
            if (showList.Count < MaxItemNum)
            {
                objDown.SetActive(false);
                objUp.SetActive(false);
            }
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -130 * i, 0);

                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], i, curSelectShopIdx, curSelectShopGoodsIndex);
                }
            }
            panelView.ResetPosition();
        }
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling only applies when there are more goods than rows.
        if (showList.Count < MaxItemNum + 1)
        {
            return;
        }

        if (bInit == false)
        {
            return;
        }

        if (go.name.StartsWith("ItemShop"))
        {
            int itemi = 0;
            int.TryParse(go.name.Replace("ItemShop", string.Empty), out itemi);

            int trueIndex = realIndex;
            // A positive realIndex lies above the first entry, so the row is hidden. Otherwise
            // entry -realIndex is loaded if it exists, so "ItemShop2" at realIndex -6 shows
            // showList[6].
            if (trueIndex > 0)
            {
                items[itemi - 1].gameObject.SetActive(false);
            }
            else
            {
                int LineIndex = Mathf.Abs(trueIndex);
                if (showList.Count > LineIndex)
                {
                    items[itemi - 1].SetData(showList[LineIndex], LineIndex, curSelectShopIdx, curSelectShopGoodsIndex);
                }
            }
        }
    }

    void ChangeUpDownState()
    {
        if (bInit == true)
        {
            if (showList.Count >= MaxItemNum)
            {
                // The arrows are updated every fifth frame. The up arrow shows once the scroll
                // passes 60; the down arrow shows while the scroll is below 20 +
                // (Count-5+1)*itemSize, e.g. 540 for 8 goods if itemSize were 130.
                if (Time.frameCount % 5 == 0)
                {
                    objUp.SetActive(panelView.transform.localPosition.y + UpItemMove > 60);
                    objDown.SetActive(panelView.transform.localPosition.y + UpItemMove < (20 + (showList.Count - MaxItemNum + 1) * myWrap.itemSize));
                }
            }
        }
    }

    public void UpdateShopItem(int uIndex, int goodIndex, int amoutNum)
    {
        // Only the five displayed rows are searched. A row matching both shop idx and goods index
        // gets the new count and is reselected, so maxCanBuy and the cost follow the new count.
        for (int i = 0; i < items.Length; i++)
        {
            if (items[i].shopGoodData.lIdx == uIndex && items[i].shopGoodData.dwGoodsIndex == goodIndex)
            {
                items[i].shopGoodData.nNum = amoutNum;
                items[i].UpdateNum();
                SelectShopItem(i);
            }
        }
    }

    public void OnBuyNumChange()
    {
        int enteredCount = 0;
        // Non-numeric input parses to 0, which _SetBuyNum then turns into 1, or into 0 when
        // nothing can be bought.
        int.TryParse(inputNum.value, out enteredCount);
        _SetBuyNum(enteredCount);
    }

    void _SetBuyNum(int cNum)
    {
        // The count is clamped to 1..maxCanBuy, or to 0 when maxCanBuy is 0. With max 3, an input
        // of 5 becomes 3 and -2 becomes 1.
        if (cNum > maxCanBuy)
        {
            cNum = maxCanBuy;
        }
        if (cNum <= 0)
        {
            if (maxCanBuy == 0)
            {
                cNum = 0;
            }
            else
            {
                cNum = 1;
            }
        }
        curBuyNum = cNum;
        inputNum.value = cNum.ToString();
        // The total is the unit price times the count, shown red when the player's currency is
        // below it.
        CostCurrency = (uint)(CurOneCost * curBuyNum);
        labCost.text = CostCurrency.ToString();
        if (CurCurrencyNum < CostCurrency)
        {
            labCost.color = Color.red;
        }
        else
        {
            labCost.color = Color.white;
        }
        CurrencyCanBuy = (CurCurrencyNum >= CostCurrency) && maxCanBuy > 0;
    }

    private void SetItemsCheck()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].JudgeCheck(curSelectShopIdx, curSelectShopGoodsIndex);
        }
    }

    //选择物品
    void SelectShopItem(int pos)
    {
        if (pos >= items.Length || showList.Count == 0)
        {
            return;
        }       

        curSelectID = items[pos].iPos;
        // An nNum of -1 means no limit and becomes 999; 0 makes the starting count 0, otherwise it
        // starts at 1.
        maxCanBuy = items[pos].shopGoodData.nNum != -1 ? items[pos].shopGoodData.nNum : 999;
        curBuyNum = items[pos].shopGoodData.nNum == 0 ? 0 : 1;
        CurOneCost = items[pos].shopGoodData.dwPrice;
        CostCurrency = (uint)(curBuyNum * CurOneCost);
        labCost.text = CostCurrency.ToString();
        currencyType = items[pos].shopGoodData.lPriceType;
        sprCurrency.spriteName = GameCurrency.GetCurrencyIcon(currencyType);
        // The player's balance is read once per selection, and _SetBuyNum compares against this
        // cached value.
        CurCurrencyNum = GameCurrency.GetCurrency((EMoneyList)currencyType);
        if (CurCurrencyNum < CostCurrency)
        {
            labCost.color = Color.red;
        }
        else
        {
            labCost.color = Color.white;
        }
        CurrencyCanBuy = (CurCurrencyNum >= CostCurrency) && maxCanBuy > 0;
        inputNum.value = curBuyNum.ToString();
        // Stored so that Buy and the row check marks refer to the selected entry.
        curSelectShopIdx = items[pos].shopGoodData.lIdx;
        curSelectShopGoodsIndex = items[pos].shopGoodData.dwGoodsIndex;
        SetItemsCheck();
    }

    void SureBuy(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only a confirmed SHOP_BUY dialog sends a request, using the selection as it stands when
        // OK is pressed.
        if (messageType == MessageDisposType.SHOP_BUY)
        {
            if (Event == EBtnType.OK)
            {
                Buy(ShopData.nShopID, curSelectShopIdx, curSelectShopGoodsIndex, curBuyNum);
            }
        }
    }

    /// <summary>
    /// Builds the buy message from the shop ID, entry idx, goods index and amount, with use
    /// defaulting to 0, then serializes it and sends it on the game connection.
    /// </summary>
    public static void Buy(int shopid,byte shopidx,uint goodindex,int num,uint use = 0)
    {
        MSGC2S_SHOPBUY msg = new MSGC2S_SHOPBUY();
        msg.nShopID = shopid;
        msg.ucIdx = shopidx;
        msg.dwIdx = goodindex;
        msg.unAmount = (uint)num;
        msg.andUse = use;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("ItemShop"))
        {
            int i = 0;
            int.TryParse(btnName.Replace("ItemShop", string.Empty), out i);
            // "ItemShop3" maps to items[2]. Clicking the row that is already selected is ignored,
            // so the entered count is kept.
            if (items[i - 1].iPos == curSelectID)
            {
                return;
            }
            SelectShopItem(i - 1);  
            return;
        }

        switch (btnName)
        {
            case "Btn_SubNum":
                _SetBuyNum(curBuyNum - 1);
                break;
            case "Btn_AddNum":
                _SetBuyNum(curBuyNum + 1);
                break;
            case "btn_Buy":
                // When the purchase is blocked, the reason shown is: nothing left to buy, then
                // currency type 7, otherwise a missing-goods tip for the currency's goods index.
                if (CurrencyCanBuy == false)
                {
                    if (maxCanBuy == 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100136));
                    }
                    else if (currencyType == 7)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199000));
                    }
                    else
                    {
                        UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(currencyType));
                    }
                    return;
                }
                string curGoodsName = UnitySingleton<GoodsManager>.Instance.GetGoodsName(showList[curSelectID].dwGoodsIndex, true);

                string tipStr = UnitySingleton<DataManager>.Instance.GetString(100135);
                string costCurr = CostCurrency.ToString() + GameCurrency.GetCurrencyName(currencyType);
                // The confirm text gets the cost with the currency name, the quantity as the
                // entry's buyNum times the count, and the goods name; SureBuy handles the answer.
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(tipStr, costCurr, showList[curSelectID].buyNum * curBuyNum, curGoodsName), MessageDisposType.SHOP_BUY, SureBuy);
                break;
            case "btn_Close":
                Hide();
                break;
            default:
                break;

        }
    }

    private void FixedUpdate()
    {
        // A full refresh runs before the single-entry update, so that the update lands on the
        // rebuilt rows.
        if(bRefreshData == true)
        {
            bRefreshData = false;
            ShowCurShopData();
        }

        if (upShop != null)
        {
            UpdateShopItem(upShop.ucIndex, (int)upShop.unGoodIndex, upShop.nGoodsCanBuyNum);
            upShop = null;
        }
        ChangeUpDownState();
    }
}
