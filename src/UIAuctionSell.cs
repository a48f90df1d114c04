/*
 * Builds the auction sell page: a scrolling list of the player's auctionable goods, and a panel
 * where one chosen item gets a price and quantity before a sale is confirmed. SetMyUIData gathers
 * the bag and ornament goods, drops those that can't be auctioned, filters by the chosen category
 * and sorts them. It lays the result out five per row over six recycled row widgets that
 * UIMyWrapContent scrolls. The chosen item arrives through the static sellGoods; PutGoods fills
 * the detail panel and sends a MSGC2S_REFERAUCTION request for it, and ShowOtherSellInfo renders
 * other sellers' data from DataManager. Static flags let a refresh be requested, which FixedUpdate
 * carries out, and Btn_Auction validates the inputs before handing the sale to the UIAuction
 * confirmation tip.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAuctionSell : MonoBehaviour
{
  private bool bInit = false;
  private Item_Good itemGoods;
  private UIInput inputPrice;
  private UIInput inputNum;
  private UILabel labgroup;
  private UILabel labName;
  private UILabel labOcc;
  private UILabel labLv;
  private UIScrollView panelView;
  private UIMyWrapContent myWrap;
  private UIPanel uiPanel;
  private SpringPanel springP;
  private GameObject objTip;
  private UILabel labVip;

  /// <summary>
  /// Btn_Auction rejects prices outside minPrice to maxPrice with a tip; for example, 1 and
  /// 10000000 are both refused.
  /// </summary>
  const int maxPrice = 9999999; //价格的最大值
  const int minPrice = 2;
  private UI_Package uiPackage;
  private uint curGoodsID = 0;
  /// <summary>
  /// Cached from DataManager in Init. When AuctionSellCount reaches this value, the count label
  /// turns red and PutGoods refuses new items.
  /// </summary>
  int sellMax = 0;
  /// <summary>
  /// Raised only while InitData resets the panel; ChangeData returns at once while it is true.
  /// </summary>
  private bool bInitData = false;
  /// <summary>
  /// Config data for sellGoods, set by PutGoods once the lookup succeeds. Btn_Max and Btn_Auction
  /// stop early while this or sellGoods is null.
  /// </summary>
  private GoodsData curGoods = null;
  /// <summary>
  /// The item picked for sale. Being static, it can be assigned without a reference to this
  /// component. PutGoods reads it, and it is cleared when the sell limit is hit or a bRefreshSell
  /// refresh runs.
  /// </summary>
  public static Goods sellGoods = null;
  /// <summary>
  /// FixedUpdate polls each of these three flags and clears it, then runs PutGoods, a reset of the
  /// panel and list, or ShowOtherSellInfo respectively.
  /// </summary>
  public static bool bRefreshPut = false;
  public static bool bRefreshSell = false;
  public static bool bRefreshOsInfo = false;
  /// <summary>
  /// When set at Show time, Show clears it and calls PutGoods, so sellGoods must already be
  /// assigned.
  /// </summary>
  public static bool bShortcut = false;

  private UILabel labTotal;
  private GameObject detailsList;
  private UILabel LabTotalDes;

  private GameObject TotalInfo;
  private GameObject labDetaiNull;
  private GameObject[] detailsInfo = new GameObject[3];
  private UIGrid detailsListGrid;

  /// <summary>
  /// List filter: 0 shows every sellable good, 1 only ornaments, and 2 everything except ornaments.
  /// ShowNormalBtn resets it to 0.
  /// </summary>
  int checkType = 0;
  private GameObject btn_ListType;
  private GameObject objClose;
  private UISprite sprListType;
  private UILabel labListType;
  /// <summary>
  /// Tracks whether the category dropdown is open; only Btn_ChoseType flips it.
  /// </summary>
  private bool choice1 = false;
  private bool choice2 = false;
  private bool choice3 = false;

  // 自己身上可以出售的物品列表
  private List<Goods> myPeiShiAllList = new List<Goods>();
  /// <summary>
  /// The filtered and sorted subset of myPeiShiAllList that the rows display.
  /// </summary>
  private List<Goods> myPeiShiShowList = new List<Goods>();
  /// <summary>
  /// Number of five-goods rows. After SetMyUIData it is never below MaxItemNum, so a short list
  /// still fills six rows.
  /// </summary>
  int MaxItemLine = 0;  //正式结算后用于滚动的物品周期数
  const int MaxItemNum = 6; //可见物品个数6个     
  /// <summary>
  /// These six row widgets are reused for any number of rows; OnInitializeItem refills them as they
  /// wrap.
  /// </summary>
  Item_SellSList[] items = new Item_SellSList[MaxItemNum];
  int OneLineCount = 5; //每周期物品数 写死为5
  
  /// <summary>
  /// Caches child widgets by fixed paths, once, guarded by bInit. Show and Hide call it before
  /// anything else touches these references.
  /// </summary>
  void Init()
  {
    if (bInit)
      return;
    bInit = true;
    itemGoods = transform.FindChild("Item_Goods").GetComponent<Item_Good>();
    inputPrice = transform.FindChild("InputCost").GetComponent<UIInput>();
    inputNum = transform.FindChild("InputNum").GetComponent<UIInput>();
    labgroup = transform.FindChild("Function/Lab_SellGroup").GetComponent<UILabel>();
    labName = transform.FindChild("Function/Lab_Name").GetComponent<UILabel>();
    labOcc = transform.FindChild("Function/Lab_Occ").GetComponent<UILabel>();
    labLv = transform.FindChild("Function/Lab_Lv").GetComponent<UILabel>();
    objTip = transform.FindChild("Frame/_Lab_Tip").gameObject;
    labVip = transform.FindChild("LabTaxRate").GetComponent<UILabel>();

    detailsList = transform.FindChild("detailsList").gameObject;
    detailsListGrid = detailsList.transform.GetComponent<UIGrid>();

    TotalInfo = transform.FindChild("TotalInfo").gameObject;
    labDetaiNull = transform.FindChild("Frame/_LabDetaiNull").gameObject;
    labTotal = TotalInfo.transform.FindChild("Lab_Total").GetComponent<UILabel>();
    LabTotalDes = TotalInfo.transform.FindChild("LabTotalDes").GetComponent<UILabel>();

    for (int i = 0; i < 3; i++)
    {
      detailsInfo[i] = detailsList.transform.FindChild("details" + (i + 1).ToString()).gameObject;
    }
    sellMax = UnitySingleton<DataManager>.Instance.MaxSellNum();
    panelView = transform.FindChild("UIMyGoodsPanel").GetComponent<UIScrollView>();
    uiPanel = panelView.GetComponent<UIPanel>();
    springP = panelView.GetComponent<SpringPanel>();
    myWrap = panelView.GetComponent<UIMyWrapContent>();
    // The wrap content is initialised before OnInitializeItem is registered as its refill
    // callback. Each row widget is then set up for OneLineCount goods of the Auction position
    // type.
    myWrap.InitThis();
    myWrap.onInitializeItem = OnInitializeItem;
    for (int i = 0; i < MaxItemNum; i++)
    {
      items[i] = myWrap.transform.FindChild("Item_SellSList_" + (i + 1).ToString()).GetComponent<Item_SellSList>();
      items[i].InitMaxNum(OneLineCount, GoodsPosType.Auction);
    }
    Transform btnT = transform.FindChild("btnList");
    btn_ListType = btnT.FindChild("ObjOperaType").gameObject;
    objClose = btnT.FindChild("Close0").gameObject;
    sprListType = btnT.FindChild("Btn_ChoseType/sprFZ").GetComponent<UISprite>();
    labListType = btnT.FindChild("Btn_ChoseType/LabDes").GetComponent<UILabel>();

  }
  public void Show()
  {
    // Order matters: ShowNormalBtn resets the filter to 0 before SetMyUIData builds the list, and
    // InitData empties the detail panel before any shortcut PutGoods refills it.
    Init();
    ShowNormalBtn();
    SetMyUIData();
    InitData();
    // Without a real VIP level, the tax label picks one of two strings by whether m_VipTime is
    // zero. Otherwise it formats the VIP level together with GetVipCountByIndex(5).
    if (MyVip.VipRealLV == 0)
    {
      labVip.text = UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime == 0 ? UnitySingleton<DataManager>.Instance.GetString(531208) : UnitySingleton<DataManager>.Instance.GetString(531221);
    }
    else
    {
      labVip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531207),
        MyVip.vipLV, MyVip.GetVipCountByIndex(5));
    }
    // The label string is followed by a count such as "3/10" for 3 goods on sale out of 10, and
    // turns red once the count reaches sellMax.
    labgroup.text = UnitySingleton<DataManager>.Instance.GetString(150512) + UnitySingleton<DataManager>.Instance.AuctionSellCount + "/" + UnitySingleton<DataManager>.Instance.MaxSellNum();
    labgroup.color = UnitySingleton<DataManager>.Instance.AuctionSellCount >= sellMax ? Color.red : Color.white;
    gameObject.SetActive(true);

    if (bShortcut)
    {
      bShortcut = false;
      PutGoods();
    }
  }
  public void Hide()
  {
    Init();
    gameObject.SetActive(false);
    // If the package UI is open, closing this page also raises UI_Package.bCloseThisUI.
    if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIPackage))
    {
      UI_Package.bCloseThisUI = true;
    }
    ShowNormalBtn();
  }

  #region 可出售列表数据类型设置与显示
  /// <summary>
  /// Rebuilds the whole list from the player's bag and ornament package, recomputes the row count,
  /// and redraws from the top.
  /// </summary>
  void SetMyUIData()
  {
    myPeiShiAllList.Clear();
    myPeiShiAllList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackegGoods);
    myPeiShiAllList.AddRange(UnitySingleton<PlayerManager>.Instance.MainPlayer.PackagePeiS);
    GoodsData tmpData;
    // Walks backwards so RemoveAt doesn't shift entries not yet visited. It drops goods with
    // auction state 0, unknown, consumable or quest type, or a recommended price of 0.
    for (int i = myPeiShiAllList.Count - 1; i >= 0; i--)
    {
      tmpData = UnitySingleton<GoodsManager>.Instance.GetGoods(myPeiShiAllList[i].OrgName);
      if (myPeiShiAllList[i].GetAuctionState() == 0 || tmpData.Type == GOODS_TYPE.GT_UNKNOWN ||tmpData.Type == GOODS_TYPE.GT_CONSUMABLE|| tmpData.Type == GOODS_TYPE.GT_QUEST || tmpData.RecPrice == 0)
      {
        myPeiShiAllList.RemoveAt(i);//不可拍卖的物品不显示
      }      
    }
    tmpData = null;

    CheckShowGoodsList();  
    //重置数据
    MaxItemLine = myPeiShiShowList.Count % OneLineCount != 0 ? myPeiShiShowList.Count / OneLineCount + 1 : myPeiShiShowList.Count / OneLineCount;
    if(MaxItemLine < MaxItemNum)
      MaxItemLine = MaxItemNum;

    ShowUIListData();     
  }
  /// <summary>
  /// Applies checkType to the full list, skipping null goods and goods without config data, then
  /// sorts with ComperPackegPos.
  /// </summary>
  void CheckShowGoodsList()
  {
    myPeiShiShowList.Clear();
    for (int i = 0; i < myPeiShiAllList.Count; i++)
    {
      Goods good = myPeiShiAllList[i];
      if (good == null)
        continue;
      GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(good.OrgName);
      if (gd == null)
        continue;
      if (checkType == 0)
      {
        myPeiShiShowList.Add(myPeiShiAllList[i]);
      }
      else
        if (checkType == 1)
        {
          if (gd.Type == GOODS_TYPE.GT_ORNAMENT)
            myPeiShiShowList.Add(myPeiShiAllList[i]);
        }
        else
          if (checkType == 2)
          {
            if (gd.Type != GOODS_TYPE.GT_ORNAMENT)
              myPeiShiShowList.Add(myPeiShiAllList[i]);
          }

      good = null;
    }
    myPeiShiShowList.Sort(ComperPackegPos);
  }
  /// <summary>
  /// Puts non-ornaments first, ordered by PackegPos ascending. Ornaments follow, by PeiShiPos
  /// ascending, then quality, step level and TotalScore descending, then PackegPos ascending. For
  /// example, two ornaments at the same PeiShiPos with qualities 4 and 3 put the quality-4 one
  /// first. Any pair the nested checks don't settle, including a null good or one without data,
  /// returns 1 and places a after b.
  /// </summary>
  int ComperPackegPos(Goods a, Goods b)
  {
    if (a == null || b == null) return 1;

    GoodsData gaData = UnitySingleton<GoodsManager>.Instance.GetGoods(a.OrgName);
    if (gaData == null) return 1;
    GoodsData gbData = UnitySingleton<GoodsManager>.Instance.GetGoods(b.OrgName);
    if (gbData == null) return 1;

    if (gaData.Type != GOODS_TYPE.GT_ORNAMENT && gbData.Type == GOODS_TYPE.GT_ORNAMENT) return -1;
    if (gaData.Type == GOODS_TYPE.GT_ORNAMENT && gbData.Type == GOODS_TYPE.GT_ORNAMENT)
    {
      if (a.GetPeiShiPos() < b.GetPeiShiPos())
      {
        return -1;
      }
      else
        if (a.GetPeiShiPos() == b.GetPeiShiPos())
        {
          if (a.GetQuality() > b.GetQuality())
          {
            return -1;
          }
          else
            if (a.GetQuality() == b.GetQuality())
            {
              if (a.GetStepLV() > b.GetStepLV())
              {
                return -1;
              }
              else
                if (a.GetStepLV() == b.GetStepLV())
                {
                  if (a.TotalScore > b.TotalScore)
                  {
                    return -1;
                  }
                  else
                    if (a.TotalScore == b.TotalScore)
                    {
                      return a.PackegPos == b.PackegPos ? 0 : (a.PackegPos > b.PackegPos ? 1 : -1);
                    }
                }
            }
        }
    }

    if (gaData.Type != GOODS_TYPE.GT_ORNAMENT && gbData.Type != GOODS_TYPE.GT_ORNAMENT)
      return a.PackegPos == b.PackegPos ? 0 : (a.PackegPos > b.PackegPos ? 1 : -1);
    return 1;
  }  
  #endregion

  #region 物品列表的种类选择
  /// <summary>
  /// Collapses the category dropdown, unflips the arrow sprite and hides the close area.
  /// </summary>
  void Close0() //关闭选择类别时的方向朝上
  {
    btn_ListType.SetActive(false);
    sprListType.flip = UIBasicSprite.Flip.Nothing;
    objClose.SetActive(false);
  }

  void ShowNormalBtn()
  {
    Close0();
    checkType = 0;
    labListType.text = UnitySingleton<DataManager>.Instance.GetString(530043);
  }
  /// <summary>
  /// Only stores the filter and relabels the button; callers rebuild the list with SetMyUIData to
  /// show the change. A value other than 0 to 2 still sets checkType but leaves the label
  /// unchanged.
  /// </summary>
  void CheckType(int type)
  {
    checkType = type;
    switch (type)
    {
      case 0:
        labListType.text = UnitySingleton<DataManager>.Instance.GetString(530043);
        break;
      case 1:
        labListType.text = UnitySingleton<DataManager>.Instance.GetString(532100);
        break;
      case 2:
        labListType.text = UnitySingleton<DataManager>.Instance.GetString(530042);
        break;
    }
  }
  #endregion

  #region 背包滚动部分内容
  void ShowUIListData()
  {
    myWrap.maxIndex = 0;
    // The wrap range is 1 - MaxItemLine up to 0; for example, 8 rows give -7 to 0, matching the
    // non-positive realIndex values OnInitializeItem maps to rows.
    myWrap.minIndex = 1 - MaxItemLine;

    if (MaxItemLine > MaxItemNum)
    {
      myWrap.enabled = true;
      for (int i = 0; i < MaxItemNum; i++)
      {
        items[i].gameObject.SetActive(true);
        SetItemData(i, i);//列表数据
        // Rows are stacked downward from the origin, itemSize apart, and start out holding data
        // rows 0 to 5.
        items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize) * i, 0);
      }
    }
    else
    {
      for (int i = 0; i < MaxItemNum; i++)
      {
        items[i].transform.localPosition = new Vector3(0, (-myWrap.itemSize) * i, 0);
        if (i >= MaxItemLine)
        {
          items[i].Hide();
        }
        else
        {
          SetItemData(i, i);//列表数据
        }
      }
    }
    // Stops any spring motion, moves the panel back to its fixed start position and zeroes the
    // clip offset, so the list shows from the first row.
    springP.enabled = false;
    uiPanel.transform.localPosition = new Vector3(174f, 235f, 0);
    uiPanel.clipOffset = Vector2.zero;
    panelView.ResetPosition();
  }
  
  /// <summary>
  /// Copies up to OneLineCount goods for row LinePos into a fresh list. With 12 goods, row 2 gets
  /// only indices 10 and 11, and rows past the end get an empty list.
  /// </summary>
  void SetItemData(int itemPos, int LinePos)
  {
    List<Goods> items = new List<Goods>(); 
    for (int i = 0; i < OneLineCount; i++)
    {
      if ((OneLineCount * LinePos + i) < myPeiShiShowList.Count )
      {
        items.Add(myPeiShiShowList[OneLineCount * LinePos + i]);
      }
    }

    this.items[itemPos].SetData(items, false);
  }

  /// <summary>
  /// Matches each widget by the number in its name, so "Item_SellSList_3" maps to items[2]. With
  /// MaxItemLine under 7, every row already fits the six widgets and nothing is refilled. A
  /// positive realIndex lies above the first row, so its widget is hidden; otherwise a realIndex of
  /// -4 refills the widget with row 4.
  /// </summary>
  void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) //物品位置变化的回调
  {
    if (MaxItemLine < 7 || !bInit) //只显示1屏时，没有位置移动
      return;

    if (go.name.StartsWith("Item_SellSList_"))
    {
      int n = 0;
      int.TryParse(go.name.Replace("Item_SellSList_", string.Empty), out n);
      if (realIndex > 0)
      {
        items[n - 1].gameObject.SetActive(false);
        return;
      }
      int index = Mathf.Abs(realIndex);
      if (MaxItemLine > index) //数据数量大于显示数量时，才进行数据变化，否则 scrollview自身不支持子项自动隐藏
      {
        SetItemData(n - 1, index);//列表数据
      }
    }
  }
  #endregion

  #region 主界面显示拍卖出售的物品信息 与 修改
  /// <summary>
  /// Puts the detail panel in its empty state: price 0, quantity 1, no names, and other-seller info
  /// hidden. It also refreshes the on-sale count label.
  /// </summary>
  public void InitData()//物品数据初始化和拍卖信息
  {
    bInitData = true;
    itemGoods.ShowEmpty();
    objTip.SetActive(true);
    inputPrice.value = "0";
    inputNum.value = "1";
    labTotal.text = "0";
    labName.text = string.Empty;
    labOcc.text = string.Empty;
    labLv.text = string.Empty;

    detailsList.SetActive(false);
    TotalInfo.SetActive(false);
    labDetaiNull.SetActive(false);
    labgroup.text = UnitySingleton<DataManager>.Instance.GetString(150512) + UnitySingleton<DataManager>.Instance.AuctionSellCount + "/" + UnitySingleton<DataManager>.Instance.MaxSellNum();
    labgroup.color = UnitySingleton<DataManager>.Instance.AuctionSellCount >= sellMax ? Color.red : Color.white;
    bInitData = false;
  }

  /// <summary>
  /// Reads the static sellGoods; if the sell count is full, it shows a tip and drops the choice. On
  /// success it sends the reference request, fills in name, occupation and level, and pre-fills
  /// quantity 1 and the recommended price.
  /// </summary>
  public void PutGoods()//显示物品信息
  {
    if (UnitySingleton<DataManager>.Instance.AuctionSellCount == sellMax)
    {
      UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150520));
      sellGoods = null;
      return;
    }
    GoodsData goodsInfo = UnitySingleton<GoodsManager>.Instance.GetGoods(sellGoods.OrgName);
    if (goodsInfo == null)
    {
      return;
    }
    SendOtherInfo((uint)sellGoods.GoodIndex);
    curGoods = goodsInfo;

    itemGoods.SetData(sellGoods, sellGoods.Amount, false);
    labName.text = curGoods.GetName();
    labOcc.text = Occupation.GetOccName(curGoods.OccLimit, curGoods.OccStagelimit);
    // Occupation shows red unless the good's limit is 0 or matches the player's occupation; level
    // shows red when it exceeds the player's level.
    labOcc.color = curGoods.OccLimit == 0 || curGoods.OccLimit == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation ? Color.white : Color.red;
    labLv.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100061), curGoods.LevelLimit);
    labLv.color = curGoods.LevelLimit <= UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel ? Color.white : Color.red;
    objTip.SetActive(false);
    inputNum.value = 1.ToString();
    inputPrice.value = curGoods.RecPrice.ToString();
  }
  private void SendOtherInfo(uint index)
  {
    MSGC2S_REFERAUCTION msg = new MSGC2S_REFERAUCTION();
    msg.nGoodIndex = index;
    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
  }

  /// <summary>
  /// With nothing selected, shows a tip and resets the panel through InitData; while InitData runs,
  /// bInitData makes this method return at once.
  /// </summary>
  public void ChangeData()//修改过的数据
  {
    if (bInitData)
      return;
    if (sellGoods == null || curGoods == null)
    {
      UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150521));
      InitData();
      return;
    }
    int price = 0;
    int.TryParse(inputPrice.value, out price);
    if (price > maxPrice || price < minPrice)
    {
      price = 0;
    }
    int sellCount = 0;
    int.TryParse(inputNum.value, out sellCount);
    if (sellCount > sellGoods.Amount || sellCount <= 0)
    {
      sellCount = 1;
    }
  }
  #endregion

  /// <summary>
  /// Buttons named "Btn_Type" plus a number, such as "Btn_Type1", close the dropdown, set that
  /// filter and rebuild the list; none of the switch cases below match them.
  /// </summary>
  public void _OnClick(string btnName)
  {
    if (btnName.StartsWith("Btn_Type"))
    {
      int ceng = int.Parse(btnName.Replace("Btn_Type", string.Empty));
      btn_ListType.SetActive(false);
      sprListType.flip = UIBasicSprite.Flip.Nothing;
      objClose.SetActive(false);
      CheckType(ceng);
      SetMyUIData();
    }
    switch (btnName)
    {
      case "Btn_Max":
        ChangeData();
        if (sellGoods == null || curGoods == null)
        {
          return;
        }
        // Fills the quantity with the full stack amount.
        inputNum.value = sellGoods.Amount.ToString();
        break;
      case "Btn_Auction":
        ChangeData();
        if (sellGoods == null || curGoods == null)
        {
          return;
        }
        int numb = 0;
        int.TryParse(inputNum.value, out numb);
        int priceb = 0;
        int.TryParse(inputPrice.value, out priceb);
#region 出售部分判断
        // The price must be between 2 and 9999999 and the quantity between 1 and the stack amount;
        // otherwise a tip is shown and the sale stops.
        if (priceb < minPrice || priceb > maxPrice)
        {
          UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531222));
          return;
        }
        if (numb > sellGoods.Amount || numb <= 0)
        {
          UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(531229));
          return;
        }
#endregion
        // Hands the item, quantity and price to UIAuction.ShowTip with type 2, the same code
        // UIAuctionTip uses for selling.
        UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIAuction).GetComponent<UIAuction>().ShowTip(sellGoods, numb, priceb, 2);
        break;
      case "Btn_ChoseType":
        // Toggles the category dropdown: opening flips the arrow sprite horizontally and shows the
        // close area, and closing undoes both.
        if (choice1)
        {
          btn_ListType.SetActive(false);
          sprListType.flip = UIBasicSprite.Flip.Nothing;
          objClose.SetActive(false);
          choice1 = false;
        }
        else
        {
          btn_ListType.SetActive(true);
          sprListType.flip = UIBasicSprite.Flip.Horizontally;
          objClose.SetActive(true);
          choice1 = true;
        }
        break;
      case "Close0":
        Close0();
        break;
    }
  }

  /// <summary>
  /// Hides all three detail rows, then fills and shows one row per entry of
  /// DataManager.OtherSellInfoList and asks the grid to lay them out again.
  /// </summary>
  public void ShowOtherSellInfo()//其他玩家的售卖信息
  {
    List<OtherSellInfo> OtherSellInfoList = UnitySingleton<DataManager>.Instance.OtherSellInfoList;
    OtherSellPriceInfo OsPriceInfo = UnitySingleton<DataManager>.Instance.OsPriceInfo;
    if (OtherSellInfoList == null || OtherSellInfoList.Count <= 0)
    {
      detailsList.SetActive(false);
      labDetaiNull.SetActive(true);
    }
    else
    {
      detailsList.SetActive(true);
      labDetaiNull.SetActive(false);
      for (int i = 0; i < 3; i++)//三个预置体
      {
        detailsInfo[i].SetActive(false);
      }
      for (int i = 0; i < OtherSellInfoList.Count; i++)
      {
         detailsInfo[i].transform.FindChild("Item_Goods").GetComponent<Item_Good>().SetData(OtherSellInfoList[i].goods, 0);
         detailsInfo[i].transform.FindChild("Lab_Value").GetComponent<UILabel>().text = OtherSellInfoList[i].TagMaxPrice.ToString();
         detailsInfo[i].SetActive(true);
      }
      detailsListGrid.repositionNow = true;
    }
    if (OsPriceInfo == null)
    {
      TotalInfo.SetActive(false);
    }
    else
    {
      TotalInfo.SetActive(true);
      // Unit prices below 1 show "<1"; larger values are truncated, so 12.8 shows 12. A
      // ucUnitPirceType of 0 picks one description string, and any other value picks the second.
      if (OsPriceInfo.fUnitPrice<1f)
      {
        labTotal.text = "<1";
      }
      else 
      {
        labTotal.text = ((int)OsPriceInfo.fUnitPrice).ToString();
      }
      LabTotalDes.text = OsPriceInfo.ucUnitPirceType == 0 ? UnitySingleton<DataManager>.Instance.GetString(531206) : UnitySingleton<DataManager>.Instance.GetString(531223);
    }
  }

  /// <summary>
  /// Each flag is cleared before its action runs, so a flag raised again during that action is
  /// handled on a later step. The sell refresh clears sellGoods before InitData and SetMyUIData,
  /// returning the panel and list to their start state.
  /// </summary>
  void FixedUpdate()
  {
    if (bRefreshPut)
    {
      bRefreshPut = false;
      PutGoods();
    }
    if (bRefreshSell)
    {
      bRefreshSell = false;
      sellGoods = null;
      InitData();
      SetMyUIData();
    }
    if (bRefreshOsInfo)
    {
      bRefreshOsInfo = false;
      ShowOtherSellInfo();
    }
  }
}
