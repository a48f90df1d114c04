/*
 * Drives the two prayer panels of the welfare window: a gold prayer with a timed free use and an
 * exp prayer paid in gems. Show finds the child widgets once, then SetGoldData and SetExpData read
 * the main player's counters, the config limits and the next cost, fill the labels and store an
 * error code per panel. TrySendGoldPray and TrySendExpPray read that code to either send the
 * prayer request or show a tip. FixedUpdate handles the static refreshUI and showEffect flags,
 * which other code can set, and ticks the free-time countdown, which calls SetGoldData again when
 * it reaches zero.
 */
using UnityEngine;

public class UIPrayWelfare : UIWindow {
    private bool bInit = false;
    private UILabel labGoldNum;
    private UILabel labGoldGetNum;
    private UILabel labGoldCost;
    private UILabel labFreeTime;
    private GameObject objGoldFree;
    private GameObject objGoldCost;
    private GameObject objRedTip;
    private ParticleSystem goldEffect;

    private UILabel labExp;
    private UILabel labExpGetNum;
    private UILabel labExpCost;
    private ParticleSystem expEffect;

    /// <summary>
    /// 0 lets a gold prayer be sent, 1 means the count limit is reached, 2 means too few gems;
    /// written by SetGoldData and read by TrySendGoldPray.
    /// </summary>
    int goldErrorType = 0;

    /// <summary>
    /// Seconds left until the free gold prayer, lowered by one per second in UpdateGoldFreeTime
    /// while bTimeGo is true.
    /// </summary>
    int NextFreeTime = 0;
    string strTimeBase;
    bool bTimeGo = false;
    /// <summary>
    /// Time left in the current one-second tick; refilled to 1 after each decrement of
    /// NextFreeTime.
    /// </summary>
    float useTime = 1f;

    int expErrorType = 0;

    /// <summary>
    /// Static requests handled on the next FixedUpdate: refreshUI re-reads both panels; showEffect
    /// 1 plays the gold effect, 2 the exp effect, and any positive value is reset to 0 afterwards.
    /// </summary>
    public static bool refreshUI = false;
    public static int showEffect = 0;

