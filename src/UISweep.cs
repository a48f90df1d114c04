/*
 * Runs the sweep window for a dungeon room. The static SetData stores the SweepInfo, looks up the
 * room's configuration, and decides whether to show the setting panel, the grade prompt and the
 * boss-call row; Show then fills in the cost item and the boss-call cost. Btn_SD can run an entry
 * check, then either opens the setting panel or goes straight to SweepAfterCheck, which may pass
 * through a grade confirmation tip before C2S_Sweep sends the request. The static S2C_Result
 * switches panels and stores the reply. The next FixedUpdate draws the rewards, calls the refresh
 * delegate and starts one item tween every 0.1 s.
 */
using UnityEngine;

/// <summary>
/// 扫荡
/// </summary>
public class UISweep : UIWindow
{
    //扫荡展示
    private const string SweepShowRate = "SweepShowRate";

    private bool bInit;
    /// <summary>
    /// These are static so the static S2C_Result can switch panels without an instance. Init
    /// assigns them, which is why S2C_Result checks them for null.
    /// </summary>
    private static GameObject sweepGo;

    private UILabel callCost;
    private GameObject callBoss;
    private GameObject callMark;
    /// <summary>
    /// Number of boss calls requested. InputValueChanged keeps it between 0 and 6, and it is sent
    /// only while the boss row is active and the check mark is set.
    /// </summary>
    private int callNumber = 0;
    private UIInput inputNum;
    private Item_Good costGoods;
    private BoxCollider addBtn;
    private BoxCollider subBtn;
    private BoxCollider inputNumBoxCollider;
    private static GameObject resultGo;
    private GameObject expGo;
    private UILabel expGo_lab;
    private GameObject moneyGo;
    private UILabel moneyGo_lab;
    private Item_Good[] rewardArray;
    private TweenScale[] rewardScaleArray;
    private UILabel goodsCount_Lab;
    private UIGrid rewardGrid;
    private UISprite costGoodsIcon;
    private Transform sweepCompleteLab;

    private bool isCostEnough = true;
    private float updateTime = 0.1f;

    /// <summary>
    /// SetData sets this room config, and Show, the sweep checks and C2S_Sweep all read it.
    /// InputValueChanged uses it without a null check, so SetData must be called before the window
    /// is shown.
    /// </summary>
    private static Radis radis;
    private static bool showSetting = false;
    public static bool showBuyInfo = false;
    public static bool sweepCallBuy = false;

    private static bool needShowRate = false;
    private static bool needCallBoss = false;

    private static SweepInfo sweepInfo;

    private bool rateConfirm = false;//二次提示rank
    /// <summary>
    /// C2S_Sweep sets this to true unless the rate tip is suppressed. After one sweep in this
    /// window, ConditionCheck therefore skips the grade prompt and SweepAfterCheck sends the
    /// request directly.
    /// </summary>
    private bool confirmRate = false;
    /// <summary>
    /// The static network handler sets this flag and payload, and FixedUpdate does the UI work on
    /// the next physics step.
    /// </summary>
    private static bool getReward;
    private static MSGS2C_COPYROOM_NEW_RAIDS_RESULT reward;
    private bool checkMark = true;

    private int needShowCount;
    private int nowShowIndex;
    private bool showEffect = false;

