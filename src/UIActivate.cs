/*
 * Shows a panel of activation bonuses for the EActivateType stored by Open in a static field. Show
 * binds the labels once, then computes the player's current total for that type: summed equipment
 * star or upgrade levels, the lowest inlay level, the overall refine level, or a value returned
 * for a recast quality. It then fills the upper half with the current activation and the lower
 * half with the next one. Star and Upgrade read ActivateInfoList entries through ShowCurrInfo and
 * ShowNextInfo, while Stone, Enchant and Polish read ActCondition entries through the _new
 * variants. All four lay properties out in two columns and share the lanID field, which each one
 * overwrites before use.
 */
using System;
using UnityEngine;

/// <summary>
/// 激活的界面
/// </summary>
public class UIActivate : UIWindow
{
	//道具/技能
    private UILabel lab_Not;
    private UILabel lab_Up;
    private UILabel lab_Max;
    private UILabel lab_Down;
    //共用两边属性界面
    private UILabel lab_UpInfoL;
    private UILabel lab_UpInfoR;
    private UILabel lab_DownInfoL;
    private UILabel lab_DownInfoR;

    /// <summary>
    /// Guards Init so the Transform lookups run only on the first Show; later Shows reuse the
    /// cached labels.
    /// </summary>
    private bool bInit = false;

    /// <summary>
    /// Despite the name, GetMyLevel fills this with the type-specific total rather than a character
    /// level; it is recomputed on every Show.
    /// </summary>
    private int myLevel;
    private int MaxLv;
    /// <summary>
    /// Threshold of the first activation from DataManager; the current-state methods treat the
    /// panel as activated when FirstLv &lt;= myLevel.
    /// </summary>
    private int FirstLv;

    /// <summary>
    /// Base string id for the label group being filled; related texts are read at fixed offsets
    /// (+1, +3) from it, and each Show* method overwrites it, so it only holds the value of
    /// whichever ran last.
    /// </summary>
    private int lanID;