    /// <summary>
    /// Computed on every read, not cached: false without a main player or when function 80 is
    /// unusable, otherwise true once server time in seconds reaches the stored WPrayGF time, or
    /// when server time reads as 0.
    /// </summary>
    public static bool bRed
    {
        get
        {
            if (null == UnitySingleton<PlayerManager>.Instance.MainPlayer)
                return false;
            if (UnitySingleton<DataManager>.Instance.FunctionCanUse(80, false))
            {
                uint prayGNextFreeTime = (uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayGF");
                uint nowTime = (uint)(Global.ServerTime / 1000);

                return 0 == nowTime || nowTime >= prayGNextFreeTime;
            }

            return false;
        }
    }

    /// <summary>
    /// Runs once per instance; each widget is found by child path, so a renamed child in the prefab
    /// makes GetComponent throw a null reference here.
    /// </summary>
    void InitComonent()
    {
        if (bInit)
            return;

        bInit = true;
        Transform parent1 = transform.FindChild("ItemMoneyPray");
        labGoldNum = parent1.FindChild("LabGoldNum").GetComponent<UILabel>();
        objGoldCost = parent1.FindChild("ObjCost").gameObject;
        labGoldCost = objGoldCost.transform.FindChild("LabCost").GetComponent<UILabel>();
        labGoldGetNum = objGoldCost.transform.FindChild("LabNum").GetComponent<UILabel>();
        goldEffect = parent1.transform.FindChild("effect_goblin_1").GetComponent<ParticleSystem>();

        labFreeTime = parent1.FindChild("LabFreeTime").GetComponent<UILabel>();
        objGoldFree = parent1.FindChild("LabFree").gameObject;
        objRedTip = parent1.FindChild("Btn_PryThis/Red").gameObject;

        Transform parent2 = transform.FindChild("ItemExpPray");
        labExp = parent2.FindChild("LabExpNum").GetComponent<UILabel>();
        labExpCost = parent2.FindChild("ObjCost/LabCost").GetComponent<UILabel>();
        labExpGetNum = parent2.FindChild("ObjCost/LabNum").GetComponent<UILabel>();
        expEffect = parent2.transform.FindChild("effect_exp_1").GetComponent<ParticleSystem>();
    }

    public override void Show()
    {
        base.Show();
        // Widgets must be found before SetUIData writes to them, hence this order.
        InitComonent();
        SetUIData();
    }

    void SetGoldData()
    {
        uint prayGNextFreeTime = (uint)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayGF");
        uint nowTime = (uint)(Global.ServerTime / 1000);

        goldErrorType = 0;

        // A stored time of 0 counts as free, as does server time at or past it. Example: stored
        // 1000, now 1200 gives free; now 900 shows the cost with a 100-second countdown.
        bool bFreeCanGet = 0 == prayGNextFreeTime || nowTime >= prayGNextFreeTime;
        objGoldCost.SetActive(!bFreeCanGet);
        objGoldFree.SetActive(bFreeCanGet);
        objRedTip.SetActive(bFreeCanGet);

        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500015);

        int prayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayG");
        // The limit is the config base plus a VIP bonus; e.g. base 5 and bonus 2 give 7, so a
        // prayNum of 7 sets error 1.
        int maxNum = UnitySingleton<DataManager>.Instance.miscConfig.WPI.MaxGoldNum + MyVip.GetVipCountByIndex(1);
        labGoldGetNum.text = prayNum + "/" + maxNum;
        if (prayNum >= maxNum)
            goldErrorType = 1;

        // The cost is looked up for the next attempt, prayNum + 1, with 1 selecting the gold
        // table.
        PrayCInfo pci = UnitySingleton<DataManager>.Instance.GetWelfarePrayCost(1, prayNum + 1);
        labGoldNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500019), pci.RewardValue.ToString());
        labGoldCost.text = pci.CostGem.ToString();
        if (bFreeCanGet)
        {
            labFreeTime.text = string.Empty;
            // A free prayer clears any error, including the count-limit one set above.
            goldErrorType = 0;
        }
        else
        {
            // The gem check only runs when no count-limit error exists, so error 1 takes
            // precedence over 2.
            if (GameCurrency.Gem < pci.CostGem && goldErrorType == 0)
                goldErrorType = 2;

            // Only reached when nowTime is below the stored time, so the unsigned difference is
            // positive before the cast.
            NextFreeTime = (int)(prayGNextFreeTime - nowTime);
            labFreeTime.text = string.Format(strTimeBase, Helper.GetTimeShowAll(NextFreeTime));
            bTimeGo = true;
        }
    }

    /// <summary>
    /// Called from every FixedUpdate; subtracting fixedDeltaTime turns fixed steps into one
    /// decrement per second, e.g. about 50 calls per decrement with a 0.02 step. At zero it stops
    /// and re-reads via SetGoldData, which switches to the free state once server time has passed.
    /// </summary>
    void UpdateGoldFreeTime()
    {
        if (bTimeGo)
        {
            useTime -= Time.fixedDeltaTime;
            if (useTime <= 0.01f)
            {
                NextFreeTime--;
                useTime = 1f;
                labFreeTime.text = string.Format(strTimeBase, Helper.GetTimeShowAll(NextFreeTime));
                if (NextFreeTime <= 0)
                { 
                    bTimeGo = false;
                    SetGoldData();
                }
            }
        }
    }

    /// <summary>
    /// Follows the gold logic without a free option: 1 selects the exp cost table, and error 1
    /// takes precedence over error 2 the same way.
    /// </summary>
    void SetExpData()
    {
        strTimeBase = UnitySingleton<DataManager>.Instance.GetString(500015);

        expErrorType = 0;
        
        int prayNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("WPrayE");
        int maxNum = UnitySingleton<DataManager>.Instance.miscConfig.WPI.MaxExpNum + MyVip.GetVipCountByIndex(2);
        labExpGetNum.text = prayNum + "/" + maxNum;
        if (prayNum >= maxNum)
            expErrorType = 1;

        PrayCInfo pci = UnitySingleton<DataManager>.Instance.GetWelfarePrayCost(2, prayNum + 1);
        labExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500020), UnitySingleton<DataManager>.Instance.GetExpPrayExp());
        labExpCost.text = pci.CostGem.ToString();
        if (GameCurrency.Gem < pci.CostGem && expErrorType == 0)
            expErrorType = 2;
    }

    /// <summary>
    /// Request type 0 is the gold prayer; when an error is set nothing is sent, only the limit tip
    /// or the missing-gem prompt.
    /// </summary>
    public void TrySendGoldPray()
    {
        if (goldErrorType == 0)
        {
            MSGC2S_MISC_WELPRAY welPray = new MSGC2S_MISC_WELPRAY();
            welPray.nType = 0;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(welPray));
        }
        else if (goldErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500017));
        }
        else if (goldErrorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    /// <summary>
    /// Same flow as TrySendGoldPray, using expErrorType and request type 1.
    /// </summary>
    public void TrySendExpPray()
    {
        if (expErrorType == 0)
        {
            MSGC2S_MISC_WELPRAY welPray = new MSGC2S_MISC_WELPRAY();
            welPray.nType = 1;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(welPray));
        }
        else if(expErrorType == 1)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500017));
        }
        else if (expErrorType == 2)
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM), 0);
        }
    }

    void SetUIData()
    {
        SetGoldData();
        SetExpData();
    }
    
    void FixedUpdate()
    {
        // Each flag is cleared before acting on it, so one request triggers one refresh or one
        // effect.
        if (refreshUI)
        {
            refreshUI = false;
            SetUIData();
        }
        if (showEffect > 0)
        {
            if (showEffect == 1)
            {
                goldEffect.Play();
            }
            else if (showEffect == 2)
            {
                expEffect.Play();
            }
            showEffect = 0;
        }
        // Runs on every fixed step, so the countdown only advances while this window is active.
        UpdateGoldFreeTime();
    }

    public override void Hide()
    {
        base.Hide();
    }
}
