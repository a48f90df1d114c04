/*
 * Drives an equipment upgrade panel from server upgrade-info messages. ShowUpgradeGoods fills in
 * levels, experience progress, cost and up to two stat changes, and sets an error state that
 * TryUpgrade turns into an upgrade request or a tip. Auto-upgrade repeats TryUpgrade on a
 * FixedUpdate timer until an error state switches it off. FixedUpdate also spaces out the upgrade
 * effect and turns a nonzero static WantShowGoodID into an info request for that item. The static
 * CheckUpgrade sets RedTip when an equipped item in the checked slots could be upgraded with the
 * gold on hand.
 */
using UnityEngine;

public class UIUpgrade : MonoBehaviour
{
    /// <summary>
    /// Delay between automatic attempts, in seconds.
    /// </summary>
    private const float AutoTime = 0.05f;
    public static bool RedTip = false;

    bool bInit = false;
    /// <summary>
    /// A nonzero goods ID makes the next FixedUpdate request that item's upgrade info; the field is
    /// then cleared.
    /// </summary>
    public static uint WantShowGoodID = 0;

    Item_Good itemCurUpGood;
    Item_Good itemCost;

    UILabel labCurLv;
    UILabel labNextLv;
    UILabel labUpExp;
    UILabel labCost;

    UIProgressBar proExp;

    Item_UpgradeAdd itemAdd1;
    Item_UpgradeAdd itemAdd2;

    ParticleSystem upEffect;

    /// <summary>
    /// ID of the shown equipment; 0 means none, and TryUpgrade then sends nothing.
    /// </summary>
    uint curShowUpID = 0;
    /// <summary>
    /// 0 means the item can be upgraded, 1 means currency is short and 2 means experience is
    /// already at maximum; set in ShowUpgradeGoods.
    /// </summary>
    int ErrorType = 0;
    int nowCostPriceType = 0;

    UILabel labCName; 
    UILabel labCLv;
    GameObject obsIsMax;
    GameObject btnAuto;
    GameObject btnStop;

    public static void CheckUpgrade()
    {
        // RedTip is cleared first, so every early return leaves it false.
        RedTip = false;
        if (!UnitySingleton<DataManager>.Instance.FunctionCanUse(10))  //10 为升级功能的ID
        {
            return;
        }
        //修改 策划需求 直接判断能否升级1
        for (int i = (int)EQUIP_POS.EPOS_WEAPON; i < (int)EQUIP_POS.EQUIP_FASHION_FEET; i++)
        {
            // Scans the slots from the weapon up to, but not including, the fashion-feet slot;
            // each failed condition moves on to the next slot.
            Goods goEquip = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetEquipment((EQUIP_POS)i);
            if (goEquip == null)
            {
                continue;
            }
                
            GoodsData goodData = UnitySingleton<GoodsManager>.Instance.GetGoods(goEquip.OrgName);
            if (goodData == null)
            {
                continue;
            }
                
            // The current upgrade level is read from the item's addon values; items at or above
            // MaxUpgradeLevel are skipped.
            int level = goEquip.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
            if (level >= goodData.MaxUpgradeLevel)
            {
                continue;
            }
                
            // Needs the next level's info for this slot. The first slot whose coin cost does not
            // exceed current gold sets RedTip and ends the scan; a cost of 500 with 499 gold is
            // skipped.
            GoodUpgradeInfo goodUpInfo = UnitySingleton<DataManager>.Instance.GetUpgradeInfo(i, level + 1);
            if (goodUpInfo == null)
            {
                continue;
            }
                
            if (goodUpInfo.NeedCoinNum > GameCurrency.Gold)
            {
                continue;
            }
                
            RedTip = true;
            return;
        }
    }

    private void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labCurLv = this.transform.FindChild("LabCurLv").GetComponent<UILabel>();
        labNextLv = this.transform.FindChild("LabNextLv").GetComponent<UILabel>();
        labUpExp = this.transform.FindChild("LabUpExp").GetComponent<UILabel>();
        labCost = this.transform.FindChild("LabCostNum").GetComponent<UILabel>();

        itemCurUpGood = this.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();
        itemCost = this.transform.FindChild("ItemCost").GetComponent<Item_Good>();

        proExp = this.transform.FindChild("sliExp").GetComponent<UIProgressBar>();

        itemAdd1 = this.transform.FindChild("Item_UpInfo1").GetComponent<Item_UpgradeAdd>();
        itemAdd2 = this.transform.FindChild("Item_UpInfo2").GetComponent<Item_UpgradeAdd>();

