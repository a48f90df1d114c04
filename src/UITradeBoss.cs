/*
 * Drives the boss ranking window. Show only sends a rank request for type 1. FixedUpdate later
 * calls SetData when the static refreshUI flag is raised and the static myRankInfo is set. SetData
 * fills the rank list, the family score progress toward the current tier, the reward icons, the
 * next-tier goods, the rank text, the entry cost and the activity countdown. EnterError and
 * rewardErrorType keep the reason attacking or claiming is blocked, and _OnClick reads them to
 * send a request or show the matching tip. A countdown ticks once a second and, on expiry, either
 * refreshes the data or re-requests the shown rank.
 */
using UnityEngine;
using System;

public class UITradeBoss : UIWindow {
    private bool bInit = false;
    /// <summary>
    /// Goods index of the current tier reward. Zero makes the reward icon click do nothing.
    /// </summary>
    private int curBossRewardID = 0;
    /// <summary>
    /// Rank type on screen (1, 2 or 3). It stops the tab buttons from re-requesting the same tab
    /// and is re-requested when the running countdown ends.
    /// </summary>
    private int curSelectRank = 0;

    /// <summary>
    /// Read by SetData and SetRewardState and cleared by Hide, so the refresh flags are ignored
    /// until it is set again.
    /// </summary>
    public static MSGS2C_FVE_RANKINFO myRankInfo = null;
    /// <summary>
    /// Polled and cleared in FixedUpdate; raising it makes the window rebuild from myRankInfo.
    /// </summary>
    public static bool refreshUI = false;
    /// <summary>
    /// Polled and cleared in FixedUpdate; raising it recomputes only the claim state.
    /// </summary>
    public static bool refreshRewardState = false;

    private UITradeBossRank bossRank = null;

    private UISprite sprMyRewardRank;
    private UISprite sprRewardIcon;
    private UISprite sprRewardQua;
    private UISlider sliReward;
    private UILabel labRewardTip;
    private UILabel labRewardProNum;

    private UILabel labJoinNum;
    private UILabel labLastTime;

    private UISprite sprPriceIcon;
    private UILabel labPrice;

    private UILabel labMyScore;
    private UILabel labTradeScore;

    private UITradeBossRewardShow objRewardShow;

    private Item_Good goodsNext;
    private UILabel labT1;
    private UILabel labT2;
    private UILabel labT3;
    /// <summary>
    /// Entry block code. 0 allows entry, 1 means not started, 2 means the entry count is used up, 3
    /// means too little currency, 4 means no price entry exists for the next entry, and 5 means the
    /// trade job is below 2. SetEnterCostData sets it and CheckActiveTime may overwrite it with 1.
    /// </summary>
    private int EnterError = 0;
    private GameObject objYSDReward;
    private Item_Good yReward;
    private UILabel labYRewardTip;

    /// <summary>
    /// True when the previous record can be claimed; it also toggles the claim panel.
    /// </summary>
    public static bool HaveReward = false;
    /// <summary>
    /// Claim block code. 1 means no record score, 2 means the record is not marked entered, and 3
    /// means reward state 2. It keeps its old value when HaveReward is true.
    /// </summary>
    private int rewardErrorType = 0;
    /// <summary>
    /// Seconds left on the countdown shown in labLastTime. It goes down by one per tick.
    /// </summary>
    private int LastCheckTime = 0;
    /// <summary>
    /// Length in seconds of the current phase: the activity duration while running, or the rest of
    /// the day while waiting.
    /// </summary>
    private float MaxTime = 0;
    private bool bTimeGo = false;

    /// <summary>
    /// Time left until the next one-second countdown tick.
    /// </summary>
    private float useTime = 1f;
    /// <summary>
    /// Cycles down from 864 and wraps, one step per tick.
    /// </summary>
    private int sUseTime = 864;
    /// <summary>
    /// 1 while waiting for the start, 2 while running; it chooses what happens when the countdown
    /// ends.
    /// </summary>
    private byte TimeType = 0;


    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;

