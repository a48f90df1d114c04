/*
 * Runs an exchange view that lists cards from a data-manager list, five to a row, in a scroll list
 * that reuses three row slots, and lets the player buy one selected card with the catalogue
 * currency. Show builds the list, which also makes the first card the selection in the static
 * CurrCheckID, and then reads that card's stock and price into the quantity and cost fields. The
 * quantity input and the plus and minus buttons all go through _SetBuyNum, which clamps the count
 * and recolours the cost. Other code sets the static refresh flags, and FixedUpdate consumes them
 * to redraw rows and re-read stock.
 */
using UnityEngine;
using System.Collections.Generic;

public class UITJ_DH : MonoBehaviour
{
    private const int MaxItemNum = 3;

    private int curBuyNum;//当前购买的数量,默认为1
    private uint CurCurrencyNum;//当前拥有的货币数量,拿来匹配购买

    /// <summary>
    /// This is the stock limit; _SetBuyNum and the add button treat -1 as no limit, and BuyGoods
    /// treats 0 as sold out.
    /// </summary>
    private int maxCanBuy;
    private int curBuyCost = 0; //当前的价格

    private bool bInit = false;

    private Transform ObjCheck;

    private UIInput buyNum;
    private UILabel labCost;
    private UISprite sprIcon;

    /// <summary>
    /// Because it is static, the selection is shared by every instance; Hide resets it to 0, which
    /// means nothing is selected.
    /// </summary>
    public static uint CurrCheckID = 0;

    /// <summary>
    /// Other code sets these flags; FixedUpdate clears each one before acting on it, so one request
    /// gives one refresh.
    /// </summary>
    public static bool bRefreshDuiHuanData = false;
    public static bool bRefreshDuiHuanCheck = false;

    List<PokedexInfo> poList = new List<PokedexInfo>();

    List<PokedexInfo> PokedexInfoList = new List<PokedexInfo>();

    private Item_TjBuyList[] item_TjBuyList = new Item_TjBuyList[MaxItemNum];

    private int MaxItemLine;
    
    private UIScrollView panelView;
    private UIMyWrapContent myWrap;
    private UIPanel cardPanel;
    private SpringPanel springCard;

    private int OneLineCount = 5;
    
