/*
 * Drives a level-fund purchase screen with up to three fund tiers, numbered by type 1 to 3.
 * SetMyUIData reads the gems already invested from DataManager.serverGrandInfo, shows the bought
 * tier (or tier 1 when nothing is bought), and enables one selector button per tier returned for
 * the bought type. SetCurGrandFundData switches the shown tier: it computes the top-up cost, sorts
 * that tier's rewards and refills four pooled item views in a wrap-scrolling panel, which
 * OnInitializeItem rebinds during scrolling. TryToBuy confirms and sends the tier price, and
 * FixedUpdate handles and clears the static brefreshUI and brefreshItem flags.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILevelFund : MonoBehaviour
{
    /// <summary>
    /// Count of pooled reward views, matching the children item_Reward1..item_Reward4.
    /// </summary>
    private const int MaxItemNum = 4;
    public static bool brefreshUI;
    public static bool brefreshItem;
    private GameObject objSelect;
    private UISprite sprXZ;
    private UILabel labCurGem;
    private UILabel labCurUseGem;
    private UILabel labNeedGem;
    private GameObject btnBuy;
    private GameObject btnCBuy;
    private GameObject btnIsBuy;
    private UIGrid myGrid;

    private int myCurBuyType;
    /// <summary>
    /// Tier currently displayed; 0 means none, which forces SetCurGrandFundData to rebuild.
    /// </summary>
    private int curShowGrandType;
    private int myCurUseGem;
    private int NeedCostGem;  //补交的宝石
    /// <summary>
    /// Full price of the displayed tier; _SendBuy sends this value, not NeedCostGem.
    /// </summary>
    private int NowBuyGemTotalCost;

    private bool isBuyMax;
    private bool bInit;
    public static bool HaveRedTip;

    private UIScrollView panelView;
    private UIPanel myPanel;
    UIMyWrapContent myWrap;
    SpringPanel springP;
    /// <summary>
    /// One selector button per tier type, indexed by type - 1.
    /// </summary>
    GameObject[] btnSlectGrand = new GameObject[3];
    List<GrandFund> showList = new List<GrandFund>();
    Item_GrandFund[] items = new Item_GrandFund[MaxItemNum];

    #region 界面 Get
    private void InitComponent()
    {
        if (bInit) return;
        bInit = true;
        objSelect = transform.FindChild("ObjSelectType").gameObject;
        myGrid = objSelect.transform.FindChild("Grid").GetComponent<UIGrid>();
        for (int i = 0; i < 3; i++)
        {
            btnSlectGrand[i] = myGrid.transform.FindChild("Btn_Type" + (i + 1)).gameObject;
        }

        sprXZ = transform.FindChild("sprSel").GetComponent<UISprite>();
        labCurGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
        labCurUseGem = transform.FindChild("Lab_CurUseGem").GetComponent<UILabel>();
        labNeedGem = transform.FindChild("Lab_NeedGem").GetComponent<UILabel>();
        btnBuy = transform.FindChild("btn_Buy").gameObject;
        btnCBuy = transform.FindChild("btn_ZJBuy").gameObject;
        btnIsBuy = transform.FindChild("objIsBuy").gameObject;
            
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        myPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = myWrap.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i] = myWrap.transform.FindChild("item_Reward" + (i + 1)).GetComponent<Item_GrandFund>();
        }
    }
    #endregion

    /// <summary>
    /// HaveRedTip stays false unless gems are invested and the tier matching nLvFundGem has
    /// rewards. It becomes true only when some reward at or below the player's level has a
    /// RewardGem larger than the gems already claimed for that level.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        if (UnitySingleton<DataManager>.Instance.serverGrandInfo == null) return;
        MSGS2C_MISC_LVFUND_STATUS mlv = UnitySingleton<DataManager>.Instance.serverGrandInfo;
        if (mlv.nLvFundGem == 0) return;
        int myLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        GrandFundInfo gfInfo = UnitySingleton<DataManager>.Instance.GetGrandFundInfoBytGem(mlv.nLvFundGem);
        if (gfInfo == null || gfInfo.gfList.Count == 0) return;
        for (int i = 0; i < gfInfo.gfList.Count; i++)
        {
            if (gfInfo.gfList[i].level > myLv) continue;
            if (gfInfo.gfList[i].RewardGem > UnitySingleton<DataManager>.Instance.GetGrandFundGetedGemNum(gfInfo.gfList[i].level))
            {
                HaveRedTip = true;
                return;
            }
        }
    } 

    public void Show()
    {
        gameObject.SetActive(true);
        InitComponent();
        SetMyUIData();
    }

    public void Hide()
    {
        // objSelect exists only after InitComponent, hence the guard.
        if (bInit) objSelect.SetActive(false);
        gameObject.SetActive(false);
    }

    private void SetMyUIData()
    {
        myCurUseGem = UnitySingleton<DataManager>.Instance.serverGrandInfo.nLvFundGem;
        // Reset so the following SetCurGrandFundData call does not take its same-tier early
        // return.
        curShowGrandType = 0;
        // With nothing invested the first tier is shown, and myCurBuyType is not assigned in this
        // branch.
        if (myCurUseGem <= 0)
        {
            SetCurGrandFundData(1);
        }
        else
        {
            myCurBuyType = UnitySingleton<DataManager>.Instance.GetGrandFundTypeBytGEM(myCurUseGem);
            SetCurGrandFundData(myCurBuyType);
        }

        // Buttons are shown only for tiers in this list; a tier type outside 1..3 would index past
        // btnSlectGrand.
        List<GrandFundInfo> grandL = UnitySingleton<DataManager>.Instance.GetGrandFundListWithBuyType(myCurBuyType);
        for (int i = 0; i < 3; i++)
        {
            btnSlectGrand[i].SetActive(false);
        }
        for (int i = 0; i < grandL.Count; i++)
        {
            btnSlectGrand[grandL[i].type - 1].SetActive(true);
            btnSlectGrand[grandL[i].type - 1].transform.FindChild("LabPrice").GetComponent<UILabel>().text = grandL[i].gemcost.ToString();
            if (grandL[i].type == myCurBuyType)
            {
                // This runs after SetCurGrandFundData, so NeedCostGem was computed from the
                // server's nLvFundGem rather than from this tier price.
                myCurUseGem = grandL[i].gemcost;
            }
        }

        // A single selectable tier leaves nothing to switch to, so the arrow is hidden and
        // ShowMySelectObj does nothing.
        if (grandL.Count == 1)
        {
            isBuyMax = true;
        }

        sprXZ.gameObject.SetActive(!isBuyMax);
        // Asks the grid to lay out its buttons again after their visibility changed.
        myGrid.repositionNow = true;
        labCurUseGem.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(503010), myCurUseGem);
    }

    private void SetCurGrandFundData(int grandType)
    {
        // The selector always closes, even when the same tier is chosen and the method returns
        // early.
        sprXZ.flip = UIBasicSprite.Flip.Nothing;
        objSelect.SetActive(false);
        if (curShowGrandType == grandType) return;
        curShowGrandType = grandType;
        GrandFundInfo gfInfo = UnitySingleton<DataManager>.Instance.GetGrandFundInfoBytType(grandType);
        labCurGem.text = gfInfo.gemcost.ToString();
        // E.g. a tier costing 1000 with 300 already invested gives a top-up of 700. A cheaper tier
        // gives zero or less, and then labNeedGem is not updated.
        NeedCostGem = gfInfo.gemcost - myCurUseGem;
        NowBuyGemTotalCost = gfInfo.gemcost;
      
        if (myCurBuyType == grandType)
        {
            labNeedGem.text = string.Empty;
        }
        else
        {
            if (NeedCostGem > 0)
            {
                labNeedGem.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(503011), NeedCostGem);
            }
        }

        // showList refers to the tier's own gfList, so the sort reorders DataManager's list in
        // place.
        showList = gfInfo.gfList;
        showList.Sort(SortList);
        // Buy appears only before any investment, the top-up button only for a tier higher than
        // the one bought, and the bought marker only on the bought tier.
        btnBuy.SetActive(myCurBuyType == 0);
        btnCBuy.SetActive(myCurBuyType != 0 && myCurBuyType < curShowGrandType);
        btnIsBuy.SetActive(myCurBuyType == curShowGrandType);
        ShowUIListData();
    }

    /// <summary>
    /// 0已领取，1未开启，2可领取
    /// </summary>
    /// <param name="gfA"></param>
    /// <param name="gfB"></param>
    /// <returns></returns>
    private int SortList(GrandFund gfA, GrandFund gfB)
    {
        // A higher status sorts first: claimable (2), then locked (1), then claimed (0), with ties
        // by ascending level. E.g. level 20 claimable, 40 locked and 10 claimed sort as 20, 40,
        // 10.
        int sA = CanGetReward(gfA);
        int sB = CanGetReward(gfB);
        if (sA > sB) return -1;
        if (sA < sB) return 1;
        if (sA == sB)
        {
            if (gfA.level < gfB.level) return -1;
            if (gfA.level == gfB.level) return 0;
        }
        return 1;
    }
    //0已领取，1未开启，2可领取
    private int CanGetReward(GrandFund gf)
    {
        // Locked when the player is below the reward's level; otherwise claimed once the gems
        // already received for that level reach RewardGem.
        int myLv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        if (myLv < gf.level) return 1;
        else
        {
            int myGetG = UnitySingleton<DataManager>.Instance.GetGrandFundGetedGemNum(gf.level);
            if (myGetG >= gf.RewardGem) return 0;
            else return 2;
        }
    }

    #region Click Event
    public void ShowMySelectObj()
    {
        // Toggles the tier dropdown and mirrors the arrow sprite while it is open; nothing happens
        // when only one tier exists.
        if (!isBuyMax)
        {
            if (!objSelect.activeSelf)
            {
                objSelect.SetActive(true);
                sprXZ.flip = UIBasicSprite.Flip.Horizontally;
            }
            else
            {
                objSelect.SetActive(false);
                sprXZ.flip = UIBasicSprite.Flip.Nothing;
            }
        }
    }

    //点击选择奖励档次
    public void OnClickSelect(string strName)
    {
        if (strName.StartsWith("Btn_Type"))
        {
            // The tier comes from the button name, e.g. Btn_Type2 gives 2; int.Parse throws if the
            // suffix is not a number.
            int btnType = int.Parse(strName.Replace("Btn_Type", string.Empty));
            SetCurGrandFundData(btnType);
        }
    }

    public void TryToBuy()
    {
        // Purchase is refused at or above OtherSetting.LevelFunNoBuyLv, before any gem check.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= OtherSetting.LevelFunNoBuyLv)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(503023));
            return;
        }
        // Affordability is checked against the top-up cost. The confirmation text differs for a
        // first purchase and for an upgrade, and both show NeedCostGem.
        if (GameCurrency.Gem >= NeedCostGem)
        {
            if (myCurUseGem > 0)
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(502205), NeedCostGem), MessageDisposType.BuyLevelFund, OnMessageEvent, null);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(502204), NeedCostGem), MessageDisposType.BuyLevelFund, OnMessageEvent, null);
            }

        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0, null);
        }
    }

    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only the OK button sends the purchase; any other button does nothing here.
        if (Event == EBtnType.OK)
        {
            _SendBuy();
        }
    }

    private void _SendBuy()
    {
        MSGC2S_MISC_INVESTLVFUND mis_ilv = new MSGC2S_MISC_INVESTLVFUND();
        // Only nGemCost is set, to the full price of the shown tier rather than NeedCostGem.
        mis_ilv.nGemCost = NowBuyGemTotalCost;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mis_ilv));
    }

    public void ShowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(503012, 100242, NGUIText.Alignment.Left);
    }
    #endregion

    private void ShowUIListData()
    {
        // Same wrap scheme as the other lists: with more than four rewards minIndex is 1 - count,
        // e.g. -5 for 6 rewards, and OnInitializeItem rebinds the views.
        if (showList.Count > MaxItemNum)
        {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                // The flag tells each view whether the bought tier already covers the shown tier.
                items[i].SetData(showList[i], (myCurBuyType >= curShowGrandType));
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i >= showList.Count)
                {
                    items[i].Hide();
                }
                else
                {
                    items[i].SetData(showList[i], (myCurBuyType >= curShowGrandType));
                }
            }
        }
        // Resets spring motion, scroll position and clip offset so each refill starts at the top.
        springP.enabled = false;
        panelView.ResetPosition();
        myPanel.transform.localPosition = new Vector3(172, 101);
        myPanel.clipOffset = Vector2.zero;
    }
    private void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Works only in wrap mode. A view's number is read from its name (item_Reward2 maps to
        // items[1]), and positive indices, which lie before the first reward, hide the view.
        if (showList.Count < (MaxItemNum + 1) || !bInit) return;
        if (go.name.StartsWith("item_Reward"))
        {
            int ItemIndex = 0;
            int.TryParse(go.name.Replace("item_Reward", string.Empty), out ItemIndex);
            if (realIndex > 0)
            {
                items[ItemIndex - 1].gameObject.SetActive(false);
                return;
            }

            int tempReIndex = Mathf.Abs(realIndex);
            if (showList.Count > tempReIndex)
            {
                items[ItemIndex - 1].SetData(showList[tempReIndex], (myCurBuyType >= curShowGrandType));
            }
        }
    }

    void FixedUpdate()
    {
        if (!bInit) return;
        // Each flag is cleared after use: brefreshUI rebuilds the screen from server data, and
        // brefreshItem only refreshes the button state of the four views.
        if (brefreshUI)
        {
            SetMyUIData();
            brefreshUI = false;
        }
        if (brefreshItem)
        {
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].SetBtnState();
            }
            brefreshItem = false;
        }
    }
}
