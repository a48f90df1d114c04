/*
 * Holds one elder's settings, read from XML, and the lookups over them. ElderInfo has scalar
 * attributes and two child lists: PotenLv elements become ElderEnchant entries and SeasonLv
 * elements become ElderSeasonInfo entries. Each lookup scans its list in order and returns the
 * first match, or null or an empty string when nothing matches. ElderEnchant keeps up to four
 * material slots as flat SIdx/SCount/SRatio attributes. DisposBook turns them into ElderUpGood
 * objects in each enchant's elderUpG list, so that list holds the slot data only after the call.
 * Text comes from the DataManager singleton's GetString, using numeric string indexes.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Each field maps to the XML attribute named in its XmlAttribute, and a field name can differ from
/// its attribute: EnchantOpenLv reads PotenOpenLv and ElderType reads Type. Any edit must keep the
/// attribute string matching the data.
/// </summary>
[System.Serializable]
public class ElderInfo
{
    // id
    [XmlAttribute("ElderID")]
    public uint ElderID;
    //战斗力
    [XmlAttribute( "FightPower")]
    public int FightPower;
    //长老类型 
    [XmlAttribute("Type")]
    public int ElderType;
    //开启强化的功法达到多少 开启
    [XmlAttribute("PotenOpenLv")]
    public int EnchantOpenLv;
    //需要长老任务个数 开启长老功法
    [XmlAttribute("QuestNum")]
    public int QuestNum;
    [XmlAttribute("SpecialSkillID")]
    public int SpecialSkillID;
    //升级任务
    [XmlAttribute("QuestGroupID")]
    public int QuestGroupID;
    //升级类型任务的子ID
    [XmlAttribute("QuestID")]
    public int QuestID;
    [XmlAttribute("BookDoingQGID")]
    public int BookDoingQGID;
    [XmlAttribute("BookDoingQID")]
    public int BookDoingQID;
    //名称
    [XmlAttribute("AliasName")]
    public int AliasName;
    //关卡区名称
    [XmlAttribute("ElderBossRoomID")]
    public int ElderBossRoomID;
    //来源
    [XmlAttribute("FromIndex")]
    public int FromIndex;
    //模型id
    [XmlAttribute("ModelID")]
    public int ModelID;
    //称号
    [XmlAttribute("BookIconName")]
    public string BIconName;
    [XmlAttribute("NameIndex")]
    public int ElderNameIndex;//原来长老名变成长老描述

    //长老将领名称
    [XmlAttribute("MapNameIndex")]
    public int ElderMapNameIndex;
    [XmlAttribute("UnLockMapID")]
    public int UnLockMapID;

    [XmlAttribute("EMapNameIndex")]
    public int EMapNameIndex;
    //长老描述
    [XmlAttribute("DescID")]
    public int ElderDescID;
    //长老类型 内政 外所
    [XmlAttribute("TypeName")]
    public int ElderTypeName;
    //第一职业限制
    [XmlAttribute("Occ")]
    public int Occ;
    //功法技能
    [XmlAttribute("SkillID")]
    public int SkillID;
    //功法图标
    [XmlAttribute("SkillIconName")]
    public string SkillIconName;
    //功法名称
    [XmlAttribute("SkillName")]
    public int SkillName;
    //功法来源
    [XmlAttribute("SkillFromIndex")]
    public int SkillFromIndex;
    //日常功法描述
    [XmlAttribute("SkillDescID")]
    public int SkillDescID;
    [XmlAttribute("SkillDescStr")]
    public string SkillDescStr;
    //五星功法描述
    [XmlAttribute("SkillFiveUpDescID")]
    public int SkillFiveUpDescID;
    [XmlAttribute("SkillFiveUpDescStr")]
    public string SkillFiveUpDescStr;
    //长老保底天数
    [XmlAttribute("ElderTime")]
    public int ElderTime;
    /// <summary>
    /// Each PotenLv child element adds one entry. Several entries can share an EnchantID and differ
    /// in Level, and GetEnchantLvInfo tells them apart by matching both.
    /// </summary>
    [XmlElement("PotenLv")]
    public List<ElderEnchant> enchant = new List<ElderEnchant>();
    [XmlElement("SeasonLv")]
    public List<ElderSeasonInfo> SeasonLvList = new List<ElderSeasonInfo>();
    /// <summary>
    /// Matches on EnchantID alone. When several levels share an id, this returns the earliest one
    /// in list order; use GetEnchantLvInfo to pick a specific level.
    /// </summary>
    public ElderEnchant GetOneEnchant(int EnchantID)
    {
        for (int i = 0; i < enchant.Count; i++)
        {
            if (enchant[i].EnchantID == EnchantID)
            {
                return enchant[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Uses the same first-by-id match as GetOneEnchant, then looks up NameIndex through
    /// DataManager.GetString. An unmatched id gives an empty string, not null.
    /// </summary>
    public string GetOneEnchantName(int EnchantID)
    {
        for (int i = 0; i < enchant.Count; i++)
        {
            if (enchant[i].EnchantID == EnchantID)
            {
                return UnitySingleton<DataManager>.Instance.GetString(enchant[i].NameIndex);
            }
        }
        return string.Empty;
    }
    /// <summary>
    /// Call this once the config is loaded and before reading any enchant's elderUpG. Each call
    /// rebuilds every list from the slot fields, so calling it again does not duplicate entries.
    /// </summary>
    public void DisposBook()
    {
        for (int i = 0; i < enchant.Count; i++)
        {
            enchant[i].DisposeBook();
        }
    }
    public ElderEnchant GetEnchantLvInfo(int id,int lv)
    {
        for (int i = 0; i < enchant.Count; i++)
        {
            if (id == enchant[i].EnchantID && lv == enchant[i].Level)
            {
                return enchant[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Formats the text template at DescID, filling it with the pieces of DesStr split on the
    /// full-width comma '，'. A DesStr of "10，20" fills {0} with 10 and {1} with 20; an ASCII comma
    /// does not split.
    /// </summary>
    public string GetEnchantLvDesc(int pID, int lv)
    {
        for (int i = 0; i < enchant.Count; i++)
        {
            if (pID == enchant[i].EnchantID && lv == enchant[i].Level)
            {
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(enchant[i].DescID),enchant[i].DesStr.Split('，'));
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Matches on Level only and returns the first such entry, or null.
    /// </summary>
    public ElderSeasonInfo GetElderSeasonInfoByLv(int lv)
    {
        for (int i = 0; i < SeasonLvList.Count; i++)
        {
            if (SeasonLvList[i].Level == lv)
            {
                return SeasonLvList[i];
            }
        }
        return null;
    }
    public ElderInfo()
    {
    }
}

[System.Serializable]
public class ElderEnchant
{
    [XmlAttribute("PotenID")]
    public int EnchantID;
    [XmlAttribute("MaxLv")]
    public int MaxLv;
    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("NeedRoleLevel")]
    public int NeedRoleLevel;
    [XmlAttribute("NeedLiLian")]
    public uint NeedLiLian;
    [XmlAttribute("PrePotenID")]
    public int PreEnchantID;
    [XmlAttribute("PrePotenLv")]
    public int PreEnchantLv;
    [XmlAttribute("BaseRatio")]
    public int BaseRatio;
    [XmlAttribute("DescID")]
    public int DescID;
    [XmlAttribute("DesStr")]
    public string DesStr;
    [XmlAttribute("CommandIndex")]
    public int CommandIndex;

    /// <summary>
    /// The four SIdx/SCount/SRatio triples are read flat from XML and hidden in the Unity
    /// inspector. DisposeBook assembles them into elderUpG.
    /// </summary>
    [XmlAttribute("SIdx1"), HideInInspector]
    public int SIdx1;
    [XmlAttribute("SCount1"), HideInInspector]
    public int SCount1;
    [XmlAttribute("SRatio1"), HideInInspector]
    public int SRatio1;
    [XmlAttribute("SIdx2"), HideInInspector]
    public int SIdx2;
    [XmlAttribute("SCount2"), HideInInspector]
    public int SCount2;
    [XmlAttribute("SRatio2"), HideInInspector]
    public int SRatio2;
    [XmlAttribute("SIdx3"), HideInInspector]
    public int SIdx3;
    [XmlAttribute("SCount3"), HideInInspector]
    public int SCount3;
    [XmlAttribute("SRatio3"), HideInInspector]
    public int SRatio3;
    [XmlAttribute("SIdx4"), HideInInspector]
    public int SIdx4;
    [XmlAttribute("SCount4"), HideInInspector]
    public int SCount4;
    [XmlAttribute("SRatio4"), HideInInspector]
    public int SRatio4;
    [XmlElement("ElderUpStuff")]
    public List<ElderUpGood> elderUpG = new List<ElderUpGood>();
    public void DisposeBook()
    {
        // Clearing first lets the rebuild run any number of times, and it drops any entries that
        // were read from ElderUpStuff elements.
        elderUpG.Clear();
        // A slot is added only when its index is positive; a zero or negative index skips the slot
        // whatever its count and ratio are. Later slots are still checked, so if only slots 1 and
        // 3 have indexes the list gets two entries, in that order.
        if (SIdx1 > 0)
            elderUpG.Add(new ElderUpGood(SIdx1, SCount1, SRatio1));
        if (SIdx2 > 0)
            elderUpG.Add(new ElderUpGood(SIdx2, SCount2, SRatio2));
        if (SIdx3 > 0)
            elderUpG.Add(new ElderUpGood(SIdx3, SCount3, SRatio3));
        if (SIdx4 > 0)
            elderUpG.Add(new ElderUpGood(SIdx4, SCount4, SRatio4));

    }
    /// <summary>
    /// Formats the text the same way as ElderInfo.GetEnchantLvDesc, but for this entry directly,
    /// with no lookup.
    /// </summary>
    public string GetEnchantLvDesc()
    {
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(DescID), DesStr.Split('，'));
    }
}
[System.Serializable]
public class ElderUpGood
{
    [XmlAttribute("GoodIndex")]
    public int GoodIndex;
    [XmlAttribute("UpStuffCount")]
    public int UpStuffCount;
    [XmlAttribute("UpaDDStuffRatio")]
    public int UpaDDStuffRatio;
    /// <summary>
    /// XmlSerializer needs this parameterless constructor to create ElderUpStuff entries.
    /// </summary>
    public ElderUpGood(){}
    public ElderUpGood( int GIndex, int upC, int upRatio )
    {
        GoodIndex = GIndex;
        UpStuffCount = upC;
        UpaDDStuffRatio = upRatio;
    }
}
//长老段位信息
[System.Serializable]
public class ElderSeasonInfo
{
    [XmlAttribute("PotenID")]
    public int PotenID;
    [XmlAttribute("Level")]
    public int Level;

    [XmlAttribute("DuanDesName")]
    public int DuanDesName;
    [XmlAttribute("DuanDesID")]
    public int DuanDesID;
    [XmlAttribute("PropertyValue")]
    public int PropertyValue;
    [XmlAttribute("DuanIconName")]
    public string DuanIconName = string.Empty;

    [XmlElement("Property")]
    public List<PropertyBase> elderUpProperty = new List<PropertyBase>();

    /// <summary>
    /// Builds a new list on each read, holding the properties whose AddType is 0. specialPro takes
    /// every other entry, so the two lists together cover elderUpProperty in its original order.
    /// </summary>
    public List<PropertyBase> normalPro
    {
        get
        {
            List<PropertyBase> pList = new List<PropertyBase>();
            for (int i = 0; i < elderUpProperty.Count; i++)
            {
                if (elderUpProperty[i].AddType == 0)
                {
                    pList.Add(elderUpProperty[i]);
                }
            }
            return pList;
        }
    }

    public List<PropertyBase> specialPro
    {
        get
        {
            List<PropertyBase> sList = new List<PropertyBase>();
            for (int i = 0; i < elderUpProperty.Count; i++)
            {
                if (elderUpProperty[i].AddType != 0)
                {
                    sList.Add(elderUpProperty[i]);
                }
            }
            return sList;
        }
    }
}