    void Init()
    {
        if (bInit) { return; }
        bInit = true;

        ObjCheck = transform.FindChild("ObjCheck");

        buyNum = transform.FindChild("Item_UseNum/InputNum").GetComponent<UIInput>();
        labCost = transform.FindChild("Item_UseNum/LabCost").GetComponent<UILabel>();
        sprIcon = transform.FindChild("Item_UseNum/sprCurrency").GetComponent<UISprite>();
        sprIcon.spriteName = GameCurrency.GetCurrencyIcon((int)EPlayerAttribute.ECOIN_POKEDEX);

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        cardPanel = panelView.GetComponent<UIPanel>();
        springCard = panelView.GetComponent<SpringPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
            // The slots are found by the name suffixes 1 to 3 and stored at array positions 0 to
            // 2.
            item_TjBuyList[i] = myWrap.transform.FindChild(string.Concat("Item_TjBuyList_", i + 1)).GetComponent<Item_TjBuyList>();
        }
    }
    
    public void Show()
    {
        Init();

        SetMyUIData();

        SetCheckGoods();

        // A step that found no card to sell hid the panel and cleared the selection.
        if (CurrCheckID == 0) { return; }
        gameObject.SetActive(true);
    }

    void SetCheckGoods()
    {
        int stockCount = UnitySingleton<DataManager>.Instance.GetPokedexDHNum(CurrCheckID);
        PokedexInfo poinfo = UnitySingleton<DataManager>.Instance.GetPokedexInfoByIndex(CurrCheckID);

        if (poinfo == null)
        {
            Hide();
            return;
        }

        maxCanBuy = stockCount;
        // The quantity starts at 1 when there is stock and at 0 when sold out, so the cost first
        // shows either one unit price or 0.
        curBuyNum = stockCount == 0 ? 0 : 1;
        buyNum.value = curBuyNum.ToString();

        //计算需要的货币
        curBuyCost = poinfo.BuyCost;
        labCost.text = (poinfo.BuyCost * curBuyNum).ToString();
        CurCurrencyNum = GameCurrency.GetCurrency(EMoneyList.ECOIN_POKEDEX);
        // The cost turns red when the player cannot afford even one unit.
        labCost.color = CurCurrencyNum < poinfo.BuyCost ? Color.red : Color.white;
    }

    public void OnBuyNumChange()
    {
        int cNum = 0;
        int.TryParse(buyNum.value, out cNum);
        _SetBuyNum(cNum);
    }

    void _SetBuyNum(int cNum)
    {
        // With stock 5, an input of 9 becomes 5, and an input of 0 or unparsable text (TryParse
        // leaves 0) becomes 1; with stock 0 every input becomes 0; with -1 only the lower bound
        // applies.
        if (maxCanBuy != -1 && cNum > maxCanBuy) { cNum = maxCanBuy; }
        if (cNum <= 0) { cNum = maxCanBuy == 0 ? 0 : 1; }

        curBuyNum = cNum;
        buyNum.value = cNum.ToString();

        uint cost = (uint)(curBuyCost * curBuyNum);
        labCost.text = cost.ToString();
        labCost.color = CurCurrencyNum < cost ? Color.red : Color.white;
    }

    void BuyGoods()
    {
        if (CurrCheckID == 0) { return; }

        if (maxCanBuy == 0)//售罄
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531907));
            return;
        }

        if (curBuyNum <= 0) { return; }

        //货币够
        if (CurCurrencyNum >= (long)curBuyCost * curBuyNum)
        {
            // Only the request is sent; local currency and stock are left unchanged here.
            SendBuyMsg();
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(95610),
                GameCurrency.GetCurrencyName((int)EPlayerAttribute.ECOIN_POKEDEX)));
        }
    }

    void SendBuyMsg()
    {
        MSGC2S_POKEDEX_BUY msg = new MSGC2S_POKEDEX_BUY();
        msg.id = CurrCheckID;
        msg.nCount = curBuyNum;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_POKEDEX_BUY>(msg);
    }

    #region 初始化购买列表
    void ShowUIListData()
    {
        myWrap.maxIndex = 0;
        // Real indices run from 1 - MaxItemLine up to 0, one per row; with 4 rows that is -3 to 0,
        // and OnInitializeItem maps them back to rows 0 to 3.
        myWrap.minIndex = 1 - MaxItemLine;

        // Slot recycling is turned on only when there are more rows than the three slots.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.enabled = true;

            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TjBuyList[i].gameObject.SetActive(true);
                SetItemData(i, i);
                item_TjBuyList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TjBuyList[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
                    item_TjBuyList[i].Hide();
                    continue;
                }
                else
                {
                    SetItemData(i, i);
                }
            }
        }

        // The spring is stopped and the panel put back at its start, so a rebuilt list is not left
        // part-way through a scroll.
        springCard.enabled = false;
        cardPanel.transform.localPosition = new Vector3(-444, 245, 0);
        cardPanel.clipOffset = Vector2.zero;

        panelView.ResetPosition();
    }

    void SetItemData(int itemPos, int LinePos)
    {
        // Row LinePos takes the cards from index OneLineCount * LinePos; with 12 cards, row 2 gets
        // only indices 10 and 11.
        List<PokedexInfo> poList = new List<PokedexInfo>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < PokedexInfoList.Count)
            {
                poList.Add(PokedexInfoList[OneLineCount * LinePos + i]);
            }
        }

        item_TjBuyList[itemPos].SetData(poList);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Nothing is done when all rows fit, because ShowUIListData has already filled every slot.
        if (MaxItemLine <= MaxItemNum || !bInit) { return; }

        if (go.name.StartsWith("Item_TjBuyList_"))
        {
            int slotNumber = 0;
            // The slot comes from the object name's suffix, so Item_TjBuyList_2 maps to array
            // position 1.
            int.TryParse(go.name.Replace("Item_TjBuyList_", string.Empty), out slotNumber);
            // Positive indices lie above the first row and have no data, so that slot is hidden.
            if (realIndex > 0)
            {
                item_TjBuyList[slotNumber - 1].gameObject.SetActive(false);
                return;
            }
            else
            {
                int index = Mathf.Abs(realIndex);
                if (MaxItemLine > index)
                {
                    SetItemData(slotNumber - 1, index);
                }
            }
        }
    }
    #endregion

    void FixedUpdate()
    {
        if (bRefreshDuiHuanData)
        {
            bRefreshDuiHuanData = false;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TjBuyList[i].RefreshData();
            }
            // The selected card's stock and currency are read again after the rows refresh.
            SetCheckGoods();
        }

        if (bRefreshDuiHuanCheck)
        {
            bRefreshDuiHuanCheck = false;
            for (int i = 0; i < MaxItemNum; i++)
            {
                item_TjBuyList[i].RefreshCheck();
            }
        }
    }

    public void Hide()
    {
        Init();
        CurrCheckID = 0;
        gameObject.SetActive(false);
    }

    public void _OnClickID(uint ID)
    {
        CurrCheckID = ID;
        SetCheckGoods();
        // Rows redraw their selection marks on the next FixedUpdate, not at once.
        bRefreshDuiHuanCheck = true;
    }

    void SetMyUIData()
    {
        CheckShowGoodsList();//货品筛选器
        //计算行数
        MaxItemLine = PokedexInfoList.Count % OneLineCount == 0 ? PokedexInfoList.Count / OneLineCount : PokedexInfoList.Count / OneLineCount + 1;
        // The count is at least three rows, so every slot is laid out even when the list is short.
        if (MaxItemLine < MaxItemNum) { MaxItemLine = MaxItemNum; }
        ShowUIListData();//显示更新滚动列表
    }

    void CheckShowGoodsList()
    {
        PokedexInfoList.Clear();
        //这里会先显示已拥有的卡片
        List<PokedexInfo> myIdList = UnitySingleton<DataManager>.Instance.GetPoPokedexDHList();
        for (int i = 0; i < myIdList.Count; i++)
        {
            PokedexInfoList.Add(myIdList[i]);
        }

        if (PokedexInfoList.Count > 0)
        {
            // Each rebuild makes the first card the selection and replaces any earlier choice.
            CurrCheckID = PokedexInfoList[0].index;
        }
        else
        {
            Hide();
            return;
        }
    }

    public void _OnClick(string btnName)
    {
        if (btnName.StartsWith("Item_SeckGoods"))
        {
            return;
        }

        switch (btnName)
        {
            case "Btn_SubNum":
                // This button never takes the count below 1.
                if (curBuyNum > 1) { _SetBuyNum(curBuyNum - 1); }
                break;
            case "Btn_AddNum":
                // With no limit the count can always rise; otherwise it rises only while it is
                // below the stock.
                if (maxCanBuy == -1) { _SetBuyNum(curBuyNum + 1); }
                else if (curBuyNum < maxCanBuy) { _SetBuyNum(curBuyNum + 1); }
                break;
            case "btn_Buy":
                BuyGoods();//购买
                break;
            default:
                break;
        }
    }
}