        obsIsMax = this.transform.FindChild("isMax").gameObject;
        labCLv = this.transform.FindChild("LabmLV").GetComponent<UILabel>();
        labCName = this.transform.FindChild("LabmName").GetComponent<UILabel>();
        btnAuto = this.transform.FindChild("Btn_AutoUp").gameObject;
        btnStop = this.transform.FindChild("Btn_StopAutoUp").gameObject;
        upEffect = this.transform.FindChild("effect_upgrade_1").GetComponent<ParticleSystem>();
    }

    public void Show()
    {
        InitComponent();

        this.gameObject.SetActive(true);
        // Each opening resets the effect cooldown, switches auto-upgrade off and clears the
        // display.
        EffectTime = ShowEffectTime;
        canPlayEffect = true;
        SetAutoState(false);
        ShowEmpty();
    }
    
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears every field and curShowUpID, so TryUpgrade has nothing to send until ShowUpgradeGoods
    /// runs.
    /// </summary>
    void ShowEmpty()
    {
        ErrorType = 0;
        itemCurUpGood.ShowEmpty();
        itemCost.ShowEmpty();
        labCurLv.text = string.Empty;
        labNextLv.text = string.Empty;
        labUpExp.text = string.Empty;
        labCost.text = string.Empty;

        labCLv.text = string.Empty;
        labCName.text = string.Empty;

        obsIsMax.SetActive(false);

        proExp.value = 0;
        itemAdd1.Hide();
        itemAdd2.Hide();
        curShowUpID = 0;
    }

    public void ShowUpgradeGoods(MSGS2C_UPGRADEINFO EquipUpInfo)
    {
        InitComponent();
        // These are reset before the lookup, so an unknown nEquipID leaves state 0 with no item,
        // and TryUpgrade then does nothing.
        curShowUpID = 0;
        ErrorType = 0;

        Goods Equip = PlayerManager.GetMainPlayerGoods(EquipUpInfo.nEquipID);
        if (Equip == null)
        {
            return;
        }
        UIEquipmentList.refreshID = Equip.ID;
        itemCurUpGood.SetData(Equip);
        curShowUpID = Equip.ID;

        //经验、等级处理
        labCurLv.text = "Lv." + (EquipUpInfo.nDestLevel - 1).ToString();
        // The message carries the target level, so the current level is one below it: nDestLevel 6
        // shows "Lv.5" and "+5". The next-level label is visible only while experience is below
        // the maximum.
        labNextLv.gameObject.SetActive(EquipUpInfo.nCurProfic < EquipUpInfo.nMaxProfic);
        nowCostPriceType = EquipUpInfo.nPriceType;

        labCLv.text = "+" + (EquipUpInfo.nDestLevel - 1).ToString();
        obsIsMax.SetActive( EquipUpInfo.nCurProfic >=  EquipUpInfo.nMaxProfic );
        
        labCName.text = UnitySingleton<GoodsManager>.Instance.GetGoodsName(Equip.OrgName);

        // At or above max experience, any surplus is formatted into the text, so nCurProfic 320
        // with nMaxProfic 300 passes 20, while an exact match shows "MAX". The bar is full, the
        // cost shows 0 coins and ErrorType becomes 2.
        if (EquipUpInfo.nCurProfic >= EquipUpInfo.nMaxProfic)
        {
            if (EquipUpInfo.nCurProfic - EquipUpInfo.nMaxProfic > 0)
            {
                labUpExp.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501306), EquipUpInfo.nCurProfic - EquipUpInfo.nMaxProfic);  //经验
            }
            else
            {
                labUpExp.text = "MAX";
            }

            labCurLv.text += "(MAX)";
            proExp.value = 1;

            itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EM_COINS)));
            labCost.text = "0";

            ErrorType = 2;
        }
        else
        {
            labNextLv.text =  "Lv." + EquipUpInfo.nDestLevel.ToString();
            labUpExp.text = EquipUpInfo.nCurProfic.ToString() + "/" + EquipUpInfo.nMaxProfic;

            itemCost.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(GameCurrency.GetCurrencyGoodsIndex(EquipUpInfo.nPriceType)), 1);
            // The float cast keeps the fraction: 120 of 300 fills the bar to 0.4 instead of 0.
            proExp.value = EquipUpInfo.nCurProfic / (float)EquipUpInfo.nMaxProfic;
            labCost.text = Helper.GetNumShowString((ulong)EquipUpInfo.nPrice);
            // Short currency sets ErrorType 1, which also turns the cost label red.
            if (!GameCurrency.GetCurrencyEnough((EMoneyList)EquipUpInfo.nPriceType, EquipUpInfo.nPrice))
            {
                ErrorType = 1;
            }
            labCost.color = ErrorType == 1 ? Color.red : Color.white;
        }


        //数值处理
        itemAdd1.Hide();
        itemAdd2.Hide();
        // Both stat rows are hidden first, so null data or fewer entries leave the unused ones
        // hidden.
        if (EquipUpInfo.data == null)
        {
            return;
        }
        int nShowNum = 0;
        for (int i = 0; i < EquipUpInfo.data.Length; i++)
        {
            if (EquipUpInfo.data[i].type == (int)EGOODS_ADDON_PRO.EGAP_EMPTY)
            {
                continue;
            }

            //计算差等级的数值
            int nLastValue = 0;
            // Only an EGAP_INTEL entry subtracts the item's EGAP_BASE_MAX_ATK value; other types
            // subtract 0. A negative result is clamped, so prop 100 against 120 shows 0 and prop
            // 150 shows 30.
            if (EquipUpInfo.data[i].type == (int)EGOODS_ADDON_PRO.EGAP_INTEL)
            {
                nLastValue = Equip.GetAddValue(EGOODS_ADDON_PRO.EGAP_BASE_MAX_ATK);
            }
            int nAddV = (int)EquipUpInfo.data[i].prop - nLastValue;
            if (nAddV < 0)
            {
                nAddV = 0;
            }

            // Empty entries are skipped without counting; the first shown entry fills itemAdd1,
            // and the second fills itemAdd2 and ends the loop.
            if (nShowNum == 0)
            {
                itemAdd1.SetData(EquipUpInfo.data[i].type, Equip.GetAddValue((EGOODS_ADDON_PRO)EquipUpInfo.data[i].type), nLastValue, nAddV);
            }
            if (nShowNum == 1)
            {
                itemAdd2.SetData(EquipUpInfo.data[i].type, Equip.GetAddValue((EGOODS_ADDON_PRO)EquipUpInfo.data[i].type), nLastValue, nAddV);
                break;
            }
            nShowNum++;
        }
    }

    public void TryUpgrade()
    {
        // Both error cases switch auto-upgrade off, so the timer stops retrying.
        switch (ErrorType)
        {
            case 0:
                {
                    if (curShowUpID != 0)
                    {
                        MSGC2S_UPGRADEGOODS send = new MSGC2S_UPGRADEGOODS();
                        send.goodid = curShowUpID;

                        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
                    }

                }
                break;

            case 1:
                {
                    SetAutoState(false);
                    // The missing-currency tip names the goods that stands for the current price
                    // type.
                    UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex(nowCostPriceType));
                }
                break;

            case 2:
                {
                    SetAutoState(false);
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501307));
                }
                break;
        }
     }

    private void SetAutoState(bool bauto)
    {
        // Exactly one of the start and stop buttons is visible.
        bAutoUpgrade = bauto;
        btnAuto.SetActive(!bauto);
        btnStop.SetActive(bauto);
    }

    bool bAutoUpgrade = false;
    /// <summary>
    /// Countdown to the next automatic attempt.
    /// </summary>
    float AutoUseTime = 0.2f;
    float EffectTime = ShowEffectTime;    //特效停顿时间
    const float ShowEffectTime = 0.4F;    //停顿时间
    /// <summary>
    /// False while the effect cooldown runs.
    /// </summary>
    bool canPlayEffect = true;

    /// <summary>
    /// The first attempt happens immediately; later ones come from FixedUpdate every AutoTime.
    /// </summary>
    public void TryAutoUpgrade()
    {
        SetAutoState(true);
        AutoUseTime = UIUpgrade.AutoTime;
        TryUpgrade();
    }

    public void StopAutoGrade()
    {
        SetAutoState(false);
    }

    public void ShowResult()
    {
        // Plays the effect only when the cooldown allows, so fast results during auto-upgrade
        // trigger it at most once per ShowEffectTime.
        if (canPlayEffect && upEffect != null)
        {
            upEffect.Play();
            canPlayEffect = false;
        }
    }

    void FixedUpdate()
    {
        if (!canPlayEffect)
        {
            // With a 0.02 s fixed step, 0.4 s takes about 20 ticks; the small threshold absorbs
            // float rounding.
            EffectTime -= Time.fixedDeltaTime;
            if (EffectTime <= 0.0001f)
            {
                canPlayEffect = true;
                EffectTime = ShowEffectTime;
            }
        }

        if (WantShowGoodID > 0)
        {
            // If the same item is already shown, the request is just cleared; otherwise
            // auto-upgrade stops and info for the new item is requested.
            if (WantShowGoodID == curShowUpID)
            {
                WantShowGoodID = 0;
                return;
            }
            StopAutoGrade();
            MSGC2S_QUESTUPGRADEINFO send = new MSGC2S_QUESTUPGRADEINFO();
            send.goodid = WantShowGoodID;

            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
             
            WantShowGoodID = 0;
        }

        //自动升级
        if (bAutoUpgrade)
        {
            // With a 0.02 s fixed step, 0.05 goes to 0.03, then 0.01, then -0.01, so an attempt
            // runs every third tick.
            AutoUseTime -= Time.fixedDeltaTime;
            if (AutoUseTime <= 0.001f)
            {
                AutoUseTime = UIUpgrade.AutoTime;
                TryUpgrade();
            }
        }
    }
}
