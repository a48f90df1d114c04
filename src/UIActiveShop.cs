/*
 * Activity shop window driven by the static curMsg. Show looks up the widgets once, then draws the
 * activity's time range and owned currencies, builds the goods list and its selection and buy cap,
 * and lays out a pool of five rows with two goods per row. Lists longer than five rows are
 * scrolled through UIMyWrapContent, which recycles the rows. Cells and other code talk to the
 * window through static fields and the IsRefreshList and IsRefreshUI flags, which FixedUpdate
 * consumes. The buy button hands the selected goods and count to the UIASBuyTip child.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIActiveShop : UIWindow
{
    private const int MaxItemNum = 5;
    private bool bInit = false;

    private UILabel labTime;

    private UILabel labState;

    private UISprite[] sprPrices = new UISprite[3];
    private UILabel[] labPriceNums = new UILabel[3];
    private UIInput inputValue;

    private GameObject objPrice2;
    private GameObject objPrice3;

    private UIASBuyTip uiBuyTip;

    private List<uint> info = new List<uint>();
    private int curBuyNum = 1;
    public static ActiveShopGood wantBuyGood;
    public static byte wantBuyGoodlidx = 0;
    public static byte curlidx = 0;
    private int maxCanBuy;

    public static bool IsRefreshList = false;

    public static bool IsRefreshUI = false;

    private UIPanel panel;
    private UIScrollView SV;
    private List<ActiveShopGood> showList = new List<ActiveShopGood>();

    private int OneLineCount = 2;
    private int MaxItemLine;
    /// <summary>
    /// Fixed pool of row objects; a longer list reuses them as it scrolls, each row showing
    /// OneLineCount goods.
    /// </summary>
    private Item_ASgoods[] items = new Item_ASgoods[MaxItemNum];
    private UIMyWrapContent myWrap;
    private SpringPanel springP;

    public static MSGS2C_ACTIVITYSHOPOPEN curMsg = new MSGS2C_ACTIVITYSHOPOPEN();

    public static int MaxBuyNum = 0;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labTime = this.transform.FindChild("Lab_Time").GetComponent<UILabel>();
        labState = this.transform.FindChild("Lab_State").GetComponent<UILabel>();
        inputValue = this.transform.FindChild("Item_UseNum/InputNum").GetComponent<UIInput>();

        for (int i = 0; i < 3; i++)
        {
            sprPrices[i] = this.transform.FindChild("ActivePrice/Item_Currency" + (i + 1) + "/sprIcon").GetComponent<UISprite>();
            labPriceNums[i] = this.transform.FindChild("ActivePrice/Item_Currency" + (i + 1) + "/Label_Num").GetComponent<UILabel>();
        }

        panel = transform.FindChild("Panel").GetComponent<UIPanel>();
        SV = panel.transform.GetComponent<UIScrollView>();
        springP = panel.transform.GetComponent<SpringPanel>();
        myWrap = panel.transform.GetComponent<UIMyWrapContent>();
        // Rows are refilled through OnInitializeItem whenever the wrap content recycles them.
        myWrap.onInitializeItem = OnInitializeItem;

        for (int i = 0; i < MaxItemNum; i++)
        {
			items[i] = panel.transform.FindChild("Itme_ShopGoods" + (i + 1)).GetComponent<Item_ASgoods>();
        }

        objPrice2 = this.transform.FindChild("ActivePrice/Item_Currency2").gameObject;
        objPrice3 = this.transform.FindChild("ActivePrice/Item_Currency3").gameObject;

        uiBuyTip = this.transform.FindChild("UIASBuyTip").GetComponent<UIASBuyTip>();

        
    }

    public override void Show()
    {
        Init();
        SetData();

        SetListData();

        ShowUIListData();

        base.Show();
    }
    /// <summary>
    /// Only sends an open request for the activity id in gwInfo.SpecialType; it does not touch the
    /// window or curMsg.
    /// </summary>
    internal static void SetGoWayInfo(GoWayInfo gwInfo)
    {
        MSGS2C_ACTIVITYSHOPOPEN myMsg = new MSGS2C_ACTIVITYSHOPOPEN();
        myMsg.nACTIVITYID = gwInfo.SpecialType;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(myMsg));
    }

    private void SetData()
    {
        uint uTime = curMsg.unstarttime;
        uint uTimeEnd = curMsg.unendtime;
        // The message carries times in seconds, so they are scaled to milliseconds for
        // Helper.GetServerUTCTime.
        System.DateTime sTime = Helper.GetServerUTCTime((long)uTime * 1000); 
        System.DateTime eTime = Helper.GetServerUTCTime((long)uTimeEnd * 1000);
        labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900257),sTime.Year,sTime.Month,sTime.Day,sTime.ToString("HH:mm"),eTime.Year,eTime.Month,eTime.Day,eTime.ToString("HH:mm"));
        labState.text = UnitySingleton<DataManager>.Instance.GetString(900258);
        GetPriceInfo();

        // GetPriceInfo adds at most three ids, so the inner check always passes. An unknown
        // currency id stops the loop, which leaves later slots and the visibility toggles below as
        // they were.
        for (int i = 0; i < info.Count; i++)
        {
            if (info.Count <= 3)
            {
                GoodsData _gData = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info[i]);
                if (_gData == null)
                {
                    return;
                }
                uint playGood = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(_gData.GoodsName);
                sprPrices[i].spriteName = _gData.IconName;
                labPriceNums[i].text = playGood.ToString();
            }
        }

        objPrice2.SetActive(info.Count >= 2);
        objPrice3.SetActive(info.Count >= 3);
    }

    private void SetListData()
    {
        showList.Clear();
        if (curMsg.goods != null)
        {
            for (int i = 0; i < curMsg.goods.Length; i++)
            {
                showList.Add(curMsg.goods[i]);
            }
        }

        // Rounds up to whole rows: 7 goods give 3 + 1 = 4 rows, and 8 goods give exactly 4.
        MaxItemLine = showList.Count % OneLineCount != 0 ? 
            showList.Count / OneLineCount + 1 : 
            showList.Count / OneLineCount;

        // A goods chosen in the list takes precedence; otherwise the first goods (lIdx 1) is
        // selected. An empty showList leaves no limit.
        if (wantBuyGoodlidx > 0)
        {
            curlidx = wantBuyGoodlidx;
            // The cap for a chosen goods is MaxBuyNum, set from its limitnum by
            // Item_ShopGood.OnClick. A goods with no limit type gets 999.
            if (wantBuyGood.limittype > 0)
            {
                maxCanBuy = MaxBuyNum;
            }
            else
            {
                maxCanBuy = 999;
            }
        }
        else
        {
            curlidx = 1;
            if (showList.Count > 0 && showList[0].limittype > 0)
            {
                maxCanBuy = showList[0].limitnum;
            }
            else
            {
                maxCanBuy = 999;
            }
        }

        CheckItmeGood();

    }
    private void CheckItmeGood()
    {
        for (int i = 0; i < MaxItemNum;i++)
        {
            items[i].SetItemCheck(curlidx);
        }
    }

    private void RefreshAllItemGood()
    {
        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshItemNum();
        }
    }

    public void GetPriceInfo()
    {
        info.Clear();
        if (curMsg != null)
        {
            if (curMsg.GoodsPriceType1 > 0)
            {
                info.Add(curMsg.GoodsPriceType1);
            }
            if (curMsg.GoodsPriceType2 > 0)
            {
                info.Add(curMsg.GoodsPriceType2);
            }
            if (curMsg.GoodsPriceType3 > 0)
            {
                info.Add(curMsg.GoodsPriceType3);
            }
        }
    }

    public void OnBuyNumChange()
    {
        // int.TryParse writes 0 on failure, so text that is not a number becomes 0 and _SetBuyNum
        // turns it into 1, or 0 when the cap is 0.
        int buyCount = 1;
        int.TryParse(inputValue.value, out buyCount);

        _SetBuyNum(buyCount);
    }

    /// <summary>
    /// Clamps to the range 1..maxCanBuy and writes the result back to the input field. With a cap
    /// of 5, 8 becomes 5 and -2 becomes 1. With a cap of 0, any input ends at 0.
    /// </summary>
    private void _SetBuyNum(int cNum)
    {
        if (cNum > maxCanBuy)
        {
            cNum = maxCanBuy;
        }
        if (cNum <= 0)
        { 
            cNum = maxCanBuy == 0 ? 0 : 1;
        }
        inputValue.value = cNum.ToString();
        curBuyNum = cNum;
    }

    public override void Hide()
    {
        wantBuyGoodlidx = 0;
        // After this, curMsg must be assigned again before the next Show, since SetData reads its
        // fields directly.
        curMsg = null;
        base.Hide();
    }

    public void _OnClick(string name)
	{
        if (name.StartsWith("Item_Currency"))
        {
            // The suffix of names such as Item_Currency2 gives a 1-based slot, so 2 shows the tip
            // for info[1].
            int curNum = int.Parse(name.Replace("Item_Currency", string.Empty));
            for (int i = 0; i < 3;i++)
            {
                if (curNum == i + 1)
                {
                    GoodsData get = UnitySingleton<GoodsManager>.Instance.GetGoods((int)info[i]);
                    UnitySingleton<UIManager>.Instance.ShowGoodsTip(get,GoodsPosType.OtherDefault,null);
                }
            }
        }

        switch (name)
        {
            case "Btn_SubNum":
                _SetBuyNum(curBuyNum - 1);
                break;
            case "Btn_AddNum":
                _SetBuyNum(curBuyNum + 1);
                break;
            // Uses the goods picked in the list if there is one, otherwise the first goods; with
            // an empty list nothing opens.
            case "btn_Buy":
                if (wantBuyGoodlidx > 0)
                {
                    uiBuyTip.ShowUI(wantBuyGood, (uint)curBuyNum);
                }
                else if (showList.Count > 0)
                {
                    uiBuyTip.ShowUI(showList[0], (uint)curBuyNum);
                }
                break;
        }
    }

    /// <summary>
    /// //////////////////////////////////列表相关//////////////////////////////////
    /// </summary>
    private void ShowUIListData()
    {
        // minIndex 1 - MaxItemLine with maxIndex 0 makes the wrap's realIndex run from 0 down to
        // -(MaxItemLine - 1), one value per row. With 8 rows that is 0 to -7. The five pooled rows
        // start stacked one itemSize apart.
        if (MaxItemLine > MaxItemNum)
        {
            myWrap.maxIndex = 0; 
            myWrap.minIndex = 1 - MaxItemLine;
            for (int i = 0; i < MaxItemNum;i++)
            {
				items[i].gameObject.SetActive(true);
                SetItemData(i, i);
				items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
            SV.ResetPosition();
        }
        else
        { 
            // Everything fits, so rows past MaxItemLine are hidden; with 3 rows, items 4 and 5 are
            // hidden.
            myWrap.minIndex = 1 - MaxItemLine;
            for (int i = 0; i < MaxItemNum; i++)
            {
				items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= MaxItemLine)
                {
					items[i].Hide();

                }
                else
                {
                    SetItemData(i, i);
                }
            }
            SV.ResetPosition();
        }
    }

    /// <summary>
    /// Takes goods OneLineCount * LinePos onward, at most OneLineCount of them. With 2 per row, row
    /// 3 gets goods 6 and 7, or only 6 if the list ends there.
    /// </summary>
    private void SetItemData(int itemPos,int LinePos)
    {
        List<ActiveShopGood> setList = new List<ActiveShopGood>();
        for (int i = 0; i < OneLineCount; i++)
        {
            if (OneLineCount * LinePos + i < showList.Count)
            {
                setList.Add(showList[OneLineCount * LinePos + i]);
            }
        }
		items[itemPos].SetData(setList);
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Recycling matters only when ShowUIListData set up scrolling, that is with more rows than
        // pooled items.
        if (MaxItemLine < MaxItemNum + 1 || !bInit)
        {
            return;
        }

        if (go.name.StartsWith("Itme_ShopGoods"))
        {
            int itemPos = 0;
            // Row names are 1-based, so Itme_ShopGoods3 refers to items[2].
            int.TryParse(go.name.Replace("Itme_ShopGoods", string.Empty), out itemPos);
            // Positive realIndex lies above the first row, so that slot is hidden instead of
            // filled.
            if (realIndex > 0)
            {
				items[itemPos-1].gameObject.SetActive(false);   
            }
            else
            {
                int lineIndex = Mathf.Abs(realIndex);
                if (MaxItemLine > lineIndex)
                {
                    SetItemData(itemPos-1, lineIndex);
                }
            }
        }
    }

	/// <summary>
	/// Polls the static flags once per physics step and clears each one before acting, so several
	/// raises between steps cause a single refresh. IsRefreshList re-runs the selection and resets
	/// the count to 1. IsRefreshUI redraws owned currencies and the cells' limit labels and closes
	/// the buy panel.
	/// </summary>
	void FixedUpdate ()
	{
	    if (IsRefreshList)
	    {
	        IsRefreshList = false;
	        SetListData();
	        curBuyNum = 1;
            inputValue.value = 1.ToString();

	    }

        if (IsRefreshUI)
        {
            IsRefreshUI = false;

            SetData();
            RefreshAllItemGood();
            uiBuyTip.Hide();
        }

	}

}
