/*
 * Defines the serializable shapes of several XML configuration tables (pet pokedex, seven-day
 * targets, VIP levels and cards, element skills with holes and rune upgrades, vitality, and
 * zhuanjing), plus player-side records for the pokedex, runes and element skills. XmlSerializer
 * attributes map XML attribute and element names onto public fields, and each table root derives
 * from ScriptableObject. Lookup helpers scan their lists linearly and return the first match or a
 * fallback, which may be 0, 1, an empty string, null or a fresh default object. VIP lookups only
 * work after SetVipFunDic has moved the Func entries into a private dictionary. The rune-slot
 * records combine PlayerManager, DataManager and GameCurrency data to decide whether an upgrade
 * red tip shows.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


//宠物图鉴
[System.Serializable]
[XmlRoot("PokedexFJ")]
public class PokedexFJInfo
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("Type")]
    public int Type;

    [XmlAttribute("goodsID")]
    public int goodsID;

    [XmlAttribute("MoneyType")]
    public int MoneyType;

    [XmlAttribute("BefoGoodsID")]
    public int BefoGoodsID;

    [XmlAttribute("BefoNum")]
    public uint BefoNum;

    [XmlAttribute("AfterGoodsID")]
    public int AfterGoodsID;

    [XmlAttribute("AfterNum")]
    public int AfterNum;
}
#region 宠物图鉴
/// <summary>
/// Plain holder for one pokedex entry the player owns. The constructor zeroes ID, count and level,
/// and mTuJianQuality keeps its field default of 0.
/// </summary>
[Serializable]
public class PlayerPokedexInfo
{
    private uint mTuJianID;                                 //图鉴ID
    private int mTuJianQuality;                             //所培养出来的图鉴品质阶级
    private int mTuJianHaveNum;                             //所拥有的图鉴数量
    private uint mTuJianLv;                                 //所拥有的宠物等级

    public PlayerPokedexInfo()
        : base()
    {
        mTuJianID = 0;
        mTuJianHaveNum = 0;
        mTuJianLv = 0;
    }

    public uint TuJianID
    {
        set
        {
            mTuJianID = value;
        }
        get
        {
            return mTuJianID;
        }
    }

    public int TuJianQuality
    {
        set
        {
            mTuJianQuality = value;
        }
        get
        {
            return mTuJianQuality;
        }
    }

    public int TuJianHaveNum
    {
        set
        {
            mTuJianHaveNum = value;
        }
        get
        {
            return mTuJianHaveNum;
        }
    }

    public uint TuJianLv
    {
        set
        {
            mTuJianLv = value;
        }
        get
        {
            return mTuJianLv;
        }
    }
}

/// <summary>
/// Pairs a quality stage with how many pokedex entries are at that stage. The constructor sets
/// nothing, so both values start at 0.
/// </summary>
[Serializable]
public class PlayerPokedexQualityStageNum
{
    private int mQuality;                                   //品质阶级
    private int mNum;                                       //该品质阶级的图鉴数目

    public PlayerPokedexQualityStageNum()
        : base()
    {

    }

    public int Quality
    {
        set
        {
            mQuality = value;
        }
        get
        {
            return mQuality;
        }
    }

    public int Num
    {
        set
        {
            mNum = value;
        }
        get
        {
            return mNum;
        }
    }
}
#endregion

//7天目标
[System.Xml.Serialization.XmlRootAttribute("Root")]
public class XMLViiTarget : ScriptableObject
{
    /// <summary>
    /// The attribute is XmlElement on a list, so each &lt;List&gt; element directly under
    /// &lt;Root&gt; becomes one TargetInfo, with no wrapper element around them.
    /// </summary>
    [XmlElement("List")]
    public List<TargetInfo> targetInfo = new List<TargetInfo>();
}

[System.Serializable]
[XmlRoot("List")]
public class TargetInfo
{
    [XmlAttribute("TargetType")]
    public int TargetType;

    [XmlAttribute("TargetDesID")]
    public int TargetDesID;

    [XmlAttribute("TargetLv")]
    public int TargetLv;

    [XmlAttribute("TargetImageName")]
    public string TargetImageName;

    /// <summary>
    /// When the DesNum attribute is missing from the XML, the initializer value 1 stays, because
    /// XmlSerializer only assigns the attributes that are present.
    /// </summary>
    [XmlAttribute("DesNum")]
    public int DesNum = 1;

    [XmlAttribute("DesSpecial")]
    public int DesSpecial ;

    /// <summary>
    /// There is no initializer here, so goInfo is null for targets that have no GOWAY element, and
    /// callers must check for that.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    [XmlElement("Detailed")]
    public List<ParaInfo> detailedInfo = new List<ParaInfo>();

    /// <summary>
    /// Returns the localized text for the first Detailed entry whose Index equals index, resolving
    /// its IndexDes string ID through DataManager. If no entry matches, or the list is empty, it
    /// returns string.Empty instead of null.
    /// </summary>
    public string GetIndexDesc(int index)
    {
        for (int i = 0; i < detailedInfo.Count; i++)
        {
            if (detailedInfo[i].Index == index)
            {
                return UnitySingleton<DataManager>.Instance.GetString(detailedInfo[i].IndexDes);
            }
        }
        return string.Empty;
    }

}

[System.Serializable]
[XmlRoot("Detailed")]
public class ParaInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("IndexDes")]
    public int IndexDes;
}

// VIP等级
[XmlRootAttribute("Root")]
public class XMLVip : ScriptableObject
{
    [XmlElement("GrowUpInfo")]
    public VipGrowUpInfo vipGrowUpInfo = new VipGrowUpInfo();

    [XmlElement("List")]
    public List<VipInfo> VipList = new List<VipInfo>();

    [XmlElement("CardType")]
    public List<VipCardInfo> VipCardList = new List<VipCardInfo>();

    /// <summary>
    /// Sums Value over every entry whose Level is strictly below lv, whatever the list order.
    /// Example: levels 1, 2 and 3 with values 10, 20 and 30 and lv = 3 give 10 + 20 = 30. An lv at
    /// or below the lowest level gives 0.
    /// </summary>
    public int BeforeCuLvAllValue(int lv)
    {
        int count = 0;
        for (int i = 0; i < VipList.Count; i++)
        {
            if (VipList[i].Level < lv)
            {
                count += VipList[i].Value;
            }
        }
        return count;
    }

    /// <summary>
    /// Reads AccValue by list position rather than by Level, so it depends on the file order of the
    /// List elements. With five entries it reads index 3. With fewer than two entries the index is
    /// out of range and the list indexer throws.
    /// </summary>
    public int GetLastButOneAccValue()
    {
        return VipList[VipList.Count - 2].AccValue;
    }
}

[System.Serializable]
[XmlRoot("GrowUpInfo")]
public class VipGrowUpInfo
{
    [XmlAttribute("DailyGrowing")]
    public int DailyGrowing;

    [XmlAttribute("DailyDecrease")]
    public int DailyDecrease;

    [XmlAttribute("Spending")]
    public int Spending;

    [XmlAttribute("GrowUp")]
    public int GrowUp;
}

[System.Serializable]
[XmlRoot("List")]
public class VipInfo
{
    [XmlAttribute("Level")]
    public int Level;

    [XmlAttribute("Value")]
    public int Value;

    [XmlAttribute("AccValue")]
    public int AccValue;

    [XmlAttribute("TitleID")]
    public int TitleID;

    [XmlElement("Func")]
    public List<VipFunc> vipFunc = new List<VipFunc>();
   
    /// <summary>
    /// This is private, so neither XmlSerializer nor Unity fills it. It is empty after loading
    /// until SetVipFunDic runs, and until then every lookup below returns 0.
    /// </summary>
    private Dictionary<int, int> VipFunDic = new Dictionary<int,int>();

    [XmlElement("Des")]
    public List<VipDes> vipDes = new List<VipDes>();

    [XmlElement("BuffShow")]
    public List<VipBuffInfo> buffs = new List<VipBuffInfo>();

    /// <summary>
    /// Copies each Func entry into VipFunDic as Index → Count, then empties vipFunc. It must run
    /// once after deserialization and before any GetVipCount call. A second call adds nothing,
    /// because the list is already empty.
    /// </summary>
    public void SetVipFunDic()
    {
        for (int i = 0; i < vipFunc.Count; i++)
        {
            if (VipFunDic.ContainsKey(vipFunc[i].Index))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Key Have Same In " + vipFunc[i].Index);
                }
            }
            else
            {
                // For a repeated Index, the first entry's count is kept. Later duplicates are only
                // logged, and only when LOG.LogError is set.
                VipFunDic.Add(vipFunc[i].Index, vipFunc[i].Coun);
            }
        }
        // After this point the dictionary is the only copy of the function counts. Code that reads
        // vipFunc afterwards sees an empty list.
        vipFunc.Clear();
    }

    /// <summary>
    /// Returns the configured count only while the main player's m_VipTime is still greater than
    /// Global.ServerTimeForSecond. Once that is no longer true, it returns 0 even for an index that
    /// exists. An unknown index also gives 0.
    /// </summary>
    public int GetVipCountByIndex(int index)
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.m_VipTime > Global.ServerTimeForSecond)
        {
            if (VipFunDic.ContainsKey(index))
            {
                return VipFunDic[index];
            }
            else
            {
                return 0;
            }
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Same dictionary lookup as GetVipCountByIndex but without the VIP time check, so it gives the
    /// configured count whether or not the VIP period is still running.
    /// </summary>
    public int GetVipCountByIndexOutTime(int index)
    {
        if (VipFunDic.ContainsKey(index))
        {
            return VipFunDic[index];
        }
        else
        {
            return 0;
        }
    }

}

[System.Serializable]
public class VipBuffInfo
{
    [XmlAttribute("ID")]
    public uint ID;

    [XmlAttribute("Level")]
    public int Level;
}

[System.Serializable]
[XmlRoot("Func")]
public class VipFunc
{
    [XmlAttribute("Index")]
    public int Index;

    /// <summary>
    /// The field name Coun is bound to the XML attribute "Count". Renaming the field does not
    /// change the XML it reads, but changing the attribute string does.
    /// </summary>
    [XmlAttribute("Count")]
    public int Coun;
}

[System.Serializable]
[XmlRoot("Des")]
public class VipDes
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("DesID")]
    public int DesID;

    [XmlAttribute("DesStr")]
    public string DesStr;
}

[System.Serializable]
[XmlRoot("CardType")]
public class VipCardInfo
{
    [XmlAttribute("Type")]
    public int Type;

    [XmlAttribute("Icon")]
    public string Icon;

    [XmlAttribute("Str")]
    public int Str;

    [XmlAttribute("Price")]
    public int Price;

    [XmlAttribute("titleID")]
    public int titleID;

    /// <summary>
    /// Defaults to an empty string rather than null when the XML omits TopStrName.
    /// </summary>
    [XmlAttribute("TopStrName")]
    public string TopStrName = string.Empty;

    [XmlAttribute("PrivilegeIcon")]
    public string PrivilegeIcon;

    [XmlAttribute("RenewDes")]
    public int RenewDes;

    [XmlElement("Func")]
    public List<VipFunc> vipFunc = new List<VipFunc>();

    /// <summary>
    /// Has the same lifecycle as VipInfo.VipFunDic: it is not serialized and is filled only by this
    /// class's SetVipFunDic.
    /// </summary>
    private Dictionary<int, int> VipFunDic = new Dictionary<int, int>();

    [XmlElement("Des")]
    public List<VipDes> vipDes = new List<VipDes>();

    /// <summary>
    /// Same rules as VipInfo.SetVipFunDic: the first Index wins, later duplicates are logged and
    /// dropped, and the source list is cleared afterwards, so this must run before
    /// GetExperVipCount.
    /// </summary>
    public void SetVipFunDic()
    {
        for (int i = 0; i < vipFunc.Count; i++)
        {
            if (VipFunDic.ContainsKey(vipFunc[i].Index))
            {
                if (LOG.LogError)
                {
                    Debug.LogError("Key Have Same In " + vipFunc[i].Index);
                }
            }
            else
            {
                VipFunDic.Add(vipFunc[i].Index, vipFunc[i].Coun);
            }
        }
        vipFunc.Clear();
    }

    /// <summary>
    /// A lookup with no VIP time check, unlike VipInfo.GetVipCountByIndex. A missing index, or a
    /// dictionary that has not been filled yet, gives 0.
    /// </summary>
    public int GetExperVipCount(int index)
    {
        if (VipFunDic.ContainsKey(index))
        {
            return VipFunDic[index];
        }
        else
        {
            return 0;
        }
    }

}

[System.Xml.Serialization.XmlRootAttribute("Root")]
public class XMLYsSkillConfig : ScriptableObject
{
    /// <summary>
    /// Read from an attribute on the &lt;Root&gt; element itself, not from a child element.
    /// </summary>
    [XmlAttribute("elementTypeNum")]
    public int elementTypeNum;

    [XmlElement("elementTypeInfo")]
    public List<YsSkillTypeInfo> ysSkillTypeInfo = new List<YsSkillTypeInfo>();

    [XmlElement("SkillHole")]
    public List<YsSkillHoleInfo> ysSkillHoleInfo = new List<YsSkillHoleInfo>();

    [XmlElement("Skill")]
    public List<YsSkillInfo> ysSkillInfo = new List<YsSkillInfo>();

    /// <summary>
    /// Holds a single Rune element. It is pre-created, so it is not null when the XML has no Rune
    /// element.
    /// </summary>
    [XmlElement("Rune")]
    public YsSkillRuneInfo ysSkillRuneInfo = new YsSkillRuneInfo();

    /// <summary>
    /// Returns ColorID for the first entry whose elementType matches, or 1 when no entry matches.
    /// </summary>
    public int GetYsSkillColorID(int type)
    {
        for (int i = 0; i < ysSkillTypeInfo.Count; i++)
        {
            if (ysSkillTypeInfo[i].elementType == type)
            {
                return ysSkillTypeInfo[i].ColorID;
            }
        }
        return 1;
    }

    /// <summary>
    /// Wraps the matched ColorDesString in square brackets, so a stored value X comes back as
    /// "[X]". An unmatched type returns the bracketed form of the same default that ColorDesString
    /// is initialized with.
    /// </summary>
    public string GetYsSkillColorDesString(int type)
    {
        for (int i = 0; i < ysSkillTypeInfo.Count; i++)
        {
            if (ysSkillTypeInfo[i].elementType == type)
            {
                return "[" + ysSkillTypeInfo[i].ColorDesString + "]";
            }
        }
        return "[ffffff]";
    }

    /// <summary>
    /// Looks up the first hole with Holeindex == pos and sets lv to that hole's required level. It
    /// returns true when the main player's byLevel is below that level. Example: a hole requiring
    /// 30 with a player at 25 gives true and lv = 30, and at level 30 it gives false. An unknown
    /// pos gives lv = 0 and false.
    /// </summary>
    public bool CheckYsPlayerLvbyHoleID(int pos,out int lv)
    {
        lv = 0;
        for (int i = 0; i < ysSkillHoleInfo.Count; i++)
        {
            if (ysSkillHoleInfo[i].Holeindex == pos )
            {
                lv = ysSkillHoleInfo[i].lv;
                return UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < ysSkillHoleInfo[i].lv;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns NameID of the first skill whose index equals id, or 0 when none matches.
    /// </summary>
    public int GetYsSkillNameID(int id)
    {
        for (int i = 0; i < ysSkillInfo.Count; i++)
        {
            if (ysSkillInfo[i].index == id)
            {
                return ysSkillInfo[i].NameID;
            }
        }
        return 0;
    }

}
[System.Serializable]
[XmlRoot("elementTypeInfo")]
public class YsSkillTypeInfo
{
    [XmlAttribute("elementType")]
    public int elementType;

    [XmlAttribute("DesID")]
    public int DesID;

    [XmlAttribute("ColorID")]
    public int ColorID;

    /// <summary>
    /// Used as the colour string when the attribute is missing. GetYsSkillColorDesString also falls
    /// back to this same value for unknown types.
    /// </summary>
    [XmlAttribute("ColorDesString")]
    public string ColorDesString = "ffffff";

}
[System.Serializable]
[XmlRoot("SkillHole")]
public class YsSkillHoleInfo
{
    [XmlAttribute("Holeindex")]
    public int Holeindex;

    [XmlAttribute("lv")]
    public int lv;
}
[System.Serializable]
[XmlRoot("Skill")]
public class YsSkillInfo
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("elementType")]
    public int elementType;

    [XmlAttribute("NameID")]
    public int NameID;

    [XmlAttribute("IconName")]
    public string IconName = string.Empty;

    [XmlElement("Level")]
    public List<YsSkillLvInfo> ysSkillLvInfo = new List<YsSkillLvInfo>();
}
[System.Serializable]
[XmlRoot("Level")]
public class YsSkillLvInfo
{
    [XmlAttribute("lv")]
    public int lv;

    /// <summary>
    /// The field desID is bound to the attribute spelled "DesID", so the XML casing differs from
    /// the field name.
    /// </summary>
    [XmlAttribute("DesID")]
    public int desID;
}


[System.Serializable]
[XmlRoot("Rune")]
public class YsSkillRuneInfo
{
    [XmlElement("UpGrade")]
    public List<YsSkillRuneInfoUpGrade> ysSkillLvInfoUpGrade = new List<YsSkillRuneInfoUpGrade>();

    /// <summary>
    /// Returns the first UpGrade entry with a matching quailty, or null when none matches, so
    /// callers must check the result before using it.
    /// </summary>
    public YsSkillRuneInfoUpGrade GetYsSkillRuneUpInfoByQuailty(int quailty)
    {
        for (int i = 0; i < ysSkillLvInfoUpGrade.Count; i++)
        {
            if (ysSkillLvInfoUpGrade[i].quailty == quailty)
            {
                return ysSkillLvInfoUpGrade[i];
            }
        }
        return null;
    }
}

[System.Serializable]
[XmlRoot("UpGrade")]
public class YsSkillRuneInfoUpGrade
{
    [XmlAttribute("quailty")]
    public int quailty;
    [XmlAttribute("goodsIndex")]
    public int goodsIndex;
    [XmlAttribute("removeCost")]
    public int removeCost;

    [XmlElement("Level")]
    public List<YsSkillLvInfoUpGradeLv> ysSkillLvInfoUpGradeLv = new List<YsSkillLvInfoUpGradeLv>();
    /// <summary>
    /// Returns the first Level entry whose lv matches. Unlike the quality lookup above, it never
    /// returns null.
    /// </summary>
    public YsSkillLvInfoUpGradeLv GetUpInfoByLv(int lv)
    {
        for (int i = 0; i < ysSkillLvInfoUpGradeLv.Count; i++)
        {
            if (ysSkillLvInfoUpGradeLv[i].lv == lv)
            {
                return ysSkillLvInfoUpGradeLv[i];
            }
        }
        // On a miss it returns a new object with lv, cost and Decompose all 0. A caller reading
        // cost therefore sees 0 for a level that is not configured.
        return new YsSkillLvInfoUpGradeLv();
    }
}
[System.Serializable]
[XmlRoot("Level")]
public class YsSkillLvInfoUpGradeLv
{
    [XmlAttribute("lv")]
    public int lv;
    [XmlAttribute("cost")]
    public int cost;
    [XmlAttribute("Decompose")]
    public int Decompose;
}
/// <summary>
/// Player-side rune record. Its base and refined property lists are combined into one item view by
/// GetThisGoodsData.
/// </summary>
[Serializable]
public class PlayerYsRuneInfo
{
    private uint mRuneID;                                        //符石ID

    private int mRuneQuality;                                    //符石品质

    private int mRuneStar;                                       //符石的星级

    private int mRuneLv;                                         //符石等级

    private int mRuneName;                                       //符石名字，可用ID转换成真正的名称

    private string mRuneIconName = string.Empty;                    //符石的图片名字

    /// <summary>
    /// The setters replace the whole list reference, so a caller that keeps the old list will not
    /// see later contents.
    /// </summary>
    private List<PropertyBase> mBaseProList = new List<PropertyBase>();    //基础属性ID

    private List<PropertyBase> mExceProList = new List<PropertyBase>();   //洗练属性ID

    public uint RuneID { get { return mRuneID; } set { mRuneID = value; } }

    public int RuneQuality { get { return mRuneQuality; } set { mRuneQuality = value; } }

    public int RuneStar { get { return mRuneStar; } set { mRuneStar = value; } }

    public int RuneLv { get { return mRuneLv; } set { mRuneLv = value; } }

    public int RuneName { get { return mRuneName; } set { mRuneName = value; } }

    public string RuneIconName { get { return mRuneIconName; } set { mRuneIconName = value; } }

    public List<PropertyBase> BaseProList { get { return mBaseProList; } set { mBaseProList = value; } }

    public List<PropertyBase> ExceProList { get { return mExceProList; } set { mExceProList = value; } }

    /// <summary>
    /// Builds a new GoodsData describing this rune as an ET_YS_RUNE item. It copies ID, star,
    /// level, name ID and icon, and merges both property lists into additionIndex keyed by property
    /// type.
    /// </summary>
    public GoodsData GetThisGoodsData()
    {
        GoodsData thisMyItem = new GoodsData();
        thisMyItem.YsRuneID = RuneID;
        // Qualities below 2 pass through unchanged and qualities from 2 upward shift by one. For
        // example, 1 gives 1, 2 gives 3 and 4 gives 5, so a non-negative input never produces 2.
        thisMyItem.Quality = RuneQuality < 2 ? (byte)RuneQuality : (byte)(RuneQuality + 1);
        thisMyItem.StarLv = RuneStar;
        thisMyItem.YsRuneLv = RuneLv;
        thisMyItem.TextName = RuneName;
        thisMyItem.IconName = RuneIconName;
        thisMyItem.G_Type = (int)MeltarexItemType.ET_YS_RUNE;
        // A fresh dictionary is made on each call, so nothing carries over between calls.
        thisMyItem.additionIndex = new Dictionary<EGOODS_ADDON_PRO, PropertyBase>();
        //属性赋值
        for (int i = 0; i < BaseProList.Count; ++i)
        {
            // A type already present has its entry replaced, so an extra property sharing a base
            // property's type takes that entry's place rather than adding a second entry.
            if (thisMyItem.additionIndex.ContainsKey((EGOODS_ADDON_PRO)(BaseProList[i].Type)))
            {
                thisMyItem.additionIndex[(EGOODS_ADDON_PRO)(BaseProList[i].Type)] = BaseProList[i];
            }
            else
            {
                thisMyItem.additionIndex.Add((EGOODS_ADDON_PRO)(BaseProList[i].Type), BaseProList[i]);
            }
        }
        // Within either list, a later entry of a given type also replaces an earlier one, so each
        // property type ends up with exactly one entry.
        for (int i = 0; i < ExceProList.Count; ++i)
        {
            if (thisMyItem.additionIndex.ContainsKey((EGOODS_ADDON_PRO)(ExceProList[i].Type)))
            {
                thisMyItem.additionIndex[(EGOODS_ADDON_PRO)(ExceProList[i].Type)] = ExceProList[i];
            }
            else
            {
                thisMyItem.additionIndex.Add((EGOODS_ADDON_PRO)(ExceProList[i].Type), ExceProList[i]);
            }
        }
        return thisMyItem;
    }

}

/// <summary>
/// Player-side element skill. It holds property lists and the runes socketed into its slots, and it
/// can report whether any slot warrants a red tip.
/// </summary>
[Serializable]
public class PlayerYsSkillInfo
{
    private uint mID;                                                           //元素技能唯一ID

    private uint mSkillIndex;                                                   //元素技能index
 
    private int mElementType;                                                 //元素技能种族

    private int mLv;                                                          //元素技能等级

    private List<PropertyBase> mBaseProList = new List<PropertyBase>();       //基础属性(对应的技能等级ID)

    private List<PropertyBase> mAllProList = new List<PropertyBase>();        //所有属性

    /// <summary>
    /// Each entry pairs a slot position with a rune ID. The rune's full data is looked up from the
    /// main player by that ID when needed.
    /// </summary>
    private List<PlayerYsSkillFsPosInfo> mRuneList = new List<PlayerYsSkillFsPosInfo>(); //羽石列表

    public uint ID { get { return mID; } set { mID = value; } }

    public uint SkillIndex { get { return mSkillIndex; } set { mSkillIndex = value; } }

    public int ElementType { get { return mElementType; } set { mElementType = value; } }

    public int Lv { get { return mLv; } set { mLv = value; } }

    public List<PropertyBase> BaseProList { get { return mBaseProList; } set { mBaseProList = value; } }

    public List<PropertyBase> AllProList { get { return mAllProList; } set { mAllProList = value; } }

    public List<PlayerYsSkillFsPosInfo> RuneList { get { return mRuneList; } set { mRuneList = value; } }

    /// <summary>
    /// Finds the first slot at pos and fetches that rune from the main player. When no slot
    /// matches, it returns a new empty record with RuneID 0 instead of null.
    /// </summary>
    public PlayerYsRuneInfo GetRuneInfobyPos(int pos)
    {
        for (int i = 0; i < RuneList.Count; i++)
        {
            if (RuneList[i].Pos == pos)
            {
                return UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsRuneInfoByID(RuneList[i].ID);
            }
        }
        return new PlayerYsRuneInfo();
    }

    /// <summary>
    /// Returns true as soon as any slot reports CanUpOrAdd. An empty RuneList gives false.
    /// </summary>
    public bool HaveRedTip()
    {
        for (int i = 0; i < RuneList.Count; i++)
        {
            if (RuneList[i].CanUpOrAdd())
            {
                return true;
            }
        }
        return false;
    }
}


/// <summary>
/// One rune slot on an element skill. An ID of 0 means the slot is empty.
/// </summary>
[Serializable]
public class PlayerYsSkillFsPosInfo
{
    private int mPos;                                                       //技能位置

    private uint mID;                                                       //符石ID

    public int Pos { get { return mPos; } set { mPos = value; } }

    public uint ID { get { return mID; } set { mID = value; } }


    /// <summary>
    /// Decides whether this slot warrants a red tip. For an empty slot, it needs the hole check to
    /// return false and at least one item in the rune pack. For a filled slot, it needs the rune to
    /// have a next value and the player's currency to cover the upgrade cost for its quality and
    /// level.
    /// </summary>
    public bool CanUpOrAdd()
    {
        // ID is a uint, so this test only passes when ID is 0.
        if (ID <= 0)
        {
            //检查有无开启孔位并有符石背包里有没有符石 
            int lv = 0;
            bool ischeck = false;
            // Only the boolean result is used here. The required level written to lv is ignored.
            ischeck = UnitySingleton<DataManager>.Instance.CheckYsPlayerLvbyHoleID(Pos, out lv);
            if (!ischeck && UnitySingleton<PlayerManager>.Instance.MainPlayer.GetYsFuShiBeiPack().Count > 0) //开启了孔位并且背包里有符石
            {
                return true;
            }
        }
        else
        {
            //检查当前符石背包里有没有相应材料（是否可以进阶或者符文）
            PlayerYsRuneInfo ysinfo = new PlayerYsRuneInfo();
            ysinfo = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetmyYsRuneInfoByID(ID);
            // A rune with a non-zero RuneID must have at least one base property, because element
            // 0 is read without a count check.
            if (ysinfo.RuneID != 0 && ysinfo.BaseProList[0].YsRuneNextValue > 0)
            {
                YsSkillRuneInfoUpGrade UpGradeInfo = new YsSkillRuneInfoUpGrade();
                UpGradeInfo = UnitySingleton<DataManager>.Instance.GetYsSkillRuneUpInfoByQuailty(ysinfo.RuneQuality);
                // If no Level entry matches RuneLv, GetUpInfoByLv gives cost 0, and the check
                // below then passes for any currency amount.
                int needLingYuan = UpGradeInfo.GetUpInfoByLv(ysinfo.RuneLv).cost; 
                uint _playerLingYuan = GameCurrency.GetCurrency(EMoneyList.ECOIN_ELE_RUNE);  //灵元
                // The uint currency and the int cost are both promoted to long for the comparison,
                // so a negative cost compares as negative instead of wrapping around.
                if (_playerLingYuan >= needLingYuan)  //达到符文提升要求显示红点
                {
                    return true;
                }
            }
        }
        return false;
    }
    
}

/// <summary>
/// Root of the vitality table: one VitalityStage block plus a list of vitality tasks.
/// </summary>
[XmlRoot("Root")]
public class XmlVitalityConfig : ScriptableObject
{
    [XmlElement("VitalityStage")]
    public VitalityStages vstage = new VitalityStages();

    /// <summary>
    /// Unlike the XmlElement lists elsewhere in this file, this list sits inside a &lt;Vitality&gt;
    /// wrapper element, and each item inside it is a &lt;List&gt; element.
    /// </summary>
    [XmlArray("Vitality"), XmlArrayItem(Type = typeof(VitalityInfo), IsNullable = true, ElementName = "List")]
    public List<VitalityInfo> vitalitys = new List<VitalityInfo>();



}

[Serializable]
[XmlRoot("Vitality")]
public class VitalityInfo
{

    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("SortIndex")]
    public int SortIndex;

    [XmlAttribute("ScriptEnum")]
    public int ScriptEnum;

    [XmlAttribute("FinalValue")]
    public int FinalValue;

    [XmlAttribute("Point")]
    public int Point;

    [XmlAttribute("StringID")]
    public int StringID;

    [XmlAttribute("TextID")]
    public int TextID;

    [XmlAttribute("LevelLimit")]
    public int LevelLimit;

    [XmlAttribute("AppFID")]
    public int AppFID;

    /// <summary>
    /// The field IsOneGet reads the XML attribute "IsPer". The XML name, not the field name,
    /// decides what gets loaded.
    /// </summary>
    [XmlAttribute("IsPer")]
    public int IsOneGet;

    /// <summary>
    /// This field has no initializer, so it stays null when a task has no GOWAY element.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    /// <summary>
    /// Pre-created, so it is never null even when a task has no Reward element, and its values then
    /// stay 0.
    /// </summary>
    [XmlElement("Reward")]
    public ActiveReward reward = new ActiveReward();


}

[Serializable]
[XmlRootAttribute("VitalityStage")]
public class VitalityStages
{
    [XmlAttribute("MaxGoal")]
    public int MaxGoal;

    [XmlElement("Level")]
    public List<LevelVitalityStage> Level = new List<LevelVitalityStage>();
}

[Serializable]
[XmlRootAttribute("Level")]
public class LevelVitalityStage
{
    [XmlAttribute("min")]
    public int min;

    [XmlAttribute("max")]
    public int max;

    [XmlAttribute("bMax")]
    public int bMax;


    [XmlElement("List")]
    public List<VitalityStageInfo> stages = new List<VitalityStageInfo>();
}

[Serializable]
[XmlRootAttribute("List")]
public class VitalityStageInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("Goal")]
    public int Goal;

    [XmlAttribute("JobLimit")]
    public int JobLimit;

    [XmlAttribute("PosX")]
    public int PosX;

    [XmlElement("Reward")]
    public ActiveReward areward = new ActiveReward();

}

[Serializable]
[XmlRootAttribute("Reward")]
public class ActiveReward
{
    /// <summary>
    /// The field GoodIndex is bound to the attribute "Index".
    /// </summary>
    [XmlAttribute("Index")]
    public int GoodIndex;

    [XmlAttribute("Count")]
    public int Count;
}

#region 转精配置表
/// <summary>
/// Root of the zhuanjing table. It holds the per-type level and special-property lists, plus single
/// HULingInfo and FlySkyMap blocks that are pre-created so they are never null.
/// </summary>
[System.Serializable]
[XmlRoot("Root")]
public class ZhuanJingConfig : ScriptableObject
{
    [XmlElement("zhuanjingType")]
    public List<ZhuanJingType> zjTypeList = new List<ZhuanJingType>();
    [XmlElement("HULingInfo")]
    public HuLingInfos hlInfos = new HuLingInfos();
    [XmlElement("FlySkyMap")]
    public FlySkyMapInfo fsmInfo = new FlySkyMapInfo();

}


[System.Serializable]
public class ZhuanJingType
{
    [XmlAttribute("ID")]
    public int id;

    [XmlAttribute("Type")]
    public int type;

    /// <summary>
    /// The field maxLv reads the attribute "curMaxLv".
    /// </summary>
    [XmlAttribute("curMaxLv")]
    public int maxLv;

    [XmlAttribute("Barrier")]
    public int barrier;

    [XmlElement("ZjLevel")]
    public List<ZhuanJingLevel> zjLvList = new List<ZhuanJingLevel>();

    [XmlElement("SpecialProp")]
    public List<ZhuanJingSP> zjProList = new List<ZhuanJingSP>();

    /// <summary>
    /// 联合class获取最大class集合
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public List<ZhuanJingLevel> GetZJCurClassAllListByClass(int type)
    {
        // Returns a new list of every level entry whose zjClass equals type, in file order. When
        // nothing matches, the list is empty rather than null.
        List<ZhuanJingLevel> retClsList = new List<ZhuanJingLevel>();
        retClsList.Clear();
        for (int i = 0; i < zjLvList.Count; i++)
        {
            if (type == zjLvList[i].zjClass)
            {
                retClsList.Add(zjLvList[i]);
            }
        }
        return retClsList;
    }

    /// <summary>
    /// 根据等级获取转精类相信息
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public ZhuanJingLevel GetZJLvInfoBylv(int lv)
    {
        // Matches on the entry's index field, so lv must equal that index. It returns the first
        // match, or null when none matches, and callers must check for null.
        for (int i = 0; i < zjLvList.Count; i++)
        {
            if (lv == zjLvList[i].index)
            {
                return zjLvList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Takes every special property whose zjCs is at most type, so the results accumulate. For
    /// example, type 3 includes the entries with zjCs 1, 2 and 3, in file order.
    /// </summary>
    public List<ZhuanJingSP> GetNewSPListByType(int type)
    {
        List<ZhuanJingSP> retSPList = new List<ZhuanJingSP>();
        retSPList.Clear();
        for (int i = 0; i < zjProList.Count; i++)
        {
            if (zjProList[i].zjCs <= type)
            {
                retSPList.Add(zjProList[i]);
            }
        }

        return retSPList;
    }
}
#endregion
