/*
 * Fills one auction list row, either with a live lot (AuctionInfo) or with a history entry
 * (AuctionLogInfo), and counts down the live lot's remaining time. Both SetData overloads call
 * Init first. Init looks up the child widgets once, and on every later call it drops the record
 * left by the row's previous use. Only curInfo drives the countdown in FixedUpdate, so log rows
 * never tick, and Hide stops the countdown by clearing it.
 */
using UnityEngine;

public class Item_Auction : MonoBehaviour {

    bool bInit = false;

    Item_Good itemGoods;
    UILabel labName;
    UILabel labTotalPrice;
    UILabel labTime;
    UILabel labUnitPrice;
    UILabel objMyTip;

    public AuctionInfo curInfo = null;
    public AuctionLogInfo logInfo = null;

    /// <summary>
    /// Seconds until the next countdown tick. SetData does not reset it, so the first tick after a
    /// refill can come early.
    /// </summary>
    float updatetime = 1f;

    private void Init()
    {
        if (bInit)
        {
            curInfo = null;
            logInfo = null;
            return;
        }

        bInit = true;
        itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labName = transform.FindChild("Label_Name").GetComponent<UILabel>();
        labTotalPrice = transform.FindChild("Label_totalprice").GetComponent<UILabel>();
        labTime = transform.FindChild("Label_Time").GetComponent<UILabel>();
        labUnitPrice = transform.FindChild("Label_unitprice").GetComponent<UILabel>();
        objMyTip = transform.FindChild("LabMy").GetComponent<UILabel>();
    }

    public void SetData(AuctionInfo info,bool showBuy)
    {
        Init();
        curInfo = info;
        gameObject.SetActive(true);
        
        itemGoods.SetData(info.goods, info.goods.Amount);

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(info.goods.OrgName);
        labName.text = goodsData.GetName();

        labTotalPrice.text = info.TagMaxPrice.ToString();
        // The total turns red when the player holds fewer gems than it, e.g. 90 gems against a
        // price of 100.
        labTotalPrice.color = GameCurrency.GetCurrency(EMoneyList.EML_GEM) < info.TagMaxPrice ? Color.red : Color.white;

        // Any unit price below 1 shows as "<1" instead of its value.
        labUnitPrice.text = info.unitPrice >= 1 ? info.unitPrice.ToString() : "<1";

        labTime.text = Helper.GetAuctionTimeShow((int)info.lefttime);
        itemGoods.GetComponent<BoxCollider>().enabled = true;
        objMyTip.text = string.Empty;
        if (info.goods.BaseScore != 0)
        {
            objMyTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531231), info.goods.BaseScore);
        }
        // This check runs after the score tip, so a lot sold by the main player shows the
        // own-listing string instead of the score.
        if (info.strSellerId == UnitySingleton<PlayerManager>.Instance.MainPlayerID)
        {
            objMyTip.text = UnitySingleton<DataManager>.Instance.GetString(150551);
        }
    }

    /// <summary>
    /// The row's click, which the window's prefab wires with the row's lot: the buy page takes it.
    /// </summary>
    void OnClick()
    {
        NGUITools.FindInParents<UIAuctionBuy>(gameObject).OnClickGoods(curInfo);
    }

    public void Hide()
    {
        curInfo = null;
        logInfo = null;
        gameObject.SetActive(false);
    }

    public void SetData(AuctionLogInfo info, int ShowType)
    {
        Init();

        GoodsData goodsData = UnitySingleton<GoodsManager>.Instance.GetGoods(info.nGoodIndex);
        // For unknown goods the method returns before the row is activated and before logInfo is
        // set, so the row keeps whatever state it had.
        if (goodsData == null)
        {
            return;
        }
        
        gameObject.SetActive(true);
        logInfo = info;

        itemGoods.SetData(goodsData, info.nGoodCount);
        labName.text = goodsData.GetName();

        // A ShowType of 0 shows the coin amount in white. Any other value adds a minus sign and
        // turns it red, e.g. 500 becomes "-500".
        labTotalPrice.text = ShowType == 0 ? info.nCoinNum.ToString() : "-" + info.nCoinNum.ToString();
        labTotalPrice.color = ShowType == 0 ? Color.white : Color.red;

        labUnitPrice.text = info.nTax <= 0 ? UnitySingleton<DataManager>.Instance.GetString(150352) : info.nTax.ToString();

        labTime.text = Helper.GetLastTime(info.nLogTime);
        // The icon collider is off for log rows and on for live lots, so only a live row's goods
        // icon takes clicks.
        itemGoods.GetComponent<BoxCollider>().enabled = false;
        objMyTip.text = string.Empty;
    }

    void FixedUpdate()
    {
        // Inside FixedUpdate, Time.deltaTime is the fixed step. About one second of accumulated
        // steps makes one tick, and each tick takes a second off lefttime on the AuctionInfo
        // object itself.
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f && curInfo!=null)
        {
            updatetime = 1f;
            if ((int)curInfo.lefttime > 0)
            {
                curInfo.lefttime--;
                labTime.text = Helper.GetAuctionTimeShow((int)curInfo.lefttime);
            }
            else
            {
                // Once lefttime reaches 0, the expired string replaces the time on every tick.
                labTime.text = UnitySingleton<DataManager>.Instance.GetString(150635);
            }
        }
    }
}
