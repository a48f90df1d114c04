/*
 * Shows a recharge- or cost-ranking activity panel: its reward list, the minimum value text and a
 * phase line with a countdown. Show stores the type, and SetMyData reads the player's rank and
 * reward state from the static self-rank message. It then reads the static info message for that
 * type, which must be non-null, and fills five recycled item views. Once initialised, FixedUpdate
 * re-reads the reward state when bRefreshReward is raised and ticks the countdown once per
 * accumulated second. When the countdown reaches zero, it calls SetMyData again to move to the
 * next phase. ShowMyRank opens the child UIRARank with type 1 or 2.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRecARank : MonoBehaviour {
    const int MaxItemNum = 5;

    bool bInit = false;

    public static MSGS2C_MC_RECHARGERANK_INFO rechargeRankMsg = null;
    public static MSGS2C_MC_COSTRANK_INFO costRankMsg = null;

    /// <summary>
    /// Both stay -1 while no self-rank message exists for the current type. Both are passed to
    /// every item view.
    /// </summary>
    int MyRewardRank = -1;
    int MyRewardState = -1;

    public static MSGS2C_MC_RECHARGERANK_SELFRANK myRechareRankR = null;
    public static MSGS2C_MC_COSTRANK_SELFRANK myCostRankRewardM = null;




    /// <summary>
    /// Raised from outside; FixedUpdate clears it and re-reads the self-rank message for the
    /// current type.
    /// </summary>
    public static bool bRefreshReward = false;

    public static bool haveRechargeRankRed = false;
    public static bool haveCostRankRed = false;

    UILabel labActiveInfo;
    UILabel labInfo;

    UIRecAcitve_Type curShowType;

    UIRARank UIrRank;

    UIScrollView panelView;
    UIPanel uPanel;

    UIMyWrapContent myWrap;
    SpringPanel springP;
    List<MyRecRankActiveInfo> showList = new List<MyRecRankActiveInfo>();
    Item_RecRank[] items = new Item_RecRank[MaxItemNum];

    int curActiveState = 0;// 1 normal 2 getReward 3 over
    string strActiveTimeTip = string.Empty;
    /// <summary>
    /// Seconds left in the current phase, counted down by UpdateTheActiveTime.
    /// </summary>
    uint ActiveEndTime = 0;

    bool bTimeGo = false;
    /// <summary>
    /// Time left in the current one-second tick, reduced by the fixed time step.
    /// </summary>
    float useTime = 1;

    void InitComponent() {
        if(bInit) {
            return;
        }
        bInit = true;
        labActiveInfo = transform.FindChild("LabActiveInfo").GetComponent<UILabel>();
        labInfo = transform.FindChild("LabInfo").GetComponent<UILabel>();

        UIrRank = transform.FindChild("UIRRankS").GetComponent<UIRARank>();

        panelView = transform.FindChild("Panel").GetComponent<UIScrollView>();
        myWrap = panelView.GetComponent<UIMyWrapContent>();
        uPanel = panelView.GetComponent<UIPanel>();
        myWrap.InitThis();
        myWrap.onInitializeItem = OnInitializeItem;
        springP = myWrap.GetComponent<SpringPanel>();
        for (int i = 0; i < MaxItemNum; i++) {
            items[i] = myWrap.transform.FindChild("Item_Recharge" + (i + 1)).GetComponent<Item_RecRank>();
        }
    }

    public void Show(UIRecAcitve_Type sType)
    {
        this.gameObject.SetActive(true);
        InitComponent();
        curShowType = sType;
        SetMyData();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void ShowUIListData() {
        // Same layout rule as the ranking list but with five views; for example 8 entries gives
        // minIndex -7.
        if (showList.Count > MaxItemNum) {
            myWrap.maxIndex = 0;
            myWrap.minIndex = 1 - showList.Count;
            for (int i = 0; i < MaxItemNum; i++)
            {
                items[i].gameObject.SetActive(true);
                // The second argument is 0 for recharge and 1 for any other type.
                items[i].SetData(showList[i], curShowType == UIRecAcitve_Type.RechargeRankA ? 0 : 1, MyRewardRank, MyRewardState);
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
                    items[i].SetData(showList[i], 
                        curShowType == UIRecAcitve_Type.RechargeRankA ? 0 : 1, MyRewardRank, MyRewardState);
                }
            }
        }
        // Both branches end by disabling the spring and moving the panel to a fixed local position
        // with zero clip offset, so the list reopens at its top.
        springP.enabled = false;
        panelView.ResetPosition();
        uPanel.transform.localPosition = new Vector3(185, 245);
        uPanel.clipOffset = Vector2.zero;
    }

    void OnInitializeItem(GameObject go, int wrapIndex, int realIndex) {
        if (showList.Count < MaxItemNum + 1 || !bInit) {
            return;
        }
        if (go.name.StartsWith("Item_Recharge")) {
            int index_ = 0;
            int.TryParse(go.name.Replace("Item_Recharge", string.Empty), out index_);
            // A positive realIndex is above the first entry and hides that view. A zero or
            // negative realIndex, negated, indexes showList.
            if (realIndex > 0) {
                items[index_ - 1].gameObject.SetActive(false);
                return;
            }
            int realIndex_ = Mathf.Abs(realIndex);
            if (showList.Count > realIndex_) {
                items[index_ - 1].SetData(showList[realIndex_],
                    curShowType == UIRecAcitve_Type.RechargeRankA ? 0 : 1, MyRewardRank, MyRewardState);
            }
        }
    }

    void SetMyData() {
        // The reward state is set first, so the SetData calls made by ShowUIListData below receive
        // the current rank and state.
        if (curShowType == UIRecAcitve_Type.RechargeRankA) {
            SetRechargeState();
        } else if (curShowType == UIRecAcitve_Type.CostRankActive) {
            SetCostActiveState();
        }

        switch (curShowType) {
            case UIRecAcitve_Type.RechargeRankA://充值排行活动
                // Assigns the message's own list object instead of copying it.
                showList = rechargeRankMsg.showList;
                labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502233), rechargeRankMsg.nMinValue);
                SetActiveInfo(rechargeRankMsg.nStartTime, rechargeRankMsg.nEndTime, 
                    rechargeRankMsg.nRewardStartTime, rechargeRankMsg.nRewardEndTime);
                break;
            case UIRecAcitve_Type.CostRankActive://消费排行活动
                showList = costRankMsg.showList;
                labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502234), costRankMsg.nMinValue);
                SetActiveInfo(costRankMsg.nStartTime, costRankMsg.nEndTime,
                    costRankMsg.nRewardStartTime, costRankMsg.nRewardEndTime);
                break;
        }
        panelView.gameObject.SetActive(true);
        ShowUIListData();
    }

    /// <summary>
    /// Pushes one rank and state to all five views.
    /// </summary>
    void RefreshRewradGet(int rank, int state)
    {
        for (int i=0; i< MaxItemNum; i++)
        {
            items[i].RefreshMyReward(rank, state);
        }
    }

    void SetActiveInfo(uint StartTime, uint EndTime, uint startGTime, uint EndGTime) {
        // Server times are in seconds; multiplying by 1000L widens them to long milliseconds, so
        // large values do not overflow uint.
        System.DateTime dTimeStart = Helper.GetServerUTCTime(StartTime * 1000L);
        System.DateTime dTimeEnd = Helper.GetServerUTCTime(EndTime * 1000L);
        System.DateTime dTimeGetRewardStart = Helper.GetServerUTCTime(startGTime * 1000L);
        System.DateTime dTimeGetRewardEnd = Helper.GetServerUTCTime(EndGTime * 1000L);

        uint cTimeNow = Global.ServerTimeForSecond;
        // Phase 1 runs until EndTime, phase 2 until EndGTime, then phase 3. For example, EndTime
        // 1000, EndGTime 2000 and now 1500 give phase 2 with 500 seconds remaining.
        curActiveState = cTimeNow < EndTime ? 1 : (cTimeNow < EndGTime ? 2 : 3);

        bTimeGo = curActiveState != 3;
        useTime = 1;
        if (curActiveState == 1) {
            ActiveEndTime = EndTime - cTimeNow;
            strActiveTimeTip = curShowType != UIRecAcitve_Type.RechargeRankA ? 
                UnitySingleton<DataManager>.Instance.GetString(502225) 
                : UnitySingleton<DataManager>.Instance.GetString(502222);

            // The filled text becomes a format string itself: {0} in the result receives the
            // countdown, both here and on every tick.
            strActiveTimeTip = string.Format(strActiveTimeTip,
                dTimeStart.Month, dTimeStart.Day, dTimeEnd.Month, dTimeEnd.Day,
                UnitySingleton<DataManager>.Instance.GetString(502235),
                dTimeGetRewardStart.Month, dTimeGetRewardStart.Day, dTimeGetRewardEnd.Month, dTimeGetRewardEnd.Day);

            labActiveInfo.text = string.Format(strActiveTimeTip, GetActiveTimeShow(ActiveEndTime));
        } else if (curActiveState == 2) {
            ActiveEndTime = EndGTime - cTimeNow;
            strActiveTimeTip = curShowType == UIRecAcitve_Type.RechargeRankA ? 
                UnitySingleton<DataManager>.Instance.GetString(502231) 
                : UnitySingleton<DataManager>.Instance.GetString(502231);

            // In phase 2 the argument order differs: reward dates come before the extra text.
            strActiveTimeTip = string.Format(strActiveTimeTip,
                dTimeStart.Month, dTimeStart.Day, dTimeEnd.Month, dTimeEnd.Day,
                dTimeGetRewardStart.Month, dTimeGetRewardStart.Day, dTimeGetRewardEnd.Month, dTimeGetRewardEnd.Day,
                UnitySingleton<DataManager>.Instance.GetString(502235));

            labActiveInfo.text = string.Format(strActiveTimeTip, GetActiveTimeShow(ActiveEndTime));
        } else if (curActiveState == 3) {
            // Phase 3 shows fixed text with no countdown, because bTimeGo is false.
            string tip = curShowType == UIRecAcitve_Type.RechargeRankA ? 
                UnitySingleton<DataManager>.Instance.GetString(502231) 
                : UnitySingleton<DataManager>.Instance.GetString(502231);
            labActiveInfo.text = string.Format(tip,
                dTimeStart.Month, dTimeStart.Day, dTimeEnd.Month, dTimeEnd.Day,
                dTimeGetRewardStart.Month, dTimeGetRewardStart.Day, dTimeGetRewardEnd.Month, dTimeGetRewardEnd.Day,
                UnitySingleton<DataManager>.Instance.GetString(502236));
        }
    }

    void UpdateTheActiveTime() {
        if (bTimeGo) {
            useTime -= Time.fixedDeltaTime;
            // Epsilon absorbs float rounding after repeated subtraction. Resetting to 1 removes
            // exactly one second per tick.
            if (useTime <= Mathf.Epsilon) {
                useTime = 1;
                // ActiveEndTime is unsigned, so this check keeps it from wrapping below zero.
                if (ActiveEndTime > 0) {
                    ActiveEndTime -= 1;

                    labActiveInfo.text = string.Format(strActiveTimeTip, GetActiveTimeShow(ActiveEndTime));
                    if (ActiveEndTime <= 0) {// get new state
                        // At zero, SetMyData recomputes the phase from the current server time,
                        // for example moving from phase 1 to phase 2.
                        SetMyData();
                    }
                }
            }
        }
    }

    string GetActiveTimeShow(uint sTime) {
        // For example, 3725 seconds gives hour 1 and minute 2, each passed to Helper.IntToString
        // with 2. Leftover seconds are dropped.
        uint sTimeHour = sTime / 3600;
        uint sTimeMin = (sTime % 3600) / 60;
        return Helper.IntToString((int)sTimeHour, 2) + ":" + Helper.IntToString((int)sTimeMin, 2);
    }

    void SetRechargeState()
    {

        // No self-rank message means no reward is marked. In that case the item views are not
        // refreshed here.
        if (myRechareRankR == null)
        {
            MyRewardRank = -1;
            MyRewardState = -1;
            return;
        }
        MyRewardRank = myRechareRankR.rank;
        MyRewardState = myRechareRankR.rewardstate;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshMyReward(myRechareRankR.rank, myRechareRankR.rewardstate);
        }
    }

    void SetCostActiveState()
    {
        if (myCostRankRewardM == null)
        {
            MyRewardRank = -1;
            MyRewardState = -1;
            return;
        }
        MyRewardRank = myCostRankRewardM.rank;
        MyRewardState = myCostRankRewardM.rewardstate;

        for (int i = 0; i < MaxItemNum; i++)
        {
            items[i].RefreshMyReward(myCostRankRewardM.rank, myCostRankRewardM.rewardstate);
        }
    }

    /// <summary>
    /// These numbers match UIRARank's types: 1 for recharge, 2 for cost.
    /// </summary>
    public void ShowMyRank() {
        if (curShowType == UIRecAcitve_Type.RechargeRankA) {
            UIrRank.Show(1);
        } else if (curShowType == UIRecAcitve_Type.CostRankActive) {
            UIrRank.Show(2);
        }
    }

    public void ShowHelp()
    {
        if (curShowType == UIRecAcitve_Type.RechargeRankA)
        {
            UnitySingleton<UIManager>.Instance.ShowHelp(502220, 100242, NGUIText.Alignment.Left);
        }
        else if (curShowType == UIRecAcitve_Type.CostRankActive)
        {
            UnitySingleton<UIManager>.Instance.ShowHelp(502221, 100242, NGUIText.Alignment.Left);
        }
    }

    void FixedUpdate()
    {
        // Before the first Show, the labels and items are not looked up, so nothing may run.
        if (!bInit)
        {
            return;
        }
        if (bRefreshReward)
        {
            bRefreshReward = false;
            if (curShowType == UIRecAcitve_Type.RechargeRankA)
            {                
                SetRechargeState();
            }
            else if(curShowType == UIRecAcitve_Type.CostRankActive)
            {
                SetCostActiveState();
            }
        }
        UpdateTheActiveTime();
    }
}
