using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Timed prize wheel showing eight prizes, a luck meter, a countdown and a live draw log, with
/// single and automatic draws.
/// </summary>
public class UIQmKamPo : UIWindow
{
    const int MaxShow = 50;
    const int MaxPrizeNum = 8;
    const string Key_start = "KamPo_St";
    const string Key_autoStart = "KamPo_AuSt";

    /// <summary>
    /// Automatic mode tries one draw every two seconds.
    /// </summary>
    private const float AutoTime = 2f;
    private float AutoUseTime = 8f;
    private float useTime = 1f;
    private bool bInit = false;

    private Item_Good bestGoods;
    private UISlider slider;
    private UILabel labSlider;
    private UILabel labCountdown;
    private UILabel labStart;
    private Item_Good resultGoods;
    private UISprite iconCost;
    private UITable uiTab;
    private UIScrollView uisv;
    private UIPanel uiPan;
    private ParticleSystem effect;
    private TweenRotation twP;
    private GameObject NoticeItem;
    private GameObject btnAuto;
    private GameObject btnStop;
    private GameObject effectShansuo;

    private Vector3 orgPos = Vector3.zero;
    private Vector2 orgClipOffset = Vector2.zero;
    private Item_Good[] prizePool = new Item_Good[MaxPrizeNum];

    private bool bAutoStart = false;
    private enum PageErrorType
    {
        PERROR_NONE,
        PERROR_GODDSNOT,
        PERROR_NSWTHIS
    }
    /// <summary>
    /// Holds a PageErrorType value and decides what TryUpgrade does.
    /// </summary>
    private int ErrorType = 0;
    private bool bTimeGo = false;