    private void Init()
    {
        if (bInit)
            return;

        bInit = true;

        sweepGo = transform.Find("Sweep").gameObject;
        costGoods = transform.Find("Sweep/Item_Goods").GetComponent<Item_Good>();
        callBoss = transform.Find("Sweep/Boss").gameObject;
        callCost = transform.Find("Sweep/Boss/Lab_Cost").GetComponent<UILabel>();
        callMark = transform.Find("Sweep/Boss/CheckBox/Mark").gameObject;
        inputNum = transform.Find("Sweep/Boss/InputNum").GetComponent<UIInput>();
        inputNumBoxCollider = inputNum.GetComponent<BoxCollider>();
        addBtn = transform.Find("Sweep/Boss/BtnAdd").GetComponent<BoxCollider>();
        subBtn = transform.Find("Sweep/Boss/BtnSub").GetComponent<BoxCollider>();

        resultGo = transform.Find("Result").gameObject;
        expGo = transform.Find("Result/Exp").gameObject;
        expGo_lab = expGo.transform.Find("Lab_Exp").GetComponent<UILabel>();
        moneyGo = transform.Find("Result/Money").gameObject;
        moneyGo_lab = moneyGo.transform.Find("Lab_money").GetComponent<UILabel>();
        costGoodsIcon = transform.Find("Result/Frame/bg").GetComponent<UISprite>();
        // The slot array is sized by the container's child count, and the slots are found by the
        // names Item_DL1, Item_DL2 and so on. Those names must therefore run from 1 up to that
        // count.
        rewardArray = new Item_Good[transform.Find("Result/DL_Container").childCount];
        rewardScaleArray = new TweenScale[rewardArray.Length];
        for (int i = 0; i < rewardArray.Length; i++)
        {
            rewardArray[i] = transform.Find("Result/DL_Container/Item_DL" + (i + 1)).GetComponent<Item_Good>();
            rewardArray[i].gameObject.SetActive(false);
            rewardScaleArray[i] = rewardArray[i].GetComponent<TweenScale>();
        }
        goodsCount_Lab = transform.Find("Result/Frame/goodsCount").GetComponent<UILabel>();
        rewardGrid = transform.Find("Result/DL_Container").GetComponent<UIGrid>();
        sweepCompleteLab = resultGo.transform.Find("Frame/_Lab (1)");
        moneyGo.SetActive(false);
    }

    public override void Show()
    {
        Init();

        SetShowData();

        showBuyInfo = false;
        
        base.Show();
    }