        // Most widgets sit under UIMyDetailInfo. The rank labels hang under the UIRank list, and
        // the claimable-reward widgets sit under ObjGetReward.
        Transform myInfoTran = transform.FindChild("UIMyDetailInfo");
        sprMyRewardRank = myInfoTran.FindChild("SprRank").GetComponent<UISprite>();
        sprRewardQua = myInfoTran.FindChild("SprRewardQuality").GetComponent<UISprite>();
        sprRewardIcon = myInfoTran.FindChild("SprReward").GetComponent<UISprite>();
        
        sliReward = myInfoTran.FindChild("Sli_Reward").GetComponent<UISlider>();
        labRewardTip = myInfoTran.FindChild("Lab_RewardPro").GetComponent<UILabel>();
        labRewardProNum = myInfoTran.FindChild("Lab_RewardProNum").GetComponent<UILabel>();

        labJoinNum = myInfoTran.FindChild("Lab_JoinNum").GetComponent<UILabel>();
        labLastTime = myInfoTran.FindChild("Lab_LastTime").GetComponent<UILabel>();

        sprPriceIcon = myInfoTran.FindChild("sprHB").GetComponent<UISprite>();
        labPrice = myInfoTran.FindChild("Lab_Price").GetComponent<UILabel>();

        labMyScore = myInfoTran.FindChild("Lab_MyNum").GetComponent<UILabel>();
        labTradeScore = myInfoTran.FindChild("Lab_MyTradeScore").GetComponent<UILabel>();

        bossRank = transform.FindChild("UIRank").GetComponent<UITradeBossRank>();
        labT1 = bossRank.transform.FindChild("Label_T1").GetComponent<UILabel>();
        labT2 = bossRank.transform.FindChild("Label_T2").GetComponent<UILabel>();
        labT3 = bossRank.transform.FindChild("Label_T3").GetComponent<UILabel>();
        objRewardShow = transform.FindChild("UIRewardHelp").GetComponent<UITradeBossRewardShow>();

        goodsNext = myInfoTran.transform.FindChild("Item_NGoods").GetComponent<Item_Good>();


