/*
 * Holds XML-serializable configuration data and a few runtime holders for a Unity client. Each
 * building level (BuildingBaseLv) nests five state blocks; each block pairs a list of HP ranges
 * that pick a model id with a command list, and the ride block also carries seats with their
 * skills. Fashion items follow a FashionInfo → FashionStar → FashionProp chain, and property text
 * is formatted from DataManager's string table. MyFashionData fills itself from a binary stream
 * and resolves item details through DataManager. The remaining types are flat records for
 * experience, effects, function limits, maps, saved logins and scene walk grids, plus
 * OtherSetting's process-wide static settings.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

// ReSharper disable InconsistentNaming
// ReSharper disable ConvertPropertyToExpressionBody
// ReSharper disable LocalVariableHidesMember

#region BuildBodyState
[System.Serializable]
[XmlRoot("bodystate")]
public class BuildBodyState
{
    /// <summary>
    /// The order of this list matters: GetModelID returns the first range that matches, so with
    /// overlapping ranges the earlier entry wins.
    /// </summary>
    [XmlArray("models"),XmlArrayItem(ElementName = "model", IsNullable = true,Type = typeof(BuildingModelInfo))]
    public List<BuildingModelInfo> bmInfo = new List<BuildingModelInfo>();
    /// <summary>
    /// The initializer leaves an empty command set when the XML has no commands element, so the
    /// field is not null after deserialization in that case.
    /// </summary>
    [XmlElement("commands")]
    public BuildCommand commands = new BuildCommand();
    
    /// <summary>
    /// Scans bmInfo in list order and returns the modelid of the first entry whose inclusive range
    /// hpmin..hpmax contains HpPro. For example, with ranges {0–30 → 101} and {31–100 → 102}, 30
    /// gives 101 and 31 gives 102. If the list is empty or no range matches, it returns 0.
    /// </summary>
    public int GetModelID(int HpPro)
    {
        for (int i = 0; i < bmInfo.Count; i++)
        {
            if (bmInfo[i].hpmin <= HpPro && HpPro <= bmInfo[i].hpmax)
                return bmInfo[i].modelid;
        }
        return 0;
    }
}
#endregion

#region BuildIdleState
[System.Serializable]
[XmlRoot("idlestate")]
public class BuildIdleState
{
    [XmlArray("models"),XmlArrayItem(ElementName = "model", IsNullable = true,Type = typeof(BuildingModelInfo))]
    public List<BuildingModelInfo> bmInfo = new List<BuildingModelInfo>();
    [XmlElement("commands")]
    public BuildCommand commands = new BuildCommand();

    /// <summary>
    /// Same lookup as BuildBodyState.GetModelID: the first inclusive hpmin..hpmax match wins, and 0
    /// means no match.
    /// </summary>
    public int GetModelID(int HpPro)
    {
        for (int i = 0; i < bmInfo.Count; i++)
        {
            if (bmInfo[i].hpmin <= HpPro && HpPro <= bmInfo[i].hpmax)
                return bmInfo[i].modelid;
        }
        return 0;
    }
}
#endregion

#region BuildFightState
[System.Serializable]
[XmlRoot("fightingstate")]
public class BuildFightState
{
    [XmlArray("models"),XmlArrayItem(ElementName = "model", IsNullable = true,Type = typeof(BuildingModelInfo))]
    public List<BuildingModelInfo> bmInfo = new List<BuildingModelInfo>();
    [XmlElement("commands")]
    public BuildCommand commands = new BuildCommand();

    /// <summary>
    /// Same first-match inclusive range lookup; 0 when nothing covers HpPro.
    /// </summary>
    public int GetModelID(int HpPro)
    {
        for (int i = 0; i < bmInfo.Count; i++)
        {
            if (bmInfo[i].hpmin <= HpPro && HpPro <= bmInfo[i].hpmax)
                return bmInfo[i].modelid;
        }
        return 0;
    }
}
#endregion

#region BuildBuildingState
[System.Serializable]
[XmlRoot("buildingstate")]
public class BuildBuildingState
{
    [XmlArray("models"), XmlArrayItem(ElementName = "model", IsNullable = true, Type = typeof(BuildingModelInfo))]
    public List<BuildingModelInfo> bmInfo = new List<BuildingModelInfo>();
    [XmlElement("commands")]
    public BuildCommand commands = new BuildCommand();

    /// <summary>
    /// Same first-match inclusive range lookup; 0 when nothing covers HpPro.
    /// </summary>
    public int GetModelID(int HpPro)
    {
        for (int i = 0; i < bmInfo.Count; i++)
        {
            if (bmInfo[i].hpmin <= HpPro && HpPro <= bmInfo[i].hpmax)
                return bmInfo[i].modelid;
        }
        return 0;
    }
}
#endregion

#region BuildRideInfo
[System.Serializable]
[XmlRoot("ridestate")]
public class BuildRideInfo
{
    [XmlArray("models"),XmlArrayItem(ElementName = "model", IsNullable = true,Type = typeof(BuildingModelInfo))]
    public List<BuildingModelInfo> bmInfo = new List<BuildingModelInfo>();
    [XmlElement("commands")]
    public BuildCommand commands = new BuildCommand();
    /// <summary>
    /// XmlElement on a list means each rideskills element sits directly under ridestate, with no
    /// wrapping element.
    /// </summary>
    [XmlElement("rideskills")]
    public List<BuildSeatInfo> seats = new List<BuildSeatInfo>();

     /// <summary>
     /// Same first-match inclusive range lookup as the other state blocks; 0 when no range fits.
     /// </summary>
     public int GetModelID(int HpPro)
      {
        for (int i = 0; i < bmInfo.Count; i++)
        {
            if (bmInfo[i].hpmin <= HpPro && HpPro <= bmInfo[i].hpmax)
                return bmInfo[i].modelid;
        }
        return 0;
    }
     /// <summary>
     /// Returns the first seat whose seat number equals seatpos, or null when none does, so callers
     /// must check for null before use.
     /// </summary>
     public BuildSeatInfo GetBuildingSeatInfo( int seatpos )
     {
        for (int i = 0; i < seats.Count; i++)
        {
            if (seats[i].seat == seatpos)
                return seats[i];
        }
        return null;
     }
}
/// <summary>
/// One ride seat, read entirely from attributes except the nested skill list. The byte and int
/// fields default to 0 when their attribute is missing.
/// </summary>
[System.Serializable]
[XmlRoot("rideskills")]
public class BuildSeatInfo
{
    [XmlAttribute("canmove")]
    public byte canmove;
    [XmlAttribute("canchangevisualangle")]
    public byte canchangevisualangle;
    [XmlAttribute("visualanglespeed")]
    public byte visualanglespeed;
    [XmlAttribute("seat")]
    public int seat;
    [XmlAttribute("upLimit")]
    public int upLimit;
    [XmlAttribute("downlimit")]
    public int downlimit;
    [XmlAttribute("leftlimiRotate")]
    public int leftlimiRotate;
    [XmlAttribute("RightRotate")]
    public int RightRotate;
    [XmlAttribute("centerOY")]
    public byte centerOY;
    [XmlAttribute("CameraRY")]
    public float CameraRY;

    [XmlAttribute("EffectID")]
    public int EffectID;

    [XmlAttribute("CameraHeight")]
    public float CameraHeight;
    [XmlAttribute("CameraDistance")]
    public float CameraDistance;
    /// <summary>
    /// The string.Empty initializers mean a missing attribute reads as an empty string rather than
    /// null.
    /// </summary>
    [XmlAttribute("goodIConName")]
    public string goodIConName = string.Empty;

    [XmlAttribute("HaveSkillGood")]
    public string HaveSkillGood = string.Empty;

    /// <summary>
    /// Each skill element under a seat becomes one entry; the list stays empty if there are none.
    /// </summary>
    [XmlElement("skill")]
    public List<BuildingSkillInfo> BuildingSkil = new List<BuildingSkillInfo>();
}
[System.Serializable]
[XmlRoot("skill")]
public class BuildingSkillInfo
{
    [XmlAttribute("skillid")]
    public uint skillid;
    [XmlAttribute("skilllevel")]
    public uint skilllevel;
    [XmlAttribute("keypos")]
    public uint keypos;
}
#endregion

[System.Serializable]
[XmlRoot("commands")]
public class BuildCommand
{
    /// <summary>
    /// Read from an attribute of the commands element, separately from the command list below it.
    /// </summary>
    [XmlAttribute("touchdefault")]
    public int touchdefault;
    /// <summary>
    /// Holds the repeated command children; the index attribute is stored per entry and the list is
    /// not sorted by it.
    /// </summary>
    [XmlElement("command")]
    public List<BuildCommandInfo> BCInfo = new List<BuildCommandInfo>();
    
}
[System.Serializable]
[XmlRoot("command")]
public class BuildCommandInfo
{
    [XmlAttribute("index")]
    public int index;
    [XmlAttribute("id")]
    public uint id;
    [XmlAttribute("desc")]
    public int desc;
    [XmlAttribute("icon")]
    public string iconname;
}

/// <summary>
/// One HP band: hpmin and hpmax are both inclusive bounds in the GetModelID checks.
/// </summary>
[System.Serializable]
[XmlRoot("model")]
public class BuildingModelInfo
{
    [XmlAttribute("hpmin")]
    public int hpmin;
    [XmlAttribute("modelid")]
    public int modelid;
    [XmlAttribute("hpmax")]
    public int hpmax;
}


/// <summary>
/// One building level: scalar attributes plus one instance of each state block, each pre-created so
/// a missing child element still yields an empty, non-null block.
/// </summary>
[System.Serializable]
[XmlRoot("level")]
public class BuildingBaseLv
{
    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("NameY")]
    public float NameY;

    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("SelectScale")]
    public float SelectScale;

    [XmlAttribute("Seating")]
    public int Seating;

    /// <summary>
    /// Unsigned, so a negative maxhp in the XML fails to parse instead of wrapping.
    /// </summary>
    [XmlAttribute("maxhp")]
    public uint maxhp;
    [XmlAttribute("fcale")]
    public float fcale;

    [XmlAttribute("CanBeAttack")]
    public byte CanBeAttack;
    [XmlAttribute("IsAttackMonster")]
    public byte IsAttackMonster;

    [XmlElement("ridestate")]
    public BuildRideInfo BuildRide = new BuildRideInfo();

    [XmlElement("bodystate")]
    public BuildBodyState BuildBodyS = new BuildBodyState();

    [XmlElement("buildingstate")]
    public BuildBuildingState buildingstate = new BuildBuildingState();

    [XmlElement("idlestate")]
    public BuildIdleState BuildIdleS = new BuildIdleState();

    [XmlElement("fightingstate")]
    public BuildFightState BuildFightS = new BuildFightState();
}

/// <summary>
/// Because it is both a ScriptableObject and XmlRoot-tagged, the same level table can be stored as
/// an asset or read from XML.
/// </summary>
[System.Serializable]
[XmlRoot("PlayerExp")]
public class CharacterExpConfig : ScriptableObject
{
    [XmlElement("Exp")]
    public List<LvInfo> Levels = new List<LvInfo>();
}

[System.Serializable]
[XmlRoot("Exp")]
public class LvInfo
{
    [XmlAttribute("Level")]
    public int LEVEL;
    /// <summary>
    /// Declared ulong, which allows per-level values above the int range, unlike RExperience.
    /// </summary>
    [XmlAttribute("Experience")]
    public ulong Experience;
    [XmlAttribute("RExperience")]
    public int RExperience;
}
// 客户端配置的特效
[XmlRoot("EffectConfig")]
public class EffectConfig : ScriptableObject
{
    /// <summary>
    /// Each EffectInfo child becomes one entry; lookups by ID are left to the callers.
    /// </summary>
    [XmlElement("EffectInfo")]
    public List<EffectInfo> effectinfo = new List<EffectInfo>();
}

[System.Serializable]
[XmlRoot("EffectInfo")]
public class EffectInfo
{	
	[XmlAttribute("ID")]
	public int ID;		
	[XmlAttribute("EffectName")]
	public string Name;	
	/// <summary>
	/// Defaults to 1 second-style value 1f when the attribute is absent, because the initializer
	/// runs before attributes are applied.
	/// </summary>
	[XmlAttribute("DefalutPlayTime")]
	public float DefalutPlayTime=1f;
}

public class ExpressRoot
{
}

[XmlRoot("Root")]
public class FashionConfig : ScriptableObject
{
    /// <summary>
    /// Three parallel lists read from repeated children of Root; none is keyed, so callers search
    /// them linearly.
    /// </summary>
    [XmlElement("Fashion")]
    public List<FashionInfo> fashion_list = new List<FashionInfo>();

    [XmlElement("ExtraProp")]
    public List<FashionExtra> extra_list = new List<FashionExtra>();

    [XmlElement("DefaultProperty")]
    public List<FashionProp> DefaultProperty = new List<FashionProp>();
}

[System.Serializable]
[XmlRoot("Fashion")]
public class FashionInfo
{
    [XmlAttribute("Index")]
    public uint Index;

    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex;

    [XmlAttribute("Occ")]
    public int Occ;

    [XmlAttribute("OccStage")]
    public int OccStage;

    [XmlAttribute("EPos")]
    public int EPos;

    [XmlAttribute("Exp")]
    public int Exp;

    [XmlAttribute("CanBuy")]
    public int CanBuy;

    [XmlAttribute("PriceType")]
    public int PriceType;

    [XmlAttribute("Price")]
    public int Price;

	[XmlAttribute("GetWay")]
	public int GetWay;

    /// <summary>
    /// Cache for GetMaxStarLv; -1 marks it as not yet computed. It is private, so it is not
    /// serialized.
    /// </summary>
    private int MaxStarLv = -1;

    [XmlElement("RankUp")]
    public List<FashionStar> star_list = new List<FashionStar>();

    /// <summary>
    /// Linear search returning the first star entry whose Star equals star_lv, or null.
    /// </summary>
    public FashionStar GetStar(int star_lv)
    {
        for (int i = 0; i < star_list.Count; i++)
        {
            if (star_list[i].Star == star_lv)
            {
                return star_list[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the cached maximum once it is positive; otherwise it scans star_list and keeps the
    /// largest Star. For example, stars 1, 3, 2 give 3 on the first call, and later calls return
    /// the cache without scanning. An empty list returns -1 and is rescanned on every call, since
    /// only positive values are reused.
    /// </summary>
    public int GetMaxStarLv()
    {
        if (MaxStarLv > 0)
        {
            return MaxStarLv;
        }
        for (int i = 0; i < star_list.Count; i++)
        {
            if (star_list[i].Star >= MaxStarLv)
            {
                MaxStarLv = star_list[i].Star;
            }
        }
        return MaxStarLv;
    }


}
[System.Serializable]
[XmlRoot("RankUp")]
public class FashionStar
{
    [XmlAttribute("Star")]
    public int Star;

    [XmlAttribute("NeedCount")]
    public int NeedCount;


    [XmlElement("Property")]
    public List<FashionProp> prop_list = new List<FashionProp>();

    /// <summary>
    /// Builds the text from three parts: a prefix chosen by Star and bHave, a star line formatted
    /// with Star, and one line per property ending in "\n". The literal "[-]" is appended last.
    /// When Star is 3, the prefix stays empty.
    /// </summary>
    public string GetDesc(bool bHave)
    {
        string desc = string.Empty;
        // Star 1 picks the prefix by ownership; any Star other than 1 or 3 uses a single shared
        // prefix whatever bHave is.
        if (Star == 1)
        {
            if (bHave)
                desc = DataManager.Instance.GetString(160623);
            else
                desc = DataManager.Instance.GetString(160624);

        }
        else if (Star == 3)
        {

        }
        else
        {
            desc = DataManager.Instance.GetString(160625);
        }

        if (bHave)
        {
            // The string-table entry is used as a format string, with Star filling its first
            // placeholder.
            desc += string.Format(DataManager.Instance.GetString(160621), Star);
        }
        else
        {
            desc += string.Format(DataManager.Instance.GetString(160622), Star);
        }
        for (int i = 0; i < prop_list.Count; ++i)
        {
            desc += prop_list[i].GetString() + "\n";
        }
        desc += "[-]";
        return desc;
    }
}
[System.Serializable]
[XmlRoot("Property")]
public class FashionProp
{
    [XmlAttribute("proindex")]
    public int proIndex;

    [XmlAttribute("Desc")]
    public int Desc;

    [XmlAttribute("value")]
    public int Value;

    /// <summary>
    /// Uses the string-table entry whose id is Desc as a format string, with Value in its first
    /// placeholder.
    /// </summary>
    public string GetString()
    {
        return string.Format(DataManager.Instance.GetString(Desc), Value);
    }
}
[System.Serializable]
[XmlRoot("ExtraProp")]
public class FashionExtra
{
    [XmlAttribute("Level")]
    public int Level;

    [XmlAttribute("NeedExp")]
    public int NeedExp;

    [XmlElement("Property")]
    public List<FashionProp> prop_list = new List<FashionProp>();
}

// 客户端自己统计的玩家时装数据
public class FashionData
{
    public int goodsIndex;
}

/// <summary>
/// Client-side record of the player's fashion progress, filled by Deserialize and queried by UI
/// code.
/// </summary>
public class MyFashionData
{
    /// <summary>
    /// 时装额外属性等级
    /// </summary>
    public int ExtraLv = 0;
    /// <summary>
    /// Stored as read from the stream; no code here relates it to FashionExtra.NeedExp.
    /// </summary>
    public int ExtraExp = 0;

    /// <summary>
    /// 时装拥有列表   时装标识  时装星级
    /// </summary>
    public Dictionary<uint, int> fashion_own = new Dictionary<uint, int>();

    /// <summary>
    /// 穿戴列表
    /// </summary>
    public Dictionary<EFashionPos, uint> fashion_equip = new Dictionary<EFashionPos, uint>();

    /// <summary>
    /// Returns the equipped fashion index for a slot; 0 means the slot is empty, and the rest of
    /// this class treats 0 as "no fashion".
    /// </summary>
    public uint GetFashionIndex(EFashionPos pos)
    {
        if (fashion_equip.ContainsKey(pos))
        {
            return fashion_equip[pos];
        }

        return 0;
    }

    /// <summary>
    /// Two-step lookup: slot to fashion index, then fashion index to its FashionInfo through
    /// DataManager. It returns 0 when the slot is empty or the config entry is missing.
    /// </summary>
    public int GetFashionGoods(EFashionPos pos)
    {
        uint fashion_index = GetFashionIndex(pos);
        if (fashion_index > 0)
        {
            FashionInfo fInfo = DataManager.Instance.GetFashion(fashion_index);
            if (fInfo != null)
            {
                return fInfo.GoodsIndex;
            }
        }
        return 0;
    }

    /// <summary>
    /// Index 0 is rejected even if it appears as a key, which keeps 0 meaning "none".
    /// </summary>
    public bool HasFashion(uint fashion_index)
    {
        return fashion_index > 0 && fashion_own.ContainsKey(fashion_index);
    }


    public int GetMyFashionStar(uint fashion_index)
    {
        if (fashion_own.ContainsKey(fashion_index))
        {
            return fashion_own[fashion_index];
        }
        return 0;
    }

    /// <summary>
    /// The read order defines the wire layout: ExtraLv, ExtraExp, an owned count followed by (uint
    /// index, int star) pairs, then an equipped count followed by (byte slot, uint index) pairs.
    /// Existing dictionary entries are not cleared, so keys present in the stream overwrite and
    /// others remain. A null bin leaves everything unchanged.
    /// </summary>
    public void Deserialize(BinarySerializer bin)
    {
        if (bin != null)
        {
            ExtraLv = bin.ReadInt();
            ExtraExp = bin.ReadInt();
            int entryCount = bin.ReadInt();
            uint fashion_index = 0;
            int star = 0;
            for (int i = 0; i < entryCount; ++i)
            {
                fashion_index = bin.ReadUInt();
                star = bin.ReadInt();
                fashion_own[fashion_index] = star;
            }

            entryCount = bin.ReadInt();
            EFashionPos pos;
            for (int i = 0; i < entryCount; ++i)
            {
                // The byte is cast straight to EFashionPos, so a value outside the enum still
                // becomes a key.
                pos = (EFashionPos)bin.ReadByte();
                fashion_index = bin.ReadUInt();
                fashion_equip[pos] = fashion_index;
            }
        }
    }

    /// <summary>
    /// Returns 3 if the index is equipped in the Clothes, Weapon or Head slot, 2 if it is owned but
    /// not in those slots, and otherwise 0. star_lv comes from ownership even without a main
    /// player. For example, an owned index at star 2 that is worn as Head gives state 3 and star_lv
    /// 2. The num value counts goodsindex items held by the main player.
    /// </summary>
    public int GetFashionState(uint fashion_index, int goodsindex, out int num, out int star_lv)
    {
        int state = 0;
        num = 0;
        star_lv = 0;

        if (fashion_own.ContainsKey(fashion_index))
        {
            star_lv = fashion_own[fashion_index];
        }

        // Without a main player, or for index 0, the state and num stay 0; only star_lv may be
        // set.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null && fashion_index > 0)
        {
            if (GetFashionIndex(EFashionPos.Clothes) == fashion_index ||
                GetFashionIndex(EFashionPos.Weapon) == fashion_index ||
                GetFashionIndex(EFashionPos.Head) == fashion_index)
            {
                state = 3;
            }
            else if (HasFashion(fashion_index))
            {
                state = 2;
            }

            num = (int)UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(goodsindex);
        }
        return state;
    }
}
[XmlRoot("Root")]
public class FunctionLimitConfig : ScriptableObject
{
    [XmlElement("FunctionLimit")]
    public List<FunctionLimit> functionLimits = new List<FunctionLimit>();
}

[System.Serializable]
[XmlRoot("FunctionLimit")]
public class FunctionLimit
{
    /// <summary>
    /// All int attributes default to 0 when absent, so a 0 level or quest value must be read as
    /// "not set" by whoever checks them.
    /// </summary>
    [XmlAttribute("functionID")]
    public int FunctionID;

    //公式XMLkey用的是这个“APPFID”  统一起来
    [XmlAttribute("AppFID")]
    public int AppUseID;

    [XmlAttribute("UI_ID")]
    public int UIID;

    [XmlAttribute("Type")]
    public int Type;

    [XmlAttribute("UseLevel")]
    public int UseLevel;

    [XmlAttribute("NeedQuestGroup")]
    public int NeedQuestGroup;

    [XmlAttribute("NeedQuestID")]
    public int NeedQuestID;

    [XmlAttribute("TipID")]
    public int TipID;

    [XmlAttribute("Immediately")]
    public int Immediately;
}
/// <summary>
/// Per-map asset: a name, lighting and fog values, and placed prefab instances.
/// </summary>
public class MapInfo : ScriptableObject
{
    public string _name;
    public MyRenderSettings render = new MyRenderSettings();
    public List<PrefabInfo> prefabs = new List<PrefabInfo>();		
}
[System.Serializable]
public class PrefabInfo
{
    public string name;
    /// <summary>
    /// World position and rotation for one prefab instance named by name.
    /// </summary>
    public Vector3 pos;
    public Quaternion qua;	
}


[System.Serializable]
public class MyRenderSettings
{
    public Color ambientLight;
    public float flareStrength;
    public bool fog;
    public Color fogColor;
    public float fogDensity;
    public float fogEndDistance;
    public FogMode fogMode;
    public float fogStartDistance;
    public float haloStrength;
}
 
/// <summary>
/// Process-wide settings held in static fields. They keep the initial values shown until other code
/// assigns them, and every reader shares the same values.
/// </summary>
public class OtherSetting
{
    // 公式里有，用作全局设置的其他配置文档
    public static int ChatLevelLimit = 0;
    public static int ChatLevelLimitPrivate = 0;
    public static int ChatTimeLimit = 0;
    public static int ChatVipLimit = 0;
    public static int LevelFunNoBuyLv = 0;
    public static int LoginBgID = 0;
    public static int BindRewardIndex = 0;
    public static int BindRewardNum = 0;
    public static int DianJinMapID = 0;
    public static int ExpRuneIndex = 0;
    public static int DrawingIndex = 0;
    public static int WelcomeScriptID = 0;
    public static int BuQianCost = 0;

    // PK模式开启等级
    public static uint PKLevel = 1;
    // PK强制转灰色pk值
    public static int PKYellow = 0;
    // 设置带红包的最大金额
    public static int MaxHongBao = 0;
    // PK强制转红名pk值
    public static int PKRed = 0;
    // 设置珍品拍卖限制
    public static byte DiscountedType = 0;

    public static float AutoChangeDis = 4.0f;

    public static int AutoClearAssetTime = 0;


    //设置默认代金券的货币类型
    public static int CouponGoodIndex
    {
        // Resolved lazily: while the cached value is 0, each read asks GameCurrency again, so a
        // lookup that returns 0 is retried on the next access. The setter replaces the cache
        // directly.
        get
        {
            if (_CouponGI == 0)
            {
                _CouponGI = GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_COUPONS);
            }
            return _CouponGI;
        }
        set { _CouponGI = value; }
    }

    private static int _CouponGI = 0;

    /// <summary>
    /// Used as a set: only the keys matter, and the byte value is always 0.
    /// </summary>
    private static Dictionary<string, byte> DropGoldNames = new Dictionary<string, byte>();
    /// <summary>
    /// Splits on commas and adds each piece as a key without trimming. For example, "a, b" stores
    /// "a" and " b", so IsThisDropGold("b") is false. Empty pieces become an empty-string key.
    /// Calls add to the set and never remove earlier names; null or empty input does nothing.
    /// </summary>
    public static void SetDropGoldNames( string names )
    {
        if (! string.IsNullOrEmpty(names))
        {
            string[] s_name = names.Split(new char[]{','});
            if (s_name != null)
            {
                for (int i = 0; i < s_name.Length; ++i)
                {
                    DropGoldNames[s_name[i]] = 0;
                }
                s_name = null;
            }
        }
    }

    /// <summary>
    /// Exact, case-sensitive key match against names added by SetDropGoldNames.
    /// </summary>
    public static bool IsThisDropGold( string name )
    {
        return DropGoldNames.ContainsKey(name);
    }

   // 小地图用的光影
   public static Dictionary<uint, MapLight> maps_light = new Dictionary<uint, MapLight>();

   //载入地图图片
   public static List<string> LoadingBG = new List<string>();

   // 雕像设置
   public static List<StatueSetting> _StatueInfo = new List<StatueSetting>();
   /// <summary>
   /// Returns the first statue setting whose _Occupation equals occ, or null when none matches.
   /// </summary>
   public static StatueSetting GetSatueInfo( int occ )
   {
       for (int i = 0; i < _StatueInfo.Count; i++ )
       {
           if( _StatueInfo[i]._Occupation == occ )
           {
               return _StatueInfo[i];
           }
       }
       return null;
   }

   // 自动喝药设置
   //血药
   public static List<AutoGoods> AutoHPList = new List<AutoGoods>();
   //蓝药
   public static List<AutoGoods> AutoMPList = new List<AutoGoods>();
   /// <summary>
   /// A goods index counts as a drug if it appears in either the HP list or the MP list; the HP
   /// list is checked first.
   /// </summary>
   public static bool IsDrug(uint gIndex)
   {
       for (int i = 0; i < AutoHPList.Count; i++ )
       {
           if (AutoHPList[i].GoodsIndex == gIndex)
               return true;
       }

       for (int i = 0; i < AutoMPList.Count; i++)
       {
           if (AutoMPList[i].GoodsIndex == gIndex)
               return true;
       }
       return false;
   }


    public static SpecialString1 specialString1 = new SpecialString1();
    public static List<CollectActiveList> collectActiveList = new List<CollectActiveList>();

    public class ChatSpeaker
    {
        public uint GoodsIndex = 0;
        public uint Count = 0;
    }
    /// <summary>
    /// The field is typed with the global ChatSpeaker, not the ChatSpeaker class nested above.
    /// </summary>
    public static global::ChatSpeaker chatSpeaker = new global::ChatSpeaker();

    /// <summary>
    /// Linear search of collectActiveList for a matching GoodsIndex.
    /// </summary>
    public static bool IsCollectGoods(uint gIndex)
    {
        for (int i = 0; i < collectActiveList.Count; i++)
        {
            if (collectActiveList[i].GoodsIndex == gIndex)
                return true;
        }
        return false;
    }

    public class SkillGuide
    {
        public string SkillPosType ="";
        public string SkillPosValue = "";
    }
    /// <summary>
    /// Typed with the global SkillGuide, not the nested SkillGuide class declared just above.
    /// </summary>
    public static global::SkillGuide skillGuide = new global::SkillGuide();

    public static StatuePos StatuePos = new StatuePos();
}

[System.Serializable]
[XmlRoot("RemberK")]
public class RemberK
{
    [XmlElement("KeyList")]
    public List<RKeyList> keyList = new List<RKeyList>();

    /// <summary>
    /// Taken from the first key entry flagged Last; if several are flagged, the earliest wins, and
    /// 0 is returned when none is.
    /// </summary>
    public int LastMaxServerID
    {
        get 
        {
            for (int i = 0; i < keyList.Count; ++i )
            {
                if (keyList[i].Last)
                {
                    return keyList[i].MaxServerID;
                } 
            }
            return 0;
        }
    }

    /// <summary>
    /// Uses the same first-Last rule as LastMaxServerID, returning ServerID or 0.
    /// </summary>
    public int LastServerID
    {
        get
        {
            for (int i = 0; i < keyList.Count; ++i)
            {
                if (keyList[i].Last)
                {
                    return keyList[i].ServerID;
                }
            }
            return 0;
        }
    } 

    /// <summary>
    /// Returns the whole first entry flagged Last, or null, so callers can read all its fields from
    /// one search.
    /// </summary>
    public RKeyList LastRKey
    {
        get
        {
            for (int i = 0; i < keyList.Count; ++i)
            {
                if (keyList[i].Last)
                {
                    return keyList[i];
                }
            }
            return null;
        }
    }
 
}
[System.Serializable]
[XmlRoot("KeyList")]
public class RKeyList
{
    [XmlAttribute("Name")]
    public string name;
    [XmlAttribute("Key")]
    public string key;
    [XmlAttribute("bLast")]
    public bool Last;
    /// <summary>
    /// The private backing fields are not serialized themselves; XmlSerializer reads and writes
    /// through the public attributed properties.
    /// </summary>
    int maxServerID;
    [XmlAttribute("MaxServerID")]
    public int MaxServerID 
    {
        get
        {
            return maxServerID;
        }
        set
        {
            maxServerID = value;
        }
    }
    int serverID;
    [XmlAttribute("sID")]
    public int ServerID 
    {
        get
        {
            return serverID;
        }
        set
        { 
            serverID = value;
        }
    }
    string servername;
    [XmlAttribute("servername")]
    public string ServerName 
    {
        get 
        {
            return servername;
        }
        set
        { 
            servername = value; 
        }
    }

    /// <summary>
    /// Read-only view: it returns Helper.DecryptDES applied to the stored servername, and the
    /// stored value itself is left as is.
    /// </summary>
    public string ShowServerName
    {
        get 
        {
            return Helper.DecryptDES(servername);
        }
    }
}

#region 登陆 上次登陆和区信息记录
/// <summary>
/// Wraps the repeated RemberLoginList children of the saved login-zone file.
/// </summary>
[System.Serializable]
[XmlRoot("RemberLoginZone")]
public class RemberLoginZoneKey
{
    [XmlElement("RemberLoginList")]
    public List<RemberLastLogin> loginlist = new List<RemberLastLogin>();
}
[System.Serializable]
[XmlRoot("RemberLoginList")]
public class RemberLastLogin
{
    [XmlAttribute("userid")]
    public string userid;
    [XmlAttribute("passwaord")]
    public string passwaord;
    [XmlAttribute("accid")]
    public string accid;
    /// <summary>
    /// zoneid and roleid are numeric attributes; the other three fields are kept as raw strings.
    /// </summary>
    [XmlAttribute("zoneid")]
    public int zoneid;
    [XmlAttribute("roleid")]
    public uint roleid;
}
#endregion

/// <summary>
/// Client copy of a scene: one walk-grid header plus any number of area entries.
/// </summary>
[System.Serializable]
[XmlRoot("SceneInfo_Clinet")]
public class SceneInfo_Clinet_Save
{

    [XmlElement("WalkSetting")]
    public WalkSetting_Clinet_Save walkSetting = new WalkSetting_Clinet_Save();

    [XmlElement("AreaInfo")]
    public List<AreaSetting> areaSetting = new List<AreaSetting>();
}

[System.Serializable]
[XmlRoot("WalkSetting")]
public class WalkSetting_Clinet_Save
{
    [XmlAttribute("SceneHeight")]
    public int SceneHeight;

    [XmlAttribute("SceneWidth")]
    public int SceneWidth;

    /// <summary>
    /// Together with the top-left corner below, this places the grid of SceneWidth by SceneHeight
    /// cells in the world.
    /// </summary>
    [XmlAttribute("GridSize")]
    public float GridSize;

    [XmlAttribute("TopLeft_X")]
    public float TopLeft_X;

    [XmlAttribute("TopLeft_Y")]
    public float TopLeft_Y;

    [XmlAttribute("TopLeft_Z")]
    public float TopLeft_Z;

    /// <summary>
    /// Each H element becomes one string in document order; this class does not parse them.
    /// </summary>
    [XmlElement("H")]
    public List<string> HeightInfo = new List<string>();

}

[System.Serializable]
[XmlRoot("SceneInfo_Server")]
public class SceneInfo_Server
{
    /// <summary>
    /// Server copy of a scene, keyed by MapID, with its walk grid and peace areas.
    /// </summary>
    [XmlAttribute("MapID")]
    public int MapID;

    [XmlElement("WalkSetting")]
    public WalkSetting_Server walkSetting = new WalkSetting_Server();

    [XmlElement("PeaceAreaInfo")]
    public List<PeaceAreaSetting> peaceAreaSetting = new List<PeaceAreaSetting>();
}

[System.Serializable]
[XmlRoot("WalkSetting")]
public class WalkSetting_Server
{
    /// <summary>
    /// Attribute names differ from field names here: RZLEN fills Height, RXLEN fills Width, and
    /// STARTX/Y/Z fill x, y and z.
    /// </summary>
    [XmlAttribute("RZLEN")]
    public int Height;

    [XmlAttribute("RXLEN")]
    public int Width;

    [XmlAttribute("STARTX")]
    public float x;

    [XmlAttribute("STARTY")]
    public float y;

    [XmlAttribute("STARTZ")]
    public float z;

    /// <summary>
    /// The BLOCKINFO attribute is kept as one unparsed string.
    /// </summary>
    [XmlAttribute("BLOCKINFO")]
    public string walkInfo;
}