    private static int CountdownTime = 0;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        bestGoods = transform.FindChild("BestGoods").GetComponent<Item_Good>();
        resultGoods = transform.FindChild("ResultGoods").GetComponent<Item_Good>();
        slider = transform.FindChild("Slider").GetComponent<UISlider>();
        labSlider = slider.transform.FindChild("Reduced_value").GetComponent<UILabel>();
        labCountdown = transform.FindChild("Lab_Countdown").GetComponent<UILabel>();
        labStart = transform.FindChild("Lab_Start").GetComponent<UILabel>();
        iconCost = transform.FindChild("IconCost").GetComponent<UISprite>();
        uiTab = transform.FindChild("UINotice/noticeList").GetComponent<UITable>();
        uisv = transform.FindChild("UINotice/noticeList").GetComponent<UIScrollView>();
        uiPan = transform.FindChild("UINotice/noticeList").GetComponent<UIPanel>();
        effect = transform.FindChild("effect_choujiang").GetComponent<ParticleSystem>();
        effectShansuo = transform.FindChild("shansuo").gameObject;
        effectShansuo.SetActive(false);
        orgPos = uisv.transform.localPosition;
        orgClipOffset = uiPan.clipOffset;
        NoticeItem = transform.FindChild("UINotice/Lab_Log").gameObject;
        btnAuto = transform.FindChild("Btn_AutoStart").gameObject;
        btnStop = transform.FindChild("Btn_EndAuto").gameObject;
        twP = transform.FindChild("PrizePool").GetComponent<TweenRotation>();
        for (int i = 0; i < MaxPrizeNum; i++)
        {
            prizePool[i] = transform.FindChild("PrizePool/Item_Goods" + (i + 1)).GetComponent<Item_Good>();
        }
    }
    /// <summary>
    /// Server-time second when the event ends; the event counts as active only while this is later
    /// than the current server time.
    /// </summary>
    private static int EndTime = 0;
    static public int HaveThisActive
    {
        get
        {
            if (EndTime <= Global.ServerTimeForSecond)
                return 0;
            return 1;
        }
    }

    static int CostType = 0;
    static int CostValue = 0;
    static int PerLucky = 0;
    static int CurLucky = 0;
    static uint MaxLucky = 0;
    static uint SpeIndex = 0;
    static int SpeCount = 0;
    static List<ServerShowGood> GoodsList = new List<ServerShowGood>();
    static ServerShowGood CurrResult = null;
    static int CurrType = 0;
    static List<Qm_lotteryLOG> LogList = new List<Qm_lotteryLOG>();

    static public void ClearData()
    {
        CountdownTime = 0;
        CostType = 0;
        EndTime = 0;
        CostValue = 0;
        PerLucky = 0;
        CurLucky = 0;
        MaxLucky = 0;
        SpeIndex = 0;
        SpeCount = 0;
        GoodsList.Clear();
        CurrResult = null;
        CurrType = 0;
        LogList.Clear();
    }

    static public void LoadData(MSGS2C_MC_LOTTERY_ALLINFO msg)
    {
        EndTime = msg.nEndTime;
        CostType = msg.nCostType;
        CostValue = msg.nCostValue;
        PerLucky = msg.nPerLucky;
        CurLucky = msg.nCurLucky;
        MaxLucky = msg.nMaxLucky;
        SpeIndex = msg.nSpeIndex;
        SpeCount = msg.nSpeCount;
        GoodsList.Clear();
        for (int i = 0; i < msg.num; ++i)
        {
            GoodsList.Add(msg.data[i]);
        }
    }

    /// <summary>
    /// Network handlers only set data and flags; the window applies them in FixedUpdate.
    /// </summary>
    static bool bRefreshCG = false;
    static public void UpdateData(MSGS2C_MC_LOTTERY_RESULT msg)
    {
        ServerShowGood shG = new ServerShowGood();
        shG.nGoodsIndex = msg.nGoodsIndex;
        shG.nGoodsNum = msg.nGoodsNum;
        CurrResult = shG;
        shG = null;
        CurrType = msg.nSpeReward;
        CurLucky = msg.nLucky;
        bRefreshCG = true;
    }

    static public void LoadLogList(MSGS2C_MC_LOTTERY_RECORDLIST msg)
    {
        LogList.Clear();
        for (int i = 0; i < msg.num; ++i)
        {
            LogList.Add(msg.data[i]);
        }
    }
    static bool bRefreshLOG = false;
    static public void UpdateLogList(MSGS2C_MC_LOTTERY_ADD msg)
    {
        // The log keeps at most 50 entries, dropping the oldest first.
        if (LogList.Count >= MaxShow)
        {
            LogList.RemoveAt(0);
        }
        Qm_lotteryLOG qmLog = new Qm_lotteryLOG();
        qmLog.rolename = msg.rolename;
        qmLog.goodsindex = msg.goodsindex;
        qmLog.goodscount = msg.goodscount;
        LogList.Add(qmLog);
        qmLog = null;
        // A redraw is only requested while the window exists; otherwise the data waits for the
        // next Show.
        if (UnitySingleton<UIManager>.Instance.HasThisUI(UI_ID_NAME.UIQmKamPo))
        {
            bRefreshLOG = true;
        }
    }
    public override void Show()
    {
        Init();
        if (GoodsList == null)
            return;
        // Every slot is hidden first, and SetData on the item is expected to show filled slots, so
        // at most eight prizes are shown.
        for (int i = 0; i < MaxPrizeNum; i++)
        {
            prizePool[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < GoodsList.Count; i++)
        {
            prizePool[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GoodsList[i].nGoodsIndex),GoodsList[i].nGoodsNum);
        }
        resultGoods.gameObject.SetActive(false);
        // The top-prize slot is hidden when either its index or its count is zero.
        if (SpeIndex == 0 || SpeCount == 0)
        {
            bestGoods.gameObject.SetActive(false);
        }
        else
        {
            bestGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)SpeIndex), SpeCount);
            bestGoods.gameObject.SetActive(true);
        }
        iconCost.spriteName = GameCurrency.GetCurrencyIcon(CostType);
        labStart.text = CostValue.ToString();
        ShowSlider();
        UpdateChatData();
        SetAutoState(false);
        // Remaining whole seconds, clamped at zero once the end time has passed.
        CountdownTime = EndTime - Global.ServerTimeForSecond <= 0 ? 0 : (int)(EndTime - Global.ServerTimeForSecond);
        if(CountdownTime <= 0)
        {
            labCountdown.text = UnitySingleton<DataManager>.Instance.GetString(531110);
            labCountdown.text = MyColor.GetColor(labCountdown.text, EMyColor.Red);
            bTimeGo = false;
        }
        else
        {
            labCountdown.text = Helper.GetTimeShowAll(CountdownTime);
            labCountdown.text = MyColor.GetColor(labCountdown.text, EMyColor.Green);
            // A full second must pass before the first tick.
            useTime = 1f;
            bTimeGo = true;
        }
        base.Show();
    }
    public override void Hide()
    {
        // Clearing the result keeps an old draw from showing when the window opens again.
        CurrResult = null;
        base.Hide();
    }

    private void ShowSlider()
    {
        labSlider.text = CurLucky + "/" + MaxLucky;
        // The meter value is the current luck over maximum luck, so 30/120 fills a quarter.
        slider.value = CurLucky / (float)MaxLucky;
    }

    #region setData
    private void UpdateCurrGoods()
    {
        resultGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(CurrResult.nGoodsIndex), CurrResult.nGoodsNum);
        resultGoods.gameObject.SetActive(true);
        effectShansuo.SetActive(true);
        ShowSlider();
    }
    private void UpdateChatData()
    {
        int count = 0;
        for (int i = 0; i < LogList.Count; i++)
        {
            string str = null;
            // Existing label rows are reused in order, and new ones are cloned from the template
            // only when the log is longer.
            if (uiTab.transform.childCount > count)
            {
                str = string.Format(UnitySingleton<DataManager>.Instance.GetString(531609), LogList[i].rolename,
                    UnitySingleton<GoodsManager>.Instance.GetGoods((int)LogList[i].goodsindex).GetName(), LogList[i].goodscount);
                uiTab.transform.GetChild(count).GetComponent<UILabel>().text = str;
            }
            else
            {
                GameObject obj = GameObject.Instantiate(NoticeItem);

                obj.transform.parent = uiPan.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(531609), LogList[i].rolename,
                    UnitySingleton<GoodsManager>.Instance.GetGoods((int)LogList[i].goodsindex).GetName(), LogList[i].goodscount);
                obj.SetActive(true);
            }
            count++;
            str = null;
        }
        uiTab.Reposition();
        UpdatePos();
    }

    void UpdatePos()
    {
        uiTab.Reposition();
        uisv.UpdateScrollbars();

        // When the log fits, the panel returns to its starting clip and position; otherwise it
        // scrolls to the bottom to show the newest entry.
        if (!uisv.shouldMoveVertically)
        {
            uiPan.clipOffset = orgClipOffset;
            uiPan.transform.localPosition = orgPos;
        }
        else
        {
            uisv.SetDragAmount(0, 1, false);
        }
    }
    #endregion

    #region operate

    private void SetAutoState(bool bauto)
    {
        bAutoStart = bauto;
        btnAuto.SetActive(!bauto);
        btnStop.SetActive(bauto);
    }

    public void TryUpgrade()
    {
        // A lack of currency overrides any earlier error state and also ends automatic mode.
        if (!GameCurrency.GetCurrencyEnough((EMoneyList)CostType, CostValue))
        {
            ErrorType = (int)PageErrorType.PERROR_GODDSNOT;
        }
        switch (ErrorType)
        {
            case (int)PageErrorType.PERROR_NONE:
                {
                    UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(new MSGC2S_MC_LOTTERY_ONE()));
                }
                break;
            case (int)PageErrorType.PERROR_GODDSNOT:
                {
                    SetAutoState(false);
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(CostType));
                }
                break;
            // Set after a top-prize result during automatic mode, so the next automatic attempt
            // stops instead of drawing.
            case (int)PageErrorType.PERROR_NSWTHIS:
                {
                    SetAutoState(false);
                }
                break;

        }
    }
    public void TryAutoUpgrade()
    {
        SetAutoState(true);
        AutoUseTime = AutoTime;
        ErrorType = (int)PageErrorType.PERROR_NONE;
        TryUpgrade();
    }

    public void StopAutoGrade()
    {
        SetAutoState(false);
    }
    
    #region respond to button

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_Start":
                {
                    // A negative setting means the player has not turned off the confirmation
                    // prompt.
                    if (LocalSetting.GetOnlineSetting(Key_start) < 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(531610), MessageDisposType.QMKampoStart, OnMessageTip, null);
                        
                    }
                    else
                    {
                        ErrorType = (int)PageErrorType.PERROR_NONE;
                        TryUpgrade();
                    }
                }
                break;
            case "Btn_AutoStart":
                {
                    if (LocalSetting.GetOnlineSetting(Key_autoStart) < 0)
                    {
                        UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, UnitySingleton<DataManager>.Instance.GetString(531611), MessageDisposType.QMKampoAutoStart, OnMessageTip, null);
                    }
                    else
                    {
                        TryAutoUpgrade();
                    }

                }
                break;
            case "Btn_EndAuto":
                StopAutoGrade();
                break;
            case "Btn_Close":
                Hide();
                break;
            
        }
    }
    private void OnMessageTip(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        switch (messageType)
        {

            case MessageDisposType.QMKampoStart:
                if (Event == EBtnType.OK)
                {
                    // Ticking the box stores 1, so the prompt is skipped from then on.
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_start, 1);
                    }
                    ErrorType = (int)PageErrorType.PERROR_NONE;
                    TryUpgrade();
                }
                break;
            case MessageDisposType.QMKampoAutoStart:
                if (Event == EBtnType.OK)
                {
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(Key_autoStart, 1);
                    }
                    TryAutoUpgrade();
                }
                break;
        }
    }
    #endregion

    #region logic

    void FixedUpdate()
    {
        if (bRefreshLOG)
        {
            bRefreshLOG = false;
            UpdateChatData();
        }
        if (bRefreshCG)
        {
            bRefreshCG = false;
            effect.Play();
            twP.ResetToBeginning();
            twP.PlayForward();
            UpdateCurrGoods();
            // Each result resets the error state, unless it was the top prize during automatic
            // mode.
            ErrorType = (int)PageErrorType.PERROR_NONE;
            if (CurrType == 1 && bAutoStart)
            {
                ErrorType = (int)PageErrorType.PERROR_NSWTHIS;
            }
        }

        //auto logic
        if (bAutoStart)
        {
            AutoUseTime -= Time.fixedDeltaTime;
            // Small tolerance for float step error when the timer reaches zero.
            if (AutoUseTime <= 0.001f)
            {
                AutoUseTime = AutoTime;
                TryUpgrade();
            }
        }

        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;
            // The countdown falls one second per accumulated second of fixed steps.
            if (useTime <= 0.01f)
            {
                CountdownTime--;
                useTime = 1f;
                labCountdown.text = Helper.GetTimeShowAll(CountdownTime);
                labCountdown.text = MyColor.GetColor(labCountdown.text, EMyColor.Green);
                if (CountdownTime <= 0)
                {
                    labCountdown.text = UnitySingleton<DataManager>.Instance.GetString(531110);
                    labCountdown.text = MyColor.GetColor(labCountdown.text, EMyColor.Red);
                    // When time runs out, the top-right button is flagged so it can refresh.
                    UITopRight_Btn.up_LuckyDial = true;
                    bTimeGo = false;
                }
            }
        }
    }
    #endregion
    #endregion
}
