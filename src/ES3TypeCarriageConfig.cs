/*
 * Defines the XML-bound data for a carriage config. The root ScriptableObject gathers one misc
 * block, lists of carriage types, per-level base values and quest refresh entries, a wrapped
 * reward list, refresh-count costs and a BattleTimes schedule. The misc block also holds a list of
 * skill display entries. None of these classes contain logic.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class CarriageConfig : ScriptableObject
{
    [XmlElement("Misc")]
    public CarriageMisc misc = new CarriageMisc();
    [XmlElement("Carriage")]
    public List<CarriageInfo> carriageList = new List<CarriageInfo>();
    /// <summary>
    /// Unlike the sibling lists, rewards sit inside a Reward wrapper, each as a goods element read
    /// as Room_goods. IsNullable lets an element marked nil become a null item.
    /// </summary>
    [XmlArray("Reward"), XmlArrayItem(ElementName = "goods", IsNullable = true, Type = typeof(Room_goods))]
    public List<Room_goods> rewardList = new List<Room_goods>();
    [XmlElement("Level")]
    public List<CarriageLevel> LevelList = new List<CarriageLevel>();
    [XmlElement("Quest")]
    public List<CarriageGem> gemList = new List<CarriageGem>();
    [XmlElement("RefreshCount")]
    public CarriageRefresh refreshInfo = new CarriageRefresh();
    /// <summary>
    /// Reuses BattleTimes, so this schedule uses the same Time element format as the battle config.
    /// </summary>
    [XmlElement("Times")]
    public BattleTimes times = new BattleTimes();
}

[Serializable()]
[XmlRoot("RefreshCount")]
public class CarriageRefresh
{
    [XmlElement("Count")]
    public List<CarriageRefreshCount> countList = new List<CarriageRefreshCount>();
}

[Serializable()]
[XmlRoot("Count")]
public class CarriageRefreshCount
{
    [XmlAttribute("count")]public int count;
    [XmlAttribute("type")]public int type;
    [XmlAttribute("cost")] public int cost;

}
[Serializable()]
[XmlRoot("Carriage")]
public class CarriageMisc
{
    [XmlAttribute("StopDistance")] public int StopDistance;
    [XmlAttribute("NearDistance")] public int NearDistance;
    [XmlAttribute("InsCost")] public int InsCost;
    [XmlAttribute("TransBackNpcName")]public string getNpc;
    [XmlAttribute("TotalCount")]public int TotalCount;
    [XmlAttribute("lasttime")]public int lastTime;
    /// <summary>
    /// Start (bHour, bMin) and end (eHour, eMin) are four separate int attributes.
    /// </summary>
    [XmlAttribute("MutiRwdBeginHour")]public int bHour;
    [XmlAttribute("MutiRwdBeginMin")]public int bMin;
    [XmlAttribute("MutiRwdEndHour")]public int eHour;
    [XmlAttribute("MutiRwdEndMin")]public int eMin;
    [XmlAttribute("AttackLvLimit")]public int AttackLvLimit;
    [XmlAttribute("AttackLvMax")] public int AttackLvMax;
    [XmlElement("Skill")]
    public List<CarriageSkill> skillList = new List<CarriageSkill>();
}
[Serializable()]
[XmlRoot("Skill")]
public class CarriageSkill
{
    [XmlAttribute("Type")] public int Type;
    [XmlAttribute("Icon")] public string Icon;
    [XmlAttribute("StringNameID")] public int StringNameID;
    [XmlAttribute("StringTipID")] public int StringTipID;
}

[Serializable()]
[XmlRoot("Carriage")]
public class CarriageInfo
{
    [XmlAttribute("Type")]public int Type;
    [XmlAttribute("StringID")] public int StringID;
    [XmlAttribute("ExpRatio")] public float ExpRatio;
    [XmlAttribute("GoldRatio")] public float GoldRatio;
}

[Serializable()]
[XmlRoot("Level")]
public class CarriageLevel
{
    [XmlAttribute("Level")]public int Level;
    /// <summary>
    /// These values are ulong, so values above the int range load as written, but a negative value
    /// fails to parse and stops deserialization.
    /// </summary>
    [XmlAttribute("BaseExp")] public ulong BaseExp;
    [XmlAttribute("BaseGold")] public ulong BaseGold;
}

[Serializable()]
[XmlRoot("Quest")]
public class CarriageGem
{
    [XmlAttribute("MinLv")]public int MinLv;
    [XmlAttribute("MaxLv")]public int MaxLv;
    [XmlAttribute("RefreshType")]public int RefreshType;
    [XmlAttribute("RefreshGem")]public int RefreshGem;
}
