/*
 * Defines the enchant config, read from a Root XML element into a ScriptableObject. Its Quality,
 * Level and Skill children each go into a separate list. Plain holder classes carry skill values
 * at runtime. None of these types define lookups, so all queries over the lists are written by
 * callers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRoot("Root")]
public class EnchantConfig : ScriptableObject
{
    [XmlElement("Quality")]
    public List<EnchantQuality> qualityList = new List<EnchantQuality>();

    [XmlElement("Level")]
    public List<EnchantLevel> LevelList = new List<EnchantLevel>();
    [XmlElement("Skill")]
    public List<EnchantSkill> skillList = new List<EnchantSkill>();
}

[System.Serializable]
[XmlRoot("Quality")]
public class EnchantQuality
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("GoldRatio")]
    public float GoldRatio;
    [XmlAttribute("QualityProp")]
    public float QualityProp;
}

[System.Serializable]
[XmlRoot("Level")]
public class EnchantLevel
{
    [XmlAttribute("MinLv")]
    public int MinLv;
    [XmlAttribute("MaxLv")]
    public int MaxLv;
    [XmlAttribute("BaseGold")]
    public int BaseGold;
    [XmlAttribute("BaseGem")]
    public int BaseGem;
    [XmlAttribute("GoldProp")]
    public float GoldProp;
    [XmlAttribute("GemProp")]
    public float GemProp;
}

[System.Serializable]
[XmlRoot("Skill")]
public class EnchantSkill
{
    [XmlAttribute("ID")]
    public int SkillID;
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("StringID")]
    public int StringID;
}

/// <summary>
/// 根据新的规则刻印时的技能
/// </summary>
public class SkillProInfo
{
    public int HurtValue;
    public int MPValue;
    public int MPprop;
    public int CDTime;
    public int HurtProp;
    public int playSkillID;

    /// <summary>
    /// CDTime and MPprop are stored as whole numbers scaled by 100. Dividing by 100f gives a float,
    /// so a CDTime of 150 yields 1.5, not the 1 that integer division would give.
    /// </summary>
    public float CDF
    {
        get { return CDTime / 100f; }
    }
    public float MPF
    {
        get { return MPprop / 100f; }
    }
}

public class Equip_SkillProInfo
{
    public int SkillID;
    public SkillPro skillPro;
    public int value;
}

public class Equip_SkillEffect
{
    public int SkillID;
    public int effectID;
}