        objYSDReward = transform.FindChild("ObjGetReward").gameObject;
        yReward = objYSDReward.transform.FindChild("Item_Goods").GetComponent<Item_Good>();
        labYRewardTip = objYSDReward.transform.FindChild("LabResult").GetComponent<UILabel>();
    }

    public override void Show()
    {
        base.Show();
        // No data is drawn here; the window fills once refreshUI is raised with myRankInfo set.
        _RequestRankInfo(1); //发消息查询 打开界面是查询个人排行
    }

    public override void Hide()
    {
        myRankInfo = null;
        base.Hide();
    }

    void _RequestRankInfo(byte rankType)
    {
        MSGC2S_FVE_GETRANK msg = new MSGC2S_FVE_GETRANK();
        // Types 1, 2 and 3 match the three rank tab buttons.
        msg.type = rankType;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }

    void SetData()
    {
        InitComponent();
        // Reset so the reward click is dead unless a current tier with goods is found below.
        curBossRewardID = 0;
        curSelectRank = myRankInfo.type;
        // The third label is hidden for rank type 3.
        labT3.gameObject.SetActive(myRankInfo.type != 3);
        bossRank.SetData(myRankInfo.data,myRankInfo.type);
        // The "no goods" hint shows only while the family score is 0.
        transform.FindChild("UIMyDetailInfo/_LabNoGood").gameObject.SetActive(myRankInfo.selffamilyscore ==0);
        // A nonzero record score puts that tier's goods and tier text in the claim panel.
        // Otherwise the current reward icon is hidden here, and the score branch below may enable
        // it again.
        if (myRankInfo.selffamilyscorerecord > 0)
        {
            TradeBossScroeInfo tbsInfo = UnitySingleton<TradeManager>.Instance.GetMyScoreInfo(myRankInfo.selffamilyscorerecord);
            GoodsData gd = UnitySingleton<GoodsManager>.Instance.GetGoods(tbsInfo.goodsindex);
            if (gd != null)
            {
                yReward.SetData(gd, 1);
                labYRewardTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101105), tbsInfo.LevelShow);
            }
        }
        else
        {
            sprRewardIcon.enabled = false;
        }
        if (myRankInfo.selffamilyscore == 0) //家族没有分数
        {
            sliReward.value = 0;
            sprRewardQua.enabled = false;
            sprRewardIcon.enabled = false;
            labRewardProNum.text = string.Empty;
            labRewardTip.text = UnitySingleton<DataManager>.Instance.GetString(100427);
            sprMyRewardRank.enabled = false;
        }
        else
        {
            // Tier for the current family score; it supplies the tier icon, reward goods and
            // progress maximum.
            TradeBossScroeInfo tbsInfo = UnitySingleton<TradeManager>.Instance.GetMyScoreInfo(myRankInfo.selffamilyscore);
            sprMyRewardRank.enabled = true;
            sprMyRewardRank.spriteName = tbsInfo.LevelIcon;

            curBossRewardID = tbsInfo.goodsindex;
            GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(curBossRewardID);
            sprRewardQua.enabled = gData != null;
            sprRewardIcon.enabled = gData != null;
            if (gData != null)
            {
                Helper.SetGoodQualityName(sprRewardQua, gData.Quality);
                sprRewardIcon.spriteName = gData.IconName;
            }

            if (tbsInfo.IsMax == 0)
            {
                labRewardTip.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(tbsInfo.RewardTipIndex), tbsInfo.LevelShow);
                labRewardProNum.text = myRankInfo.selffamilyscore.ToString() + "/" + tbsInfo.maxscore.ToString();
                // Multiplying by 1f makes the division floating point, so a score of 150 with max
                // 200 gives 0.75 instead of 0. The text reads "150/200".
                sliReward.value = 1f * myRankInfo.selffamilyscore / tbsInfo.maxscore;

            }
            else
            {
                // A nonzero IsMax fills the bar and shows "Max" in place of a fraction.
                labRewardTip.text = UnitySingleton<DataManager>.Instance.GetString(tbsInfo.RewardTipIndex);
                labRewardProNum.text = "Max";
                sliReward.value = 1;
            }
        }
        // SetEnterCostData must run before CheckActiveTime, because a not-yet-started activity
        // overwrites EnterError with 1.
        SetRewardState();
        SetNextScoreReward(myRankInfo.selffamilyscore);
        SetMTRankInfo();
        SetEnterCostData();
        CheckActiveTime();
    }

    private void SetNextScoreReward(uint curScore)
    {
        // Next-tier goods are shown only when the index is positive and the goods exist; otherwise
        // goodsNext keeps what it showed before.
        TradeBossScroeInfo tbsInfo = UnitySingleton<TradeManager>.Instance.GetMyNextScoreInfo( curScore);
        if (tbsInfo.goodsindex > 0)
        {
            GoodsData gData = UnitySingleton<GoodsManager>.Instance.GetGoods(tbsInfo.goodsindex);
            if (gData != null)
            {
                goodsNext.SetData(gData, 1);
            }
        }
    }

    void SetMTRankInfo()
    {
        // Type 1 shows the own rank from the list, or string 100431 when it is 0, plus family
        // participation as "taken/members". Other types format selfrank through string 100429 and
        // blank the second label.
        if (myRankInfo.type == 1)
        {
            if (bossRank.GetMyRank() == 0)
            {
                labT1.text = UnitySingleton<DataManager>.Instance.GetString(150433)+UnitySingleton<DataManager>.Instance.GetString(100431);
            }
            else
            {
                labT1.text = UnitySingleton<DataManager>.Instance.GetString(150433)+bossRank.GetMyRank().ToString();
            }
            labT2.text = UnitySingleton<DataManager>.Instance.GetString(100430)+myRankInfo.familytakepartnum.ToString()+"/"+myRankInfo.familymembernum.ToString();
        }
        else
        {
            if (myRankInfo.selfrank == 0)
            {
                labT1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100429), UnitySingleton<DataManager>.Instance.GetString(100431));
            }
            else
            {
                labT1.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100429), myRankInfo.selfrank);
            }
            labT2.text = string.Empty;
        }
        labMyScore.text = myRankInfo.selfscore.ToString();
        labTradeScore.text = myRankInfo.selffamilyscore.ToString();
    }

    

    void SetEnterCostData()
    {
        // The entries made so far are read from the main player's int data, keyed by the
        // configured JoinScript.
        int nCurEnterCnt = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.JoinScript);
        int maxcout = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.maxentercount;
        labJoinNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(100395), nCurEnterCnt.ToString() + "/" + maxcout.ToString());
        
        // Looks up the price of the next entry; for example, after 2 entries the price for entry 3
        // is used.
        TrandeBECInfo tbs = UnitySingleton<TradeManager>.Instance.GetTradeBossEnterPrice(nCurEnterCnt + 1);
        if (tbs != null)
        {
            sprPriceIcon.enabled = true;
            sprPriceIcon.spriteName = GameCurrency.GetCurrencyIcon(tbs.costtype);
            // A cost of 0 shows localized text instead of "0".
            labPrice.text = tbs.costvalue != 0 ? tbs.costvalue.ToString() : UnitySingleton<DataManager>.Instance.GetString(100426);
            // Entry is allowed only while entries remain and the currency covers the cost. Used-up
            // entries take priority over the currency shortfall.
            if (nCurEnterCnt < maxcout &&GameCurrency.GetCurrency((EMoneyList)tbs.costtype) >= tbs.costvalue)
            {
                EnterError = 0;
            }
            else if (nCurEnterCnt >= maxcout)
            {
                EnterError = 2;
            }
            else
            {
                EnterError = 3; //金币不足
            }
        }
        else
        {
            sprPriceIcon.enabled = false;
            labPrice.text = string.Empty;
            if (nCurEnterCnt >= maxcout)
            {
                EnterError = 2;
            }
            else
            {
                EnterError = 4;
            }
        }
        // Runs after the count and price checks, so a job below 2 replaces their codes with 5.
        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
        {
            EnterError =5;
        }
    }

    void CheckActiveTime()
    {
        // Builds today's start time from the configured hour and minute, using server UTC.
        System.DateTime curDateTimeUTCNow = Helper.GetServerUTCTime();
        int hour =UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.Hour;
        int min = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.Minite;
        int lastTime = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.LastTime;
        System.DateTime activeTime = new System.DateTime(curDateTimeUTCNow.Year, curDateTimeUTCNow.Month, curDateTimeUTCNow.Day, hour, min, 0);
        int totalSec = (int)(activeTime.Subtract(curDateTimeUTCNow).TotalSeconds);
        // When the start passed at least LastTime seconds ago, today's run is over and the start
        // moves to tomorrow. With a 20:00 start and LastTime 3600, 21:30 gives -5400, which
        // becomes 81000 seconds until tomorrow. 20:30 gives -1800, which stays as running.
        if (totalSec < 0 && Mathf.Abs(totalSec) >= UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.LastTime)
        {
            activeTime = activeTime.AddDays(1);
            totalSec = (int)(activeTime.Subtract(curDateTimeUTCNow).TotalSeconds);
        }
        // A zero or negative offset means the activity is running (2); a positive one means
        // waiting (1).
        TimeType = totalSec <= 0? (byte)2 : (byte)1;
        useTime = 1f;
        bTimeGo = true;
        int tmpMaxTime = UnitySingleton<TradeManager>.Instance.tradeConfig.tradeBossC.LastTime;
        if (totalSec > 0)
        {
            // Before the start, entry is blocked with code 1, replacing any code from
            // SetEnterCostData.
            EnterError = 1;
            LastCheckTime = totalSec;
            // The waiting phase lasts a full day minus the activity duration.
            MaxTime =  24 * 60 * 60 - tmpMaxTime;
        }
        else
        {
            // While running, the time left is the duration minus the time since start; for
            // example, 3600 - 1800 = 1800.
            LastCheckTime = tmpMaxTime  - Mathf.Abs(totalSec);
            MaxTime = tmpMaxTime;
        }
        labLastTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(LastCheckTime);
    }

    void UpdateTimeShow()
    {
        if (bTimeGo)
        {
            useTime -= Time.deltaTime;
            if (useTime <= 0.01f)
            {
                useTime = 1;
                // The label shows the value before the decrement, so a 1 shows "1", then "0", and
                // the next step to -1 triggers the refresh.
                labLastTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(LastCheckTime);
                UpdateSlider();
                LastCheckTime--;
                // When running ends, the shown rank is re-requested. When waiting ends, SetData
                // runs again and CheckActiveTime recomputes the phase.
                if (LastCheckTime <= -1)
                {
                    //时间到了 重新发送消息自动刷新时间
                    if (TimeType == 2)
                    {
                        this._RequestRankInfo((byte)this.curSelectRank);
                    }
                    else
                    {
                        this.SetData();
                    }
                }
            }
        }
    }

    void UpdateSlider()
    {
        sUseTime--;
        if (sUseTime < 0)
        {
            sUseTime = 864;
        }
    }

    public void SetRewardState()
    {
        // Claim state comes from the main player's "getfverewardstate" data, or 0 when there is no
        // main player.
        int nState = UnitySingleton<PlayerManager>.Instance.MainPlayer != null ? UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("getfverewardstate") : 0;
        // Claimable only with a record score above 0, the record marked entered (1), and a state
        // other than 2.
        HaveReward = myRankInfo.selffamilyscorerecord > 0 && myRankInfo.recordisenter ==1 && nState != 2;
        if (nState == 2)
        {
            rewardErrorType = 3;
        }
        else if (myRankInfo.selffamilyscorerecord == 0)
        {
            rewardErrorType = 1; //没参加
        }
        else if (myRankInfo.recordisenter !=1)
        {
            rewardErrorType = 2; //没完成
        }
        objYSDReward.SetActive(HaveReward);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "SprReward":
                if (curBossRewardID > 0)
                {
                    UnitySingleton<UIManager>.Instance.ShowGoodsTip(UnitySingleton<GoodsManager>.Instance.GetGoods(curBossRewardID));
                }
                break;
            case "btn_MyTradeRank":
                // Each tab button requests its rank type only when a different tab is on screen.
                if (curSelectRank != 1)
                {
                    _RequestRankInfo(1);
                }
                break;
            case "btn_TradeRank":
                if (curSelectRank != 2)
                {
                    _RequestRankInfo(2);
                }
                break;
            case "btn_TradeRankY":
                if (curSelectRank != 3)
                {
                    _RequestRankInfo(3);
                }
                break;
            case "btn_LookReward":
                objRewardShow.ShowReward(2);
                break;
            case "Btn_LookResult":
                objRewardShow.ShowReward(1);
                break;
            case "btn_GetReward":
                // Without a claimable reward, the tip for rewardErrorType is shown; code 0 shows
                // nothing.
                if (HaveReward)
                {
                    MSGC2S_FVE_GETREWARD msg = new MSGC2S_FVE_GETREWARD();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                else if(rewardErrorType ==1)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(94581));
                }
                else if (rewardErrorType == 2)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(94580));
                }
                else if (rewardErrorType == 3)
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100441));
                }
                break;
            case "CloseRewardShow":
                objRewardShow.Hide();
                break;
            case "ShowHelp":
                UnitySingleton<UIManager>.Instance.ShowHelp(100433, 100242, NGUIText.Alignment.Left);
                break;
            case "btn_Attack":
                // A room entry request goes out only with EnterError 0; codes 1 to 5 each show
                // their own tip.
                if (EnterError == 0)
                {
                    MSGC2S_FVE_ENTERROOM msg = new MSGC2S_FVE_ENTERROOM();
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                }
                else
                {
                    switch (EnterError)
                    {
                        case 1: UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100476)); break;
                        case 2: UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100455)); break;
                        case 3: UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150486)); break;
                        case 4: UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(100475));break;
                        case 5: UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501644)); break;
                    }
                }
                break;
            case "btn_Close":
                // The trade window is opened before this one hides.
                UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UITrade);
                Hide();
                break;
            default:
                break;

        }
    }

    void FixedUpdate()
    {
        // The flags are cleared even when no data is present, so a stale flag does not fire once
        // data arrives.
        if (refreshUI)
        {
            if (myRankInfo != null)
            {
                SetData();
            }
            refreshUI = false;
        }

        if (refreshRewardState)
        {
            if (myRankInfo != null)
            {
                SetRewardState();
            }
            refreshRewardState = false;
        }
        // Runs every fixed step; the countdown itself advances only once per second of accumulated
        // time.
        UpdateTimeShow();
    }
}