    public override void Hide()
    {
        showBuyInfo = false;
        
        base.Hide();
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_SD":
                SetShowData();

                bool enter = true;
                // When an entry check is set, the buy flags are raised before calling it, and
                // C2S_Sweep clears them again. The check's result decides whether to go on.
                if (sweepInfo.enterNumCheck != null)
                {
                    showBuyInfo = true;
                    sweepCallBuy = true;
                    enter = sweepInfo.enterNumCheck();
                }
                // With showSetting, the boss-call panel opens and the sweep waits for
                // ButtonConfirm. Otherwise the checks run at once. If the entry check fails,
                // nothing happens.
                if (enter && showSetting)
                {
                    resultGo.SetActive(false);
                    sweepGo.SetActive(true);
                }
                else if (enter && !showSetting)
                {
                    SweepAfterCheck();
                }
                 break;
            case "ButtonConfirm":
                {
                    SweepAfterCheck();
                }
                break;
            case "Btn_Close":
            case "ButtonCancel":
                {
                    Hide();
                }
                break;
            case "BtnSub":
            case "BtnAdd":
            {
                // While the check mark is cleared, the count is locked, so the buttons only show a
                // tip.
                if (checkMark)
                {
                    InputValueChanged(btnName);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 
                    UnitySingleton<DataManager>.Instance.GetString(101721), 
                    MessageDisposType.NULL, null);
                }
            }
            break;
        }
    }

    public static void SetData(SweepInfo info)
    {
        sweepInfo = info;
        radis = UnitySingleton<DataManager>.Instance.GetRadisConfigByRoomIndex(info.roomIndex);
        // showSetting is on when the config value is 1. A non-empty grade turns on the rate
        // prompt, and any nonzero boss gem cost shows the boss-call row.
        showSetting = radis.showSetting == 1;

        needShowRate = radis.grade != string.Empty;
        needCallBoss = (radis.specialCostGemNum == 0) ? false : true;
    }

    private void SetShowData()
    {
        if (radis != null)
        {
            int costGoodsIndexNum = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(radis.costGoodsIndex);
            costGoods.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(radis.costGoodsIndex));
            costGoods.SetNumShow(radis.costGoodsNum, costGoodsIndexNum);
            isCostEnough = costGoodsIndexNum > radis.costGoodsNum;
        }

        callBoss.SetActive(needCallBoss);
        // Re-reads the input box and recomputes the boss-call cost, so the label matches the
        // stored count each time the window opens.
        InputValueChanged();
    }

    /// <summary>
    /// 修改扫荡显示
    /// </summary>
    private void ShowRate(int rate)
    {
        // The tip is skipped when the grade prompt is off or the player ticked the do-not-show
        // option, which is stored as online setting 1. In that case SweepAfterCheck sends the
        // request itself.
        if (needShowRate &&(LocalSetting.GetOnlineSetting(SweepShowRate) != 1))
        {
            var str = string.Format(UnitySingleton<DataManager>.Instance.GetString(101719), (EScore)rate, (EScore)rate);
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, str, MessageDisposType.SweepShowRate, ShowRateCallBack);
        }
    }


    /// <summary>
    /// 确定修改展示
    /// </summary>
    /// <param name="messageType"></param>
    /// <param name="bCheck"></param>
    /// <param name="Event"></param>
    private void ShowRateCallBack(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        // Only a checked box on OK stores the suppress setting. Any OK marks the rate as confirmed
        // and sends the request; other buttons send nothing.
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.SweepShowRate:
                    if (bCheck)
                    {
                        LocalSetting.SetOnlineSetting(SweepShowRate, 1);
                    }
                    break;
            }
            rateConfirm = true;
            C2S_Sweep();
        }
    }


    /// <summary>
    /// Sends the sweep once ConditionCheck passes. With a grade configured, the rate tip not
    /// suppressed and not yet confirmed in this window, ConditionCheck has already opened the rate
    /// tip, whose OK button sends the request; sending here as well would send it twice.
    /// </summary>
    private void SweepAfterCheck()
    {
        if (ConditionCheck())
        {
            if ((radis.grade == string.Empty || (LocalSetting.GetOnlineSetting(SweepShowRate) == 1) || confirmRate))
            {
                C2S_Sweep();
            }
        }
    }

    /// <summary>
    /// 扫荡请求前 条件检查
    /// </summary>
    /// <returns></returns>
    private bool ConditionCheck()
    {
        bool canSweep = true;

        // An originalCostIndex of 0 means there is no original cost to check.
        if (radis.originalCostIndex != 0)
        {
            uint oldcostGoodsIndexNum =UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(radis.originalCostIndex);
            if (oldcostGoodsIndexNum < radis.OriginalCostNum)
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(radis.originalCostIndex);
                canSweep = false;
            }
        }

        uint costGoodsIndexNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(radis.costGoodsIndex);
        // The canSweep check keeps only one missing-item tip on screen when both costs fall short.
        if (canSweep && costGoodsIndexNum < radis.costGoodsNum)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(radis.costGoodsIndex);
            canSweep = false;
        }

        //判断评分的土豪弹出
        if (canSweep && radis.grade != string.Empty && !confirmRate)
        {
            // The grade field names one of the player's int values. A zero value blocks the sweep
            // with a tip. A nonzero value opens the rate tip but still returns true.
            var gradeScoreValue = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(radis.grade);

            if (gradeScoreValue != 0)
            {
                ShowRate(gradeScoreValue);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, UnitySingleton<DataManager>.Instance.GetString(101720), MessageDisposType.NULL, null);
                canSweep =false ;
            }
        }
       

        return canSweep;
    }

    private void C2S_Sweep()
    {
        showBuyInfo = false;
        sweepCallBuy = false;

        // After a send, confirmRate is true unless the suppress setting is 1. In that case
        // SweepAfterCheck sends without needing it.
        confirmRate = (LocalSetting.GetOnlineSetting(SweepShowRate) == 1) ? false : true;

        MSGC2S_COPYROOM_RAIDS_NEW msg = new MSGC2S_COPYROOM_RAIDS_NEW();
        msg.nCopyRoomIndex = radis.roomIndex;
        if (callBoss.activeInHierarchy)
        {
            msg.nSpecialNum = checkMark ? callNumber : 0;
        }

        UnitySingleton<NetManager>.Instance.SendMsg(msg);
    }

    public static void S2C_Result(MSGS2C_COPYROOM_NEW_RAIDS_RESULT data)
    {
        if (sweepGo != null)
            sweepGo.SetActive(false);
        if (resultGo != null)
            resultGo.SetActive(true);

        // A null reply still shows the result panel but leaves getReward unset, so FixedUpdate
        // draws nothing.
        if (data != null)
        {
            getReward = true;
            reward = data;
        }
    }

    public void UI_InputValueChanged()
    {
        InputValueChanged();
    }

    private void InputValueChanged(string addType = "")
    {
        // A failed parse sets callNumber to 0, so an empty or non-numeric box counts as zero
        // before the button step.
        int.TryParse(inputNum.value, out callNumber);

        switch (addType)
        {
            case "BtnAdd":
                callNumber++;
                break;
            case "BtnSub":
                callNumber--;
                break;
        }

        // Clamps the count to 0–6. For example, 6 plus BtnAdd gives 7, which becomes 6; 0 minus
        // BtnSub gives -1, which becomes 0.
        if (callNumber < 0 || callNumber > 6)
            callNumber = callNumber >= 0 ? 6 : 0;

        inputNum.value = callNumber.ToString();

        int cost = callNumber * radis.specialCostGemNum;

        callCost.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(101713), cost);
        
    }

    void FixedUpdate()
    {
        // ShowReward clears getReward, so the rewards are drawn and the refresh delegate runs once
        // per reply.
        if(getReward)
        {
            ShowReward();
            if (sweepInfo.countRefresh != null)
            {
                sweepInfo.countRefresh();
            }
        }
        if (showEffect)
        {
            PlayeRewardTween();
        }
    }

    private void ShowReward()
    {
        getReward = false;
        bool hasReward = reward != null;

        // The exp entry is centred by default and moves left only when a coin reward is shown
        // beside it at x = 150.
        expGo.transform.localPosition = Vector3.zero;
        expGo_lab.text = hasReward ? Helper.GetNumShowString(reward.nExp) : "0";
        expGo.SetActive(hasReward && reward.nExp != 0);

        if(hasReward && reward.nCoinType != -1)
        {
            expGo.transform.localPosition = new Vector3(-80, 0, 0);
            moneyGo.transform.localPosition = new Vector3(150, 0, 0);
            moneyGo.SetActive(true);
            moneyGo_lab.text = reward.nCoinCount.ToString();
        }

        if(hasReward && reward.nExp == 0 && reward.nCoinType == -1)
        {
            sweepCompleteLab.localPosition = new Vector3(55, 143, 0);
        }

        int goodsArrayLen = (hasReward && reward.data != null) ? reward.data.Length : 0;
        if (hasReward && reward.data != null)
        {
            for (int i = 0; i < rewardArray.Length; i++)
            {
                if(i < goodsArrayLen)
                {
                    GoodsData item = UnitySingleton<GoodsManager>.Instance.GetGoods((int)reward.data[i].nDropGoodsIndex);
                    rewardArray[i].SetData(item, reward.data[i].nDropGoodsNumber);
                    rewardArray[i].gameObject.SetActive(true);
                    rewardArray[i].transform.localScale = Vector3.zero;
                }
                else
                {
                    rewardArray[i].gameObject.SetActive(false);
                }
            }
            rewardGrid.repositionNow = true;

            needShowCount = goodsArrayLen;
            showEffect = true;
        }
        // The cost icon and the held/needed count are refreshed after each result. For example,
        // holding 4 of an item when 5 are needed shows "4/5".
        costGoodsIcon.spriteName = UnitySingleton<GoodsManager>.Instance.GetGoods(radis.costGoodsIndex).IconName;

        int goodsCount = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(radis.costGoodsIndex);
        goodsCount_Lab.text = goodsCount + "/" + radis.costGoodsNum;
    }

    private void PlayeRewardTween()
    {
        if (!bInit) return;
        updateTime -= Time.deltaTime;
        // Fires when the 0.1 s countdown runs out, and each tick starts one slot's tween from zero
        // scale. For example, 3 rewards take about 0.3 s; the tick after that ends the effect and
        // resets the index.
        if(updateTime <= 0.01f)
        {
            updateTime = 0.1f;
            if(nowShowIndex < needShowCount && nowShowIndex < rewardScaleArray.Length)
            {
                rewardScaleArray[nowShowIndex].ResetToBeginning();
                rewardScaleArray[nowShowIndex].PlayForward();
                nowShowIndex++;
            }
            else
            {
                showEffect = false;
                nowShowIndex = 0;
            }
        }
    }

    /// <summary>
    /// Toggles the boss-call check mark. Turning it off disables the input and its collider and
    /// forces the count to 0 through InputValueChanged.
    /// </summary>
    public void CheckMarkChange()
    {
        checkMark = !checkMark;
        callMark.SetActive(checkMark);
        inputNum.enabled = checkMark;
        inputNumBoxCollider.enabled = checkMark;
        if (!checkMark)
        {
            inputNum.value = "0";
            InputValueChanged();
        }
    }
}
