/*
 * Window for the cloud-buy activity. It shows the reward pool, prices, the server's remaining
 * count, the player's buy count, a countdown to the next draw, a buyer log and a pop-out list of
 * past rewards. Data comes from DataManager's cloudBuyServerInfo, CloudBuyPlayers and
 * cloudBuyLogs. Public static bRefresh flags are read in FixedUpdate, where each is cleared and
 * the matching part is redrawn. Show first looks up child components once, then runs ShowData,
 * which hides the window when no activity info exists or the activity has ended.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class UICloudBuy : UIWindow {
    /// <summary>
    /// This is the number of pooled rows, Item_Reward_1 to Item_Reward_5, and also the count above
    /// which the list uses wrapping.
    /// </summary>
    const int MaxItemNum = 5;
    public static bool bRefreshUI = false;
    public static bool bRefreshBuyLog = false;
    public static bool bRefreshServerNum = false;
    public static bool bRefreshReward = false;

    UILabel labRewardTime;
    UILabel labBigNum;
    UILabel labLastNum;
    UILabel labMyBuyNum;
    UILabel labPrice;
    UILabel labBuyLog;

    UISprite sprPriceType;

    UILabel labBigRewardPrice;
    UISprite sprBigRewardPrice;

    Item_Good itemBigReward;
    Item_Good[] itemBaseReards = new Item_Good[4];

    bool bInit = false;

    int buyPriceType;
    int BuyThisPrice;
    /// <summary>
    /// Seconds left until the next reward draw, counted down by UpdateEndTime.
    /// </summary>
    uint EndTime;

    /// <summary>
    /// Counts down one second of fixed time between countdown ticks.
    /// </summary>
    float useTime = 1.0f;
    bool bTimeGo = false;

    GameObject objRewardList;
    UIScrollView panelView;
    UIMyWrapContent myWrap;
    UIPanel uiPanel;
    SpringPanel springP;
    List<CloudBuyLogInfo> showList = new List<CloudBuyLogInfo>();
    Item_CloudBuy[] items = new Item_CloudBuy[MaxItemNum];

    /// <summary>
    /// Offset last passed to ShowUIListData. OnInitializeItem measures realIndex against it.
    /// </summary>
    int curMoveNum = 0;
    /// <summary>
    /// The bInit guard makes this run once, so SetBuyLog can also call it safely.
    /// </summary>
    void InitComponent() {
        if (bInit) {
            return;
        }
        bInit = true;

        labRewardTime = transform.Find("Lab_BuyTime").GetComponent<UILabel>();
        labBigNum = transform.Find("Lab_BigRewardNum").GetComponent<UILabel>();
        labLastNum = transform.Find("Lab_BLastNum").GetComponent<UILabel>();
        labMyBuyNum = transform.Find("Lab_BuyNum").GetComponent<UILabel>();
        labPrice = transform.Find("Btn_GoBuy/LabGem").GetComponent<UILabel>();
        sprPriceType = transform.Find("Btn_GoBuy/sprPrice").GetComponent<UISprite>();
        labBuyLog = transform.Find("LabBuyLog").GetComponent<UILabel>();

        labBigRewardPrice = transform.Find("Lab_BigRewardPrice").GetComponent<UILabel>();
        sprBigRewardPrice = transform.Find("sprBigRewardPrice").GetComponent<UISprite>();

        itemBigReward = transform.Find("Item_BigReward").GetComponent<Item_Good>();

        for (int i = 0; i < 4; i++) {
            itemBaseReards[i] = transform.Find("Rewards/Item_Goods" + i).GetComponent<Item_Good>();
        }

        objRewardList = transform.Find("UILastReward").gameObject;
        panelView = objRewardList.transform.Find("Panel").GetComponent<UIScrollView>();

        myWrap = panelView.GetComponent<UIMyWrapContent>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;

        uiPanel = panelView.GetComponent<UIPanel>();
        springP = panelView.GetComponent<SpringPanel>();

        for (int i = 0; i < MaxItemNum; i++) {
            items[i] = panelView.transform.Find("Item_Reward_" + (i + 1).ToString()).GetComponent<Item_CloudBuy>();
        }
    }

    public override void Show() {
        base.Show();

        InitComponent();

        ShowData();
    }

    public void ShowCloudBuyHelp() {
        UnitySingleton<UIManager>.Instance.ShowHelp(500221, 100242, NGUIText.Alignment.Left);
    }

    public override void Hide() {
        base.Hide();
    }

    void ShowData() {
        MSGS2C_MC_CLOUDBUY_ACTIVITYINFO info = UnitySingleton<DataManager>.Instance.cloudBuyServerInfo;
        // A missing info hides the window silently. An ended activity also shows tip 500225 and
        // calls SetCloudBuyShow(false) before hiding.
        if (info == null || info.activeEndTime <= Global.ServerTimeForSecond) {
            if (info != null && info.activeEndTime <= Global.ServerTimeForSecond) {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500225));
                UnitySingleton<UIManager>.Instance.SetCloudBuyShow(false);
            }
            Hide();
            return;
        }
        EndTime = info.nextrewardtime - Global.ServerTimeForSecond;
        // One is added because UpdateEndTime decrements before drawing: 10 seconds left becomes
        // 11, and the label first shows 10.
        EndTime += 1;
        UpdateEndTime();

        labBigNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500218), info.specount);
        itemBigReward.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)info.speindex), info.specount, false);

        labLastNum.text = info.serverremaincount.ToString();

        buyPriceType = info.buypricetype;
        BuyThisPrice = info.buyprice;

        labBigRewardPrice.text = info.speprice.ToString();
        sprBigRewardPrice.spriteName = GameCurrency.GetCurrencyIcon(info.spepricetype);

        for (int i = 0; i < 4; i++) {
            // A goodsindex of 0 marks an empty slot. The loop reads the first four goods entries.
            if (info.goods[i].goodsindex == 0) {
                itemBaseReards[i].ShowEmpty(null);
            }
            else {
                itemBaseReards[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(info.goods[i].goodsindex), info.goods[i].goodscount, false);
            }
        }

        labMyBuyNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500219), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("PlayerCloudBuyCount"));
        labPrice.text = info.buyprice.ToString();
        sprPriceType.spriteName = GameCurrency.GetCurrencyIcon(info.buypricetype);

        // Starts the per-second countdown in FixedUpdate.
        bTimeGo = true;

        SetBuyLog();
    }

    void SetBuyLog() {
        InitComponent();

        string iShowTxT = string.Empty;
        // Each buyer is formatted with string 500220, and entries are joined by newlines with no
        // leading newline.
        for (int i = 0; i < UnitySingleton<DataManager>.Instance.CloudBuyPlayers.Count; i++) {
            if (!string.IsNullOrEmpty(iShowTxT)) {
                iShowTxT += "\n";
            }
            iShowTxT += string.Format(UnitySingleton<DataManager>.Instance.GetString(500220), UnitySingleton<DataManager>.Instance.CloudBuyPlayers[i]);
        }

        labBuyLog.text = iShowTxT;
    }

    void UpdateEndTime() {
        EndTime--;
        // EndTime is unsigned, so this fires only when it reaches exactly 0, which stops the
        // ticking.
        if (EndTime <= 0) {
            EndTime = 0;
            bTimeGo = false;
        }
        labRewardTime.text = Helper.GetTimeShow((int)EndTime);
    }

    public void ShowRewardList() {
        showList = UnitySingleton<DataManager>.Instance.cloudBuyLogs;
        // An empty log shows tip 500224 and the list stays closed.
        if (showList.Count == 0) {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500224));
            return;
        }
        objRewardList.SetActive(true);
        ShowUIListData(0);
    }

    public void CloseRewardList() {
        objRewardList.SetActive(false);
    }

    void ShowUIListData(int showItemPos) {
        curMoveNum = showItemPos;

        // The wrap range runs downward from the offset: 8 entries at offset 0 give minIndex -7 and
        // maxIndex 0.
        myWrap.minIndex = -showList.Count + 1 + showItemPos;
        myWrap.maxIndex = 0 + showItemPos;

        // With more than five entries, wrapping is on and all five rows are active and filled from
        // the start of the list.
        if (showList.Count > MaxItemNum) {
            myWrap.enabled = true;
            for (int i = 0; i < MaxItemNum; i++) {
                items[i].gameObject.SetActive(true);
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if (i + showItemPos < showList.Count) {
                    items[i].SetData(showList[i]);
                }
            }
            panelView.ResetPosition();
        }
        else {
            // With five or fewer entries, wrapping is off, rows past the entry count are hidden
            // and the others are filled in order.
            myWrap.enabled = false;
            for (int i = 0; i < MaxItemNum; i++) {
                items[i].transform.localPosition = new Vector3(0f, -myWrap.itemSize * i, 0f);
                if (i >= showList.Count) {
                    items[i].Hide();
                    continue;
                }
                items[i].SetData(showList[i]);
            }
            panelView.ResetPosition();
        }

        // The panel position and clip offset are reset so the list starts at its top. The spring
        // is disabled to stop any scroll animation still running.
        uiPanel.transform.localPosition = new Vector3(0f, 53f, 0f);
        uiPanel.clipOffset = Vector2.zero;

        springP.enabled = false;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        // This wrap callback does nothing unless the view is set up and there are more than five
        // entries.
        if (showList.Count < MaxItemNum + 1 || !bInit) {
            return;
        }

        if (go.name.StartsWith("Item_Reward_")) {
            int index = 0;
            // The row number is parsed from the name suffix, so Item_Reward_3 maps to items[2].
            int.TryParse(go.name.Replace("Item_Reward_", string.Empty), out index);
            // A positive distance is above the first entry and hides the row. Otherwise the row
            // shows entry |disNum|: realIndex -6 at offset 0 shows showList[6]. Indices past the
            // end leave the row unchanged.
            int disNum = realIndex - curMoveNum;
            if (disNum > 0) {
                items[index - 1].gameObject.SetActive(false);
                return;
            }

            int disN = Mathf.Abs(disNum);
            if (showList.Count > disN) {
                items[index - 1].SetData(showList[disN]);
            }
        }
    }

    public void TryToBuy() {
        // With enough of the price currency, the buy request is sent. Otherwise ShowNoGoodTip is
        // shown for that currency's goods index.
        if (GameCurrency.GetCurrencyEnough((EMoneyList)buyPriceType, BuyThisPrice)) {
            UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_MC_CLOUDBUY_BUY>();
        }
        else {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(buyPriceType), 0, null);
        }
    }

    void FixedUpdate() {
        if (!bInit) {
            return;
        }
        if (bTimeGo) {
            // The countdown ticks once per accumulated second of fixed time.
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.0001f) {
                UpdateEndTime();
                useTime = 1.0f;
            }
        }
        if (bRefreshUI) {
            // Each flag is reset before its redraw, so one set causes one redraw.
            bRefreshUI = false;
            ShowData();
        }
        if (bRefreshBuyLog) {
            bRefreshBuyLog = false;
            SetBuyLog();
        }
        if (bRefreshServerNum) {
            bRefreshServerNum = false;
            // Only the two count labels are refreshed, without rebuilding the rest of the window.
            labMyBuyNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500219), UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("PlayerCloudBuyCount"));
            labLastNum.text = UnitySingleton<DataManager>.Instance.cloudBuyServerInfo.serverremaincount.ToString();
        }
        if (bRefreshReward) {
            bRefreshReward = false;
            // The reward list is rebuilt only while it is open.
            if (objRewardList.activeSelf) {
                ShowRewardList();
            }
        }

    }
}
