/*
 * Shows a VIP investment panel and its daily reward rows. UIVipInvest picks the tier from the
 * stored buy level, or from the player's level before buying, sorts that tier's days and lays them
 * out in a wrap list of four reused Item_VipInvest rows. Each row takes its day's goods and reads
 * a claim state from UIRechargeSyetem.vipInvestMsg. Other code sets the static bRefreshItem or
 * bRefreshUI flags, and FixedUpdate consumes each set flag with one redraw. CheckRed sets
 * HaveRedTip when an investment is active and its current day isn't among the claimed days.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_VipInvest : MonoBehaviour
{
    private bool bInit = false;
    private UILabel labDesc;
    private GameObject objIsGet;
    private GameObject objIsNotGet;
    private GameObject objNoBuy;
    private GameObject btnGet;
    int curDay = 0;
    /// <summary>
    /// Six reward slots, matched to children Reward/Item_Goods_1 to 6; goods past the sixth in a
    /// day aren't shown.
    /// </summary>
    Item_Good[] items = new Item_Good[6];

    void InitComponent()
    {
        if (bInit) return; bInit = true;

        labDesc = transform.FindChild("Label_Des").GetComponent<UILabel>();
        objIsGet = transform.FindChild("sprIsGet").gameObject;
        objIsNotGet = transform.FindChild("ObjIsNotGet").gameObject;
        objNoBuy = transform.FindChild("btn_NoBuy").gameObject;
        btnGet = transform.FindChild("btn_Get").gameObject;
        for (int i = 0; i < 6; i++)
        {
            items[i] = transform.FindChild("Reward/Item_Goods_" + (i + 1)).GetComponent<Item_Good>();
        }
    }


    /// <summary>
    /// The day is stored first because _SetBtnState looks up the claim state by curDay. Slots
    /// beyond mcr.goods.Count are emptied, so a reused row keeps no goods from the day it showed
    /// before.
    /// </summary>
    public void SetData(VipInvestDay mcr)
    {
        InitComponent();
        curDay = mcr.day;
        this.gameObject.SetActive(true);
        labDesc.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500238), curDay);
        for (int i = 0; i < 6; i++)
        {
            if (i < mcr.goods.Count)
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(mcr.goods[i].GoodsIndex), mcr.goods[i].GoodsNum);
            }
            else
            {
                items[i].ShowEmpty();
            }
        }

        _SetBtnState();
    }

    private void _SetBtnState()
    {
        // Each state code shows one widget: 1 shows sprIsGet, 4 shows ObjIsNotGet, 0 or 3 show
        // btn_NoBuy, and 2 shows btn_Get; any other value hides all four.
        int state = UIRechargeSyetem.vipInvestMsg.GetRewardState(curDay);     // 当前奖励的状态
        objIsGet.SetActive(state == 1);
        objIsNotGet.SetActive(state == 4);
        objNoBuy.SetActive(state == 0 || state == 3);
        btnGet.SetActive(state == 2);
    }

    /// <summary>
    /// Re-reads only the claim state; the goods stay as the last SetData left them.
    /// </summary>
    public void Refresh()
    {
        _SetBtnState();
    }


    /// <summary>
    /// Sends the claim message as a bare type with no day or other field set here.
    /// </summary>
    public void SendGet()
    {
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_REWARDVIPINVEST>();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}


public class UIVipInvest : MonoBehaviour
{
    /// <summary>
    /// Set from outside; FixedUpdate clears it, then redraws the claimable-day count and every
    /// row's claim state.
    /// </summary>
    public static bool bRefreshItem = false;

    /// <summary>
    /// Makes FixedUpdate rerun SetUIData and refresh row states; the wrap list isn't laid out
    /// again, so the rows keep the day data they already hold.
    /// </summary>
    public static bool bRefreshUI = false;
    UILabel labGem;
    GameObject objIsBuy;
    GameObject btnBuy;
    UILabel labCanGetNum;
    int gemCost = 0;




    bool bInit = false;


    private int CurRechargeDay;
    static public bool HaveRedTip = false;

    const int MaxItemNum = 4;//控件Item数量


    private int NeedVipLevel = 0;
    private int maxGetDay;
    /// <summary>
    /// Resets to false first so a stale true can't survive. HaveRedTip ends true only when
    /// vipInvestMsg exists, curday isn't -1, and getDay doesn't contain curday.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        if (UIRechargeSyetem.vipInvestMsg == null || UIRechargeSyetem.vipInvestMsg.curday == -1)
            return;

        if (UIRechargeSyetem.vipInvestMsg.getDay.Contains(UIRechargeSyetem.vipInvestMsg.curday))
            return;

        HaveRedTip = true;
    }

    void InitComponent()
    {
        if (bInit) return; bInit = true;

        labGem = transform.FindChild("Lab_Gem").GetComponent<UILabel>();
        objIsBuy = transform.FindChild("objIsBuy").gameObject;
        btnBuy = transform.FindChild("btn_Buy").gameObject;
        labCanGetNum = transform.FindChild("Lab_LastGetNum").GetComponent<UILabel>();
        panelView = transform.FindChild("PanelReward").GetComponent<UIScrollView>();
        uPanel = panelView.GetComponent<UIPanel>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        // The wrap content is initialised before its item callback is hooked up. The four rows are
        // then found as children item_Reward1 to 4.
        myWrap.InitThis(); 
        myWrap.onInitializeItem = OnInitializeItem;
        springP = myWrap.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; ++i)
        {
            items[i] = myWrap.transform.FindChild("item_Reward" + (i + 1)).GetComponent<Item_VipInvest>();
        }
    }

    List<VipInvestDay> showList = new List<VipInvestDay>();
    Item_VipInvest[] items = new Item_VipInvest[MaxItemNum];
    /// <summary>
    /// The order matters: SetUIData fills and sorts showList, which ShowUIListData then lays out.
    /// </summary>
    public void Show()
    {
        InitComponent();
        SetUIData();
        ShowUIListData();
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    private void SetUIData()
    {
        // With no message or curday -1, the tier comes from the player's current level; otherwise
        // it comes from buylevel in the message.
        int level = UIRechargeSyetem.vipInvestMsg == null || UIRechargeSyetem.vipInvestMsg.curday == -1 ? UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel : UIRechargeSyetem.vipInvestMsg.buylevel;
        VipInvestInfo vii = UnitySingleton<DataManager>.Instance.miscConfig.GetVipInvestInfoBuyLevel(level);
        // On a missing tier this returns early, leaving the previous showList, cost and VIP
        // requirement in place.
        if (vii == null)
        {
            if (LOG.LogError) Debug.LogError("没有找到VIP投资的等级信息 Level " + level);
            return;
        }

        showList = vii.dayInfo;
        gemCost = vii.GemCost;
        NeedVipLevel = vii.NeedVip;
        maxGetDay = vii.MaxDay;
        labCanGetNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500235), UIRechargeSyetem.vipInvestMsg.GetCanGetDay(maxGetDay));
        labGem.text = gemCost.ToString();
        CurRechargeDay = UIRechargeSyetem.vipInvestMsg.curday;
        // showList refers to vii.dayInfo, so this sorts the config's own list in place.
        showList.Sort(_Sort);
        objIsBuy.SetActive(UIRechargeSyetem.vipInvestMsg.curday != -1);
        btnBuy.SetActive(UIRechargeSyetem.vipInvestMsg.curday == -1);
    }

    private int _Sort(VipInvestDay mA, VipInvestDay mB)
    {
        // With no purchase, days sort ascending. Otherwise curday comes first, then the later days
        // ascending, then the earlier days ascending. For example, days 1 to 5 with curday 3 sort
        // as 3, 4, 5, 1, 2.
        if (CurRechargeDay == -1) return mA.day >= mB.day ? 1 : -1;

        if (mA.day == CurRechargeDay && mB.day != CurRechargeDay)
            return -1;
        else if (mA.day != CurRechargeDay && mB.day == CurRechargeDay)
            return 1;
        else if (mA.day < CurRechargeDay && mB.day >= CurRechargeDay)
            return 1;
        else if (mA.day >= CurRechargeDay && mB.day < CurRechargeDay)
            return -1;

        return mA.day >= mB.day ? 1 : -1;
    }

    public void TryBuy()
    {
        // The VIP level is checked first, then the gem balance. The buy message goes out only when
        // both pass, and it carries no price or tier.
        if (MyVip.VipRealLV < NeedVipLevel)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, string.Format(UnitySingleton<DataManager>.Instance.GetString(500236), NeedVipLevel));
        }
        else
        {
            if (GameCurrency.Gem >= gemCost)
            {
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MISC_BUYVIPINVEST>();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
            }
        }
    }

    ///////////// 以下为List显示代码
    private UIScrollView panelView;
    private UIPanel uPanel;
    UIMyWrapContent myWrap;
    private SpringPanel springP;
    public void SHowHelp()
    {
        UnitySingleton<UIManager>.Instance.ShowHelp(500234, 100242, NGUIText.Alignment.Left);
    }

    private void ShowUIListData()
    {

        // With more days than rows the list scrolls downward. maxIndex 0 and minIndex 1 - Count
        // let realIndex run from 0 down to -(Count - 1), one step per day; for example, 7 days
        // give minIndex -6.
        if (showList.Count > MaxItemNum)//判断数据数量
        {
            myWrap.maxIndex = 0;    //仅支持向下滚动
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].gameObject.SetActive(true);
                items[i].SetData(showList[i]); 
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
            }
        }
        else
        {
            // With Count at most 4, rows past the data are hidden. minIndex is still set, and
            // maxIndex keeps whatever value it had.
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; ++i)
            {
                items[i].transform.localPosition = new Vector3(0, -myWrap.itemSize * i, 0);
                if (i < showList.Count)
                {
                    items[i].SetData(showList[i]); 
                }
                else
                {
                    items[i].Hide(); 
                }
            }
        }
        // The spring is stopped, the scroll view reset and the panel placed back at its start with
        // a zero clip offset, so each Show starts at the first sorted day.
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(172, 101);
        uPanel.clipOffset = Vector2.zero;

    }

     void RefreshItem()
    {
        for (int i = 0; i < MaxItemNum; i++)
            items[i].Refresh();
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex)
    {
        // Row recycling only applies after InitComponent and when there are more than four days.
        if (!bInit || showList.Count < MaxItemNum + 1)
            return;

        if (go.name.StartsWith("item_Reward"))
        {
            int index = 0;
            // The row index comes from the child's name suffix; for example, item_Reward3 maps to
            // items[2].
            int.TryParse(go.name.Replace("item_Reward", string.Empty), out index);
            // A positive realIndex lies before the first day, so the row placed there is hidden.
            if (realIndex > 0)
            {       
                items[index - 1].gameObject.SetActive(false);//项重排
                return;
            }

            // Here realIndex is 0 or negative, and its absolute value is the showList index; for
            // example, realIndex -5 shows the sixth day.
            int mIndex = Mathf.Abs(realIndex);
            if (showList.Count > mIndex)
            {
                items[index - 1].SetData(showList[mIndex]);  
            }
        }
    }


    void FixedUpdate()
    {
        // Flags are acted on only after InitComponent. Each flag is cleared before its work, so
        // one set causes exactly one refresh.
        if (!bInit) return;

        if (bRefreshItem)
        {
            bRefreshItem = false;
            labCanGetNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500235), UIRechargeSyetem.vipInvestMsg.GetCanGetDay(maxGetDay));

            RefreshItem();
        }

        if (bRefreshUI)
        {
            bRefreshUI = false;

            SetUIData();
            RefreshItem();
        }
    }
}