	/// <summary>
	/// Sets the static type before asking UIManager to open the window, so Show reads the new type;
	/// being static, type is shared by every instance and persists between openings.
	/// </summary>
	public static void Open(EActivateType etype)
    {
        type = etype;
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIActivate);
    }

    /// <summary>
    /// Show uses Star when it runs without any earlier Open call.
    /// </summary>
    private static EActivateType type = EActivateType.Star;

    void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        //按钮中间是激活状况，两边是属性
        Transform up = transform.FindChild("Up").gameObject.transform;
        Transform down = transform.FindChild("Down").gameObject.transform;

        // Both halves have children named Lab_PropLeft and Lab_PropRight, so these lookups must be
        // scoped to up or down rather than to the window root.
        lab_Not = up.FindChild("Lab_Not").GetComponent<UILabel>();
        lab_Up = up.FindChild("Lab_Up").GetComponent<UILabel>();
        lab_UpInfoL = up.FindChild("Lab_PropLeft").GetComponent<UILabel>();
        lab_UpInfoR = up.FindChild("Lab_PropRight").GetComponent<UILabel>();

        lab_Max = down.FindChild("Lab_Max").GetComponent<UILabel>();
        lab_Down = down.FindChild("Lab_Down").GetComponent<UILabel>();
        lab_DownInfoL = down.FindChild("Lab_PropLeft").GetComponent<UILabel>();
        lab_DownInfoR = down.FindChild("Lab_PropRight").GetComponent<UILabel>();
    }
    /// <summary>
    /// 重写Show方法把一些需要重新刷的数据放在里面隐藏就可以直接走缓存了
    /// </summary>
    public override void Show()
    {
        //此时可以刷新界面
        Init();
        //获取当前玩家的等级
        myLevel = GetMyLevel();
        // Both branches compute FirstLv the same way; they differ in the data shape read
        // (ActivateInfoList or ActCondition) and in the max-tier handling of ShowCurrInfo_new. A
        // type outside these five leaves the labels untouched but still shows the window.
        switch (type)
        {
            case EActivateType.Star:
            case EActivateType.Upgrade:
                FirstLv = UnitySingleton<DataManager>.Instance.GetFirstActivateLevel(myLevel, type);
                //刷新当前激活状态
                ShowCurrInfo(myLevel);
                //展示下一个激活状态的属性信息
                ShowNextInfo(myLevel);
                break;
            case EActivateType.Stone:
            case EActivateType.Enchant:
            case EActivateType.Polish:
                FirstLv = UnitySingleton<DataManager>.Instance.GetFirstActivateLevel(myLevel, type);
                //刷新当前激活状态
                ShowCurrInfo_new(myLevel);
                //展示下一个激活状态的属性信息
                ShowNextInfo_new(myLevel);
                break;
        }
        base.Show();
    }
    /// <summary>
    /// 获取当前玩家等级
    /// </summary>
    private int GetMyLevel()
    {
        // Any type not listed yields 0.
        switch (type)
        {
            case EActivateType.Star:
                return GetStarLv();
            case EActivateType.Upgrade:
                return GetUpgradeLv();
			case EActivateType.Stone:
                return GetStoneLv();
            case EActivateType.Enchant:
                return GetEnchantLv();
            case EActivateType.Polish:
                return GetPolishLv();
            default:
                return 0;
        }
    }
    /// <summary>
    /// 获取影响激活的星级
    /// </summary>
    private int GetStarLv()
    {
        int lv = 0;
        //星级按累加计算
        Player pPlayer = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // Walks every slot from EPOS_WEAPON up to but not including EPOS_COUNT; the star level
        // comes from the GoodsData template looked up by OrgName, so slots whose template lookup
        // fails add nothing, e.g. slots with StarLv 2, 3 and 0 give 5.
        for (EQUIP_POS ePos = EQUIP_POS.EPOS_WEAPON; ePos < EQUIP_POS.EPOS_COUNT; ePos++)
        {
            if (pPlayer.HaveEquipByPos(ePos))
            {
                Goods pEquipment = pPlayer.GetEquipment(ePos);
                if (pEquipment == null)
                {
                    continue;
                }
                GoodsData pEquipmentData = UnitySingleton<GoodsManager>.Instance.GetGoods(pEquipment.OrgName);
                if (pEquipmentData != null)
                {
                    lv += pEquipmentData.StarLv;
                }
            }
        }
        return lv;
    }
    /// <summary>
    /// 获取影响激活的强化水平
    /// </summary>
    private int GetUpgradeLv()
    {
        int lv = 0;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        // Same slot walk as GetStarLv, but the upgrade level is read from the equipped instance's
        // add-on value instead of from a template.
        for (EQUIP_POS pos = EQUIP_POS.EPOS_WEAPON; pos < EQUIP_POS.EPOS_COUNT; pos++)
        {
            if (player.HaveEquipByPos(pos))
            {
                Goods equipment = player.GetEquipment(pos);
                if (equipment != null)
                {
                    lv += equipment.GetAddValue(EGOODS_ADDON_PRO.EGAP_UPGRADE_LEVEL);
                }
            }
        }
        return lv;
    }
    //取得玩家身上的宝石等级
    private int GetStoneLv()
    {
        int MinLv = 0;
        int MaxLv = 0;
        // Only the minimum inlay level is returned and the maximum is discarded; the local MaxLv
        // hides the field of the same name, so the field is not written here.
        UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipInlayInfo(out MinLv,out MaxLv);
        return MinLv;
    }
    //取得玩家身上的装备附魔等级
    private int GetEnchantLv()
    {
        int refineLv = 0;
        Player player = UnitySingleton<PlayerManager>.Instance.MainPlayer;
        refineLv = player.GetMyEquipAllRefineLv();
        return refineLv;
    }
    //取得玩家身上的装备洗练等级
    private int GetPolishLv()
    {
        int quality = 0;
        // The quality threshold comes from DataManager and is handed to the player, whose return
        // value becomes this type's total.
        int polishQuality = UnitySingleton<DataManager>.Instance.GetPolishQuality();
        quality = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetMyEquipRecastQualityInfo(polishQuality);
        return quality;
    }
    /// <summary>
    /// 显示当前属性状态 ( lv:玩家等级）
    /// </summary>
    private void ShowCurrInfo(int lv)
    {
        //是否已激活 FirstLv以及当前玩家等级
        bool AlReady = (FirstLv <= lv) ? true : false;
        //根据激活状况决定刷哪个界面
        lab_Not.gameObject.SetActive(!AlReady);
        //根据类型决定用哪个lanid
        if (type == EActivateType.Star)
            lanID = 191101;
        else if (type == EActivateType.Upgrade)
            lanID = 191011;
        // The not-activated text is formatted even while hidden, with lv as {0}; lanID was set
        // just above only for Star and Upgrade, the only types Show routes here.
        lab_Not.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID), lv);
        lab_Up.gameObject.SetActive(AlReady);
        // The activated text is the string at lanID + 1 formatted with lv, and is cleared when not
        // activated.
        lab_Up.text = (AlReady == false) ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID + 1), lv);
        lab_UpInfoL.gameObject.SetActive(AlReady);
        lab_UpInfoR.gameObject.SetActive(AlReady);
        // Before activation only the not-activated line shows; the property columns are hidden and
        // keep their earlier text.
        if (!AlReady)
        {
            return;
        }
        // Looks up the tier for the current total; on a null result the error is logged and both
        // columns keep whatever text they had.
        ActivateInfoList info = UnitySingleton<DataManager>.Instance.GetActivateInfo(lv, type);
        if (info == null)
        {
            Debug.LogError("当前UpgradeActInfo为空");
            return;
        }
        string tempLstr = string.Empty;
        string tempRstr = string.Empty;
        // Even indices go to the left column and odd ones to the right, each joined by newlines;
        // e.g. five properties put indices 0, 2, 4 on the left and 1, 3 on the right. An empty
        // list sets both columns to empty strings.
        for (int i = 0; i < info.LevelPropety.Count; i++)
        {
            if (i % 2 == 1)
            {
                // Appending the newline only when the column already has text keeps the first line
                // free of a leading break.
                if (!String.IsNullOrEmpty(tempRstr))
                {
                    tempRstr += '\n';
                }
                tempRstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.LevelPropety[i].Type, info.LevelPropety[i].Value);
            }
            else
            {
                if (!String.IsNullOrEmpty(tempLstr))
                {
                    tempLstr += '\n';
                }
                tempLstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.LevelPropety[i].Type, info.LevelPropety[i].Value);
            }
        }
        lab_UpInfoL.text = tempLstr;
        lab_UpInfoR.text = tempRstr;
    }
    /// <summary>
    /// 显示当前属性状态(宝石/附魔/洗练，lv:玩家等级）
    /// </summary>
    private void ShowCurrInfo_new(int lv)
    {
        //是否已激活 FirstLv以及当前玩家等级
        bool AlReady = (FirstLv <= lv) ? true : false;
        //下一个激活等级,为0则代表满级
        int nextActLv = UnitySingleton<DataManager>.Instance.GetNextActInfoLv(lv,type);
        //根据激活状况决定刷哪个界面
        lab_Not.gameObject.SetActive(!AlReady);
        // The base id comes from a switch over the three types this method serves; each group then
        // reads base, base + 1 and base + 3.
        switch(type)
        {
            case EActivateType.Stone:
                lanID = 5400117;
                break;
            case EActivateType.Enchant:
                lanID = 5400122;
                break;
            case EActivateType.Polish:
                lanID = 5400127;
                break;
        }
        lab_Not.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID), lv);
        lab_Up.gameObject.SetActive(AlReady);
        lab_Up.text = (AlReady == false) ? string.Empty : string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID + 1), lv);
        //当lv已达到最高等级时，显示当前等级满级
        if (nextActLv == 0)
        {
            // At the top tier (GetNextActInfoLv returned 0) the activated text is replaced by the
            // string at lanID + 3; it is only seen when AlReady is true, since lab_Up was hidden
            // otherwise.
            lab_Up.text = UnitySingleton<DataManager>.Instance.GetString(lanID + 3);
        }
        lab_UpInfoL.gameObject.SetActive(AlReady);
        lab_UpInfoR.gameObject.SetActive(AlReady);
        if (!AlReady)
        {
            return;
        }
        // Reads the ActCondition for lv; its propertyList uses lowercase type and value fields,
        // and otherwise the column layout matches ShowCurrInfo.
        ActCondition actInfo = UnitySingleton<DataManager>.Instance.GetActivateInfo_New(lv, type);
        if (actInfo == null)
        {
            Debug.LogError("当前UpgradeActInfo为空");
            return;
        }
        string tempLstr = string.Empty;
        string tempRstr = string.Empty;
        for (int i = 0; i < actInfo.propertyList.Count; i++)
        {
            if (i % 2 == 1)
            {
                if (!String.IsNullOrEmpty(tempRstr))
                {
                    tempRstr += '\n';
                }
                tempRstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    actInfo.propertyList[i].type, actInfo.propertyList[i].value);
            }
            else
            {
                if (!String.IsNullOrEmpty(tempLstr))
                {
                    tempLstr += '\n';
                }
                tempLstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    actInfo.propertyList[i].type, actInfo.propertyList[i].value);
            }
        }
        lab_UpInfoL.text = tempLstr;
        lab_UpInfoR.text = tempRstr;
    }
    /// <summary>
    /// 显示下一个激活状态(lv:玩家等级）
    /// </summary>
    private void ShowNextInfo(int lv)
    {
        // A return of 0 means no further tier; the next-tier label and both lower columns are
        // hidden, and the method stops before lab_Max is written.
        int nextActLv = UnitySingleton<DataManager>.Instance.GetNextActInfoLv(lv, type);
        lab_Down.gameObject.SetActive(nextActLv != 0);
        lab_DownInfoL.gameObject.SetActive(nextActLv != 0);
        lab_DownInfoR.gameObject.SetActive(nextActLv != 0);
        if (nextActLv == 0)
        {
            return;
        }
        if (type == EActivateType.Star)
            lanID = 191103;
        else if (type == EActivateType.Upgrade)
            lanID = 191013;
        // Format gets the current total as {0} and the next tier's threshold as {1}, e.g. lv 12
        // with a next tier at 15 fills in 12 and 15.
        lab_Down.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID), lv, nextActLv);
        // lab_Max gets the string at lanID + 1 only when a next tier exists; its visibility is not
        // changed here.
        lab_Max.text = UnitySingleton<DataManager>.Instance.GetString(lanID + 1); ;
        //获取下一组信息
        ActivateInfoList info = UnitySingleton<DataManager>.Instance.GetActivateInfo(nextActLv, type);
        // The tier was looked up by nextActLv rather than lv, so the lower columns preview the
        // properties that unlock next.
        if (info == null)
        {
            Debug.LogError("下一级UpgradeActInfo为空");
            return;
        }
        string tempLstr = string.Empty;
        string tempRstr = string.Empty;
        for (int i = 0; i < info.LevelPropety.Count; i++)
        {
            if (i % 2 == 1)
            {
                if (!String.IsNullOrEmpty(tempRstr))
                {
                    tempRstr += '\n';
                }
                tempRstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.LevelPropety[i].Type, info.LevelPropety[i].Value);
            }
            else
            {
                if (!String.IsNullOrEmpty(tempLstr))
                {
                    tempLstr += '\n';
                }
                tempLstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.LevelPropety[i].Type, info.LevelPropety[i].Value);
            }
        }
        lab_DownInfoL.text = tempLstr;
        lab_DownInfoR.text = tempRstr;
    }
    /// <summary>
    /// 显示下一个激活状态(宝石/附魔/洗练，lv:玩家等级）
    /// </summary>
    private void ShowNextInfo_new(int lv)
    {
        // Same flow as ShowNextInfo, but it reads ActCondition entries; ShowCurrInfo_new has
        // already called GetNextActInfoLv with the same arguments.
        int nextActLv = UnitySingleton<DataManager>.Instance.GetNextActInfoLv(lv, type);
        lab_Down.gameObject.SetActive(nextActLv != 0);
        lab_DownInfoL.gameObject.SetActive(nextActLv != 0);
        lab_DownInfoR.gameObject.SetActive(nextActLv != 0);
        if (nextActLv == 0)
        {
            return;
        }
        // Each type's next-tier base is two above its current-tier base, and base + 1 again feeds
        // lab_Max.
        switch (type)
        {
            case EActivateType.Stone:
                lanID = 5400119;
                break;
            case EActivateType.Enchant:
                lanID = 5400124;
                break;
            case EActivateType.Polish:
                lanID = 5400129;
                break;
        }
        lab_Down.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(lanID), lv ,nextActLv);
        lab_Max.text = UnitySingleton<DataManager>.Instance.GetString(lanID + 1); ;
        //获取下一组信息
        ActCondition info = UnitySingleton<DataManager>.Instance.GetActivateInfo_New(nextActLv, type);
        if (info == null)
        {
            Debug.LogError("下一级UpgradeActInfo为空");
            return;
        }
        string tempLstr = string.Empty;
        string tempRstr = string.Empty;
        for (int i = 0; i < info.propertyList.Count; i++)
        {
            if (i % 2 == 1)
            {
                if (!String.IsNullOrEmpty(tempRstr))
                {
                    tempRstr += '\n';
                }
                tempRstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.propertyList[i].type, info.propertyList[i].value);
            }
            else
            {
                if (!String.IsNullOrEmpty(tempLstr))
                {
                    tempLstr += '\n';
                }
                tempLstr += UnitySingleton<DataManager>.Instance.GetAddtionProFomatString(
                    info.propertyList[i].type, info.propertyList[i].value);
            }
        }
        lab_DownInfoL.text = tempLstr;
        lab_DownInfoR.text = tempRstr;
    }
    /// <summary>
    /// Dispatches on the name passed in; only Btn_Close is handled, which hides the window, and any
    /// other name does nothing.
    /// </summary>
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "Btn_Close":
                Hide();
                break;
        }
    }
}
