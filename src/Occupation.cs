/*
 * Maps an occupation byte, cast to EOCCUPATION, to per-class data: localized names, descriptions
 * and weapon names read from DataManager by string id; texture, icon, animator-suffix and sprite
 * names; physical and elemental 0/1 flags; and default weapon ids. Every method is static and
 * keeps no state, and each switches on its own argument, so a new class needs a case in each
 * switch. Most unknown values fall to a default that logs only when LOG.LogError is set and then
 * returns an empty string, while the numeric lookups return a fallback number. Head models are
 * chosen by a separate head id, not by occupation.
 */
using UnityEngine;

public class Occupation
{
    /// <summary>
    /// Default weapon ids returned by GetDefaultWpn, one per class; being static readonly, they are
    /// set at type initialization rather than inlined as const values would be.
    /// </summary>
    public static readonly int DEF_WPN_BERSERKER = 11000;
    public static readonly int DEF_WPN_ASSASSIN = 13000;
    public static readonly int DEF_WPN_MAGE = 15000;
    public static readonly int DEF_WPN_GUNNER = 17000;
    /// <summary>
    /// Berserker, assassin and mage add occStage to base ids spaced ten apart, e.g. assassin stage
    /// 2 reads GetString(501212), so a stage of 10 or more lands in the next class's block, such as
    /// berserker stage 10 reading 501210. Gunner and OC_ALL_EOCCUPATION ignore occStage.
    /// </summary>
    static public string GetOccName(byte occ,byte occStage)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_ALL_EOCCUPATION:
                return UnitySingleton<DataManager>.Instance.GetString(100081);
            case EOCCUPATION.OC_BERSERKER:
                return UnitySingleton<DataManager>.Instance.GetString(501200 + occStage);
            case EOCCUPATION.OC_ASSASSIN:
                return UnitySingleton<DataManager>.Instance.GetString(501210 + occStage);
            case EOCCUPATION.OC_MAGE:
                return UnitySingleton<DataManager>.Instance.GetString(501220 + occStage);
            case EOCCUPATION.OC_GUN:
                return UnitySingleton<DataManager>.Instance.GetString(98404);
            default:
                // Only the log depends on LOG.LogError; the empty string is returned either way,
                // so callers must cope with it.
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }
    /// <summary>
    /// Unlike GetOccName there is no OC_ALL_EOCCUPATION case, so that value logs and returns empty;
    /// the gunner reuses string id 98404 from its name.
    /// </summary>
    static public string GetOccDec(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return UnitySingleton<DataManager>.Instance.GetString(90008);
            case EOCCUPATION.OC_ASSASSIN:
                return UnitySingleton<DataManager>.Instance.GetString(90009);
            case EOCCUPATION.OC_MAGE:
                return UnitySingleton<DataManager>.Instance.GetString(90010);
            case EOCCUPATION.OC_GUN:
                return UnitySingleton<DataManager>.Instance.GetString(98404);
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }

    /// <summary>
    /// GetPHYValue and GetELEValue give opposite flags for the four known classes, berserker and
    /// assassin 1 here and mage and gunner 1 there, but an unknown value returns 1 from both after
    /// the optional log.
    /// </summary>
    static public int GetPHYValue(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
            case EOCCUPATION.OC_ASSASSIN:
                return 1;
            case EOCCUPATION.OC_MAGE:
            case EOCCUPATION.OC_GUN:
                return 0;
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return 1;
        }
    }

    static public int GetELEValue(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
            case EOCCUPATION.OC_ASSASSIN:
                return 0;
            case EOCCUPATION.OC_MAGE:
            case EOCCUPATION.OC_GUN:
                return 1;
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return 1;
        }
    }

    /// <summary>
    /// Returns a resource name string for the class; GetOccAnimator and GetIcon have the same shape
    /// and also return empty on unknown values.
    /// </summary>
    static public string GetOccTexture(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return "shouren_zhujiao";
            case EOCCUPATION.OC_ASSASSIN:
                return "lieshou_zhujiao";
            case EOCCUPATION.OC_MAGE:
                return "wangling_zhujiao";
            case EOCCUPATION.OC_GUN:
                return "guns_value";
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }

    static public string GetOccAnimator(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return "_zhanshi";
            case EOCCUPATION.OC_ASSASSIN:
                return "_lieshou";
            case EOCCUPATION.OC_MAGE:
                return "_fashi";
            case EOCCUPATION.OC_GUN:
                return "_gunner";
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }

    // The GetOccupationType groups, as Helper.GetFightPower weighs them: 1 counts by MathFA.
    public enum EOccupationType
    {
        PhysicalAttack = 1,
    }

    /// <summary>
    /// Returns plain ints, not EOccupationType: 1 for berserker, assassin and mage, 2 for gunner
    /// and 0 otherwise, with no log, so 0 is the only sign of an unknown value.
    /// </summary>
    public static int GetOccupationType(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return 1;
            case EOCCUPATION.OC_ASSASSIN:
                return 1;
            case EOCCUPATION.OC_MAGE:
                return 1;
            case EOCCUPATION.OC_GUN:
                return 2;
            default:
                return 0;
        }
    }

    static public string GetIcon(byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
            case EOCCUPATION.OC_BERSERKER:
                return "zhiye_logo_00";
            case EOCCUPATION.OC_ASSASSIN:
                return "zhiye_logo_02";
            case EOCCUPATION.OC_MAGE:
                return "zhiye_logo_01";
            case EOCCUPATION.OC_GUN:
                return "Icon_0004";
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }

    // 当前MP对应的图片
    static public string GetOccMpSprite(byte occ)
    {
        string strSprite = string.Empty;
        // Matches raw byte values 1 to 3 rather than EOCCUPATION members, and any other value
        // leaves strSprite empty without logging.
        switch (occ)
        {
            case 1:                   // 战士MP 
                strSprite = "UImain_NQ_00";
                break;
            case 2:                     // 射手MP
                strSprite = "UImain_JZ_00";
                break;
            case 3:                     // 法师MP
                strSprite = "UImain_MP_00";
                break;
        }
        return strSprite;
    }
	
	/// <summary>
	/// The case order differs from the other methods, but each string id is bound to its own case,
	/// so the order has no effect.
	/// </summary>
	static public string GetOccWpnName( byte occ)
    {
        switch ((EOCCUPATION)occ)
        {
			case EOCCUPATION.OC_ASSASSIN:
                return UnitySingleton<DataManager>.Instance.GetString(160165);
            case EOCCUPATION.OC_BERSERKER:
                return UnitySingleton<DataManager>.Instance.GetString(160164);
            case EOCCUPATION.OC_MAGE:
                return UnitySingleton<DataManager>.Instance.GetString(160166);
            case EOCCUPATION.OC_GUN:
                return UnitySingleton<DataManager>.Instance.GetString(90950);
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("OCC ERROR " + occ);
                }
                return string.Empty;
        }
    }

    /// <summary>
    /// Picks by head id: 0 to 2 select male models and 100 to 102 the female ones with the same
    /// suffixes, so 101 yields female_head_lv30; other ids log and return empty.
    /// </summary>
    static public string GetHeadModel(byte nHead)
    {
        string strHeadModel = string.Empty;
        switch (nHead)
        {
            case 0:
                strHeadModel = "male_head_lv00";
                break;
            case 1:
                strHeadModel = "male_head_lv30";
                break;
            case 2:
                strHeadModel = "male_head_lv20";
                break;
            case 100:
                strHeadModel = "female_head_lv00";
                break;
            case 101:
                strHeadModel = "female_head_lv30";
                break;
            case 102:
                strHeadModel = "female_head_lv20";
                break;
            default:
                if (LOG.LogError)
                {
                    Debug.LogError("这是一个头型模型的错误 请连续相关人员处理: " + nHead);
                }
                break;
        }
        return strHeadModel;
    }

    /// <summary>
    /// Maps the class to its DEF_WPN_ constant, e.g. OC_MAGE gives 15000; unknown values return 0
    /// with no log, so 0 means no default weapon was found.
    /// </summary>
    static public int GetDefaultWpn(byte occupation)
    {
        int wpnID = 0;
        switch ((EOCCUPATION)occupation)
        {
            case EOCCUPATION.OC_BERSERKER:
                wpnID = DEF_WPN_BERSERKER;
                break;
            case EOCCUPATION.OC_ASSASSIN:
                wpnID = DEF_WPN_ASSASSIN;
                break;
            case EOCCUPATION.OC_MAGE:
                wpnID = DEF_WPN_MAGE;
                break;
            case EOCCUPATION.OC_GUN:
                wpnID = DEF_WPN_GUNNER;
                break;
        }
        return wpnID;
    }
}
