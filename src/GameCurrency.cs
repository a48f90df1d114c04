/*
 * Keeps the client's currency state in static fields. Gold, Coupons and Gem are separate values,
 * and every set of one of them refreshes UIXuanShang. Other currency types are stored as amounts
 * in currencyIndex. Per-type display data (icon, name index, goods index) is registered through
 * SetCurrencyInfo. Lookups by type read these stores and return an empty string, 0 or null when a
 * type was never registered or set.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameCurrency  {
    /// <summary>
    /// Currency types, as GetCurrencyIcon takes them (the EMoneyList values).
    /// </summary>
    public static class EGameCurrency
    {
        public const int EGC_EXP = (int)EMoneyList.EML_EXP;
        public const int EGC_GOLD = (int)EMoneyList.EML_GOLD;
    }
    /// <summary>
    /// Keyed by CurrencyInfo.type; registering the same type again replaces the earlier entry.
    /// </summary>
    static Dictionary<int, CurrencyInfo> CurrencySet = new Dictionary<int, CurrencyInfo>();
    /// <summary>
    /// Gets one entry per SetCurrencyInfo call, so a type registered twice is listed twice.
    /// </summary>
    public static List<int> currencyList = new List<int>();
    // 货币
    static uint _Gold;
    public static uint Gold
    {
        get
        {
            return _Gold;
        }
        set
        {
            _Gold = value;
            OnMainChange();
        }
    }

    static uint _Coupons;
    public static uint Coupons
    {
        get
        {
            return _Coupons;
        }
        set
        {
            _Coupons = value;
            OnMainChange();
        }
    }

    static uint _Gem;
    public static uint Gem
    {
        get
        {
            return _Gem;
        }
        set
        {
            _Gem = value;
            OnMainChange();
        }
    }

    /// <summary>
    /// Amounts for types sent through SetCurrency; in GetCurrencyEnough an entry here takes
    /// precedence over the Gold, Gem or Coupons field.
    /// </summary>
    static Dictionary<int, uint> currencyIndex = new Dictionary<int, uint>();
    public static void SetCurrencyInfo(CurrencyInfo cInfo)
    {
        currencyList.Add(cInfo.type);
        CurrencySet[cInfo.type] = cInfo;
    }

    public static string GetCurrencyIcon(int type)
    {
        if (CurrencySet.ContainsKey(type))
            return CurrencySet[type].IconName;
        return string.Empty;
    }

    public static string GetCurrencyName(int type)
    {
        if (CurrencySet.ContainsKey(type))
            return UnitySingleton<DataManager>.Instance.GetString(CurrencySet[type].NameIndex);
        return string.Empty;
    }

    public static int GetCurrencyGoodsIndex(int type)
    {
        if (CurrencySet.ContainsKey(type))
            return CurrencySet[type].GoodsIndex;
        return 0;
    }

    public static CurrencyInfo GetCurrency(int type)
    {
        if (CurrencySet.ContainsKey(type))
            return CurrencySet[type];
        return null;
    }

    /// <summary>
    /// Resets the three main amounts through their setters, so OnMainChange runs three times, and
    /// empties currencyIndex; registered CurrencyInfo entries and currencyList are kept.
    /// </summary>
    public static void Clear()
	{
		Gold = 0;
		Coupons = 0;
		Gem = 0;
        currencyIndex.Clear();
	}

	public static void OnGoldChange(uint  changeNum){
		// Sound 2020 plays only when gold drops: with Gold at 100, a change to 80 plays it and a
		// change to 120 does not.
		if (changeNum < Gold) {
			UnitySingleton<SoundManager>.Instance.PlaySoundForce(2020,false);	
		}
        Gold = changeNum;
	}

	static public void OnMainChange(){
		UIXuanShang.SetUpdateCurrency();
	}

    public static void SetCurrency(int iType, uint num)
    {
        currencyIndex[iType] = num;
        // Type 5 also refreshes the arena UI's count, but only while that UI exists.
        if(iType == 5)
        {
            if (UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena) != null)
            {
                UnitySingleton<UIManager>.Instance.GetUIByID(UI_ID_NAME.UIArena).GetComponent<UIArena>().UpdateCount();
            }
        }
    }

    /// <summary>
    /// Gold, Gem and Coupons come from their fields; any other type comes from currencyIndex, or 0
    /// if it was never set.
    /// </summary>
    public static uint GetCurrency(EMoneyList type)
    {
        switch (type)
        {
            case EMoneyList.EML_GOLD:
                return Gold;
            case EMoneyList.EML_GEM:
                return Gem;
            case EMoneyList.EML_COUPONS:
                return Coupons;
            default:
                if (currencyIndex.ContainsKey((int)type))
                    return currencyIndex[(int)type];
                break;
        }
        return 0;
    }

    public static bool GetCurrencyEnough(EMoneyList type, int cost)
    {
        uint num=0;
        switch (type)
        {
            case EMoneyList.EML_GOLD:
                num = Gold;
                break;
            case EMoneyList.EML_GEM:
                num = Gem;
                break;
            case EMoneyList.EML_COUPONS:
                num = Coupons;
                break;
        }
        // Checked after the switch, so a currencyIndex entry for any type, including Gold, Gem or
        // Coupons, replaces the field value; a type found in neither place counts as 0.
        if (currencyIndex.ContainsKey((int)type))
            num = currencyIndex[(int)type];
        // The uint and int are both widened to long before comparing, so a negative cost always
        // passes.
        return num >= cost;
    }
}
