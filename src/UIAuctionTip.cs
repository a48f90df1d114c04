/*
 * Confirmation dialog for bidding on, selling or cancelling an auction. ShowTip stores the item,
 * quantity, price, period type, auction id and an optional callback, then shows the totals and a
 * prompt chosen by type. SendMsg later builds the matching request from those stored fields, sends
 * it, runs the callback and hides the dialog. Cancel only hides it, leaving the stored fields as
 * they are.
 */
using UnityEngine;

public class UIAuctionTip : MonoBehaviour
{
  private bool bInit = false;
  private Item_Good itemGoods;
  private UILabel labName;
  private UILabel labPrice;
  private UILabel labTip;
  
  #region 本地变量
  int curType = 0;
  Goods curGoods = null;
  int sellNum = 0;
  int Price = 0;
  int sellTime = 0;
  uint auctionID = 0;
  /// <summary>
  /// Run by SendMsg after the request is sent; may be null.
  /// </summary>
  AuctionHandler handler = null;
  #endregion

  void Init()
  {
    if (bInit)
      return;
    bInit = true;
    itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    labName = transform.FindChild("LabName").GetComponent<UILabel>();
    labPrice = transform.FindChild("LabPrice").GetComponent<UILabel>();
    labTip = transform.FindChild("LabTip").GetComponent<UILabel>();
  }

  public void ShowTip(Goods goods, int sellNum, int Price, int type, int sellTime = 0, uint auctionid = 0, AuctionHandler handler = null)//需要买，需要卖和撤销 物品 数量 价格 (sellTime PeriodType 时间类型 卖) (auctionid 拍卖ID)
  {
    Init();
    gameObject.SetActive(true);

    GoodsData goodsInfo = UnitySingleton<GoodsManager>.Instance.GetGoods(goods.OrgName);
    if (goodsInfo == null)
    {
      return;
    }
    curGoods = goods;
    this.sellNum = sellNum;
    this.Price = Price;
    this.sellTime = sellTime;
    this.auctionID = auctionid;
    curType = type;
    this.handler = handler;
    itemGoods.SetData(goods, 0);
    itemGoods.SetNumShow(0, false);
    labName.text = goodsInfo.GetName() + " * " + sellNum; 
    // Float division decides the display form: 3 for 5 goods is 0.6, shown as "<1", while 100 for
    // 3 goods shows 33 through integer division.
    float unitPrice = Price / (float)sellNum;
    labPrice.text = unitPrice < 1 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(531230), Price.ToString(),"<1"): string.Format(UnitySingleton<DataManager>.Instance.GetString(531230), Price.ToString(),Price / sellNum);
    int n = 0;
    // Type 1 is buy, 2 is sell and 3 is cancel; the type picks the prompt string.
    switch (type)
    {
      case 1://需要买             
        n = 150526;
        break;
      case 2://需要卖              
        n = 150527;
        break;
      case 3://需要撤销              
        n = 150528;
        break;
    }
    labTip.text = UnitySingleton<DataManager>.Instance.GetString(n);
   
  }

  public void SendMsg()
  {
    switch (curType)
    {
      // A bid sends the stored auction id with Price as the bid amount; a sale sends goods ID,
      // count, time type and price; a cancel sends only the auction id.
      case 1:
        MSGC2S_BIDDINGAUCTION msg1 = new MSGC2S_BIDDINGAUCTION();
        msg1.Auctionid = auctionID;
        msg1.nBidderNum = (uint)Price;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg1));
        break;
      case 2:
        MSGC2S_ADDAUCTION msg2 = new MSGC2S_ADDAUCTION();
        msg2.nGoodID = curGoods.ID;
        msg2.nCount = sellNum;
        msg2.nTimeType = sellTime;
        msg2.nPrice = Price;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg2));
        break;
      case 3:
        MSGC2S_CANCELAUCTION msg3 = new MSGC2S_CANCELAUCTION();
        msg3.Auctionid = auctionID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg3));
        break;
    }
    // The callback runs after the send call, whichever type was used.
    if (handler != null)
    {
      handler();
    }
    gameObject.SetActive(false);
  }

  public void Cancel()
  {
      gameObject.SetActive(false);
  }
}
