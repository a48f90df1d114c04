/*
 * Defines the XML-bound data for a battle config. The root ScriptableObject holds a list of
 * BattleInfo entries, a list of level segments and one Reward block. Each BattleInfo carries map,
 * limit and string-ID attributes, a set of resource positions with three icon names each, and a
 * BattleTimes schedule. BattleTimes is also reused by the arena and carriage configs. The classes
 * hold no logic, and the attribute names fix which XML names each field is read from.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class BattleConfig : ScriptableObject
{
    /// <summary>
    /// Each BattleInfo element appears directly under Root with no wrapper, unlike the XmlArray
    /// lists, which sit inside a named wrapper element.
    /// </summary>
    [XmlElement("BattleInfo")] public List<BattleInfo> list = new List<BattleInfo>();
    [XmlElement("LevelSegList")]public BattleLvSet LvlSet = new BattleLvSet();
    [XmlElement("Reward")]public BattleReward reward = new BattleReward();
}


[Serializable()]
[XmlRoot("BattleInfo")]
public class BattleInfo
{
    [XmlAttribute("mapid")] public int mapid;
    [XmlAttribute("NameStringID")] public int NameStringID;
    [XmlAttribute("ruleStringID")] public int ruleStringID;
    [XmlAttribute("DesStringID")] public int DesStringID;
    [XmlAttribute("levellimit")] public int levellimit;
    [XmlAttribute("number")] public int number;
    [XmlAttribute("countlimit")] public int countlimit;   
    [XmlAttribute("lasttime")] public int lasttime;
    /// <summary>
    /// String attributes left out of the XML stay null, and omitted int attributes stay 0.
    /// </summary>
    [XmlAttribute("Texture")] public string Texture;
    [XmlAttribute("scriptvar")] public string scriptvar;
    [XmlAttribute("target")]public int target;
    /// <summary>
    /// bOpen is an int, not a bool, so the XML holds a number here.
    /// </summary>
    [XmlAttribute("bOpen")]public int bOpen;
    [XmlElement("ResourcePos")] public BattleResourceInfo ResourcePos = new BattleResourceInfo();
    [XmlElement("Times")]public BattleTimes time = new BattleTimes();
}


[Serializable()]
[XmlRoot("ResourcePos")]
public class BattleResourceInfo
{
    [XmlAttribute("StringID1")]public int StringID1;
    [XmlAttribute("StringID2")]public int StringID2;

    /// <summary>
    /// Each PosList element adds one position entry; with none, the initializer's empty list
    /// remains.
    /// </summary>
    [XmlElement("PosList")]public List<BattleResourceList> list = new List<BattleResourceList>();
}

[Serializable()]
[XmlRoot("PosList")]
public class BattleResourceList
{
    [XmlAttribute("id")]public int id;
    [XmlAttribute("StringID")]public int StringID;
    [XmlAttribute("posX")]public float posX;
    [XmlAttribute("posY")] public float posY;
    [XmlAttribute("neutralIcon")]public string neutralIcon;
    [XmlAttribute("redIcon")] public string redIcon;
    [XmlAttribute("blueIcon")] public string blueIcon;
}

[Serializable()]
[XmlRoot("Times")]
public class BattleTimes
{
    /// <summary>
    /// A Times element may hold any number of Time children, and each one becomes a BattleTimeInfo
    /// in document order.
    /// </summary>
    [XmlElement("Time")]
    public List<BattleTimeInfo> timeinfo = new List<BattleTimeInfo>();
}
[Serializable()]
[XmlRoot("Time")]
public class BattleTimeInfo
{
    /// <summary>
    /// All schedule parts are separate ints read as written; any part absent from a Time element
    /// reads as 0.
    /// </summary>
    [XmlAttribute("IsTips")]public int IsTips;
    [XmlAttribute("year")]public int Year;
    [XmlAttribute("month")]public int Month;
    [XmlAttribute("week")]public int Week;
    [XmlAttribute("day")]public int Day;
    [XmlAttribute("hour")]public int Hour;
    [XmlAttribute("min")]public int Min;
    [XmlAttribute("needlevelDown")]public int NeedLevelDown;
    [XmlAttribute("needlevelUp")]public int NeedLevelUp;
}


[Serializable()]
[XmlRoot("Reward")]
public class BattleReward
{
    /// <summary>
    /// Twelve attributes: the gold and Exp groups each have four float fields and two int fields.
    /// </summary>
    [XmlAttribute("goldP_W")]public float goldP_W;
    [XmlAttribute("goldP_L")]public float goldP_L;
    [XmlAttribute("goldF_W")]public float goldF_W;
    [XmlAttribute("goldF_L")]public float goldF_L;
    [XmlAttribute("goldA_W")]public int goldA_W;
    [XmlAttribute("goldA_L")]public int goldA_L;
    [XmlAttribute("ExpP_W")]public float ExpP_W;
    [XmlAttribute("ExpP_L")]public float ExpP_L;
    [XmlAttribute("ExpF_W")]public float ExpF_W;
    [XmlAttribute("ExpF_L")]public float ExpF_L;
    [XmlAttribute("ExpA_W")]public int ExpA_W;
    [XmlAttribute("ExpA_L")]public int ExpA_L;
}

[Serializable()]
[XmlRoot("LevelSegList")]
public class BattleLvSet
{
    [XmlElement("LevelSeg")]
    public List<BattleLvSetList> list = new List<BattleLvSetList>();
}

[Serializable()]
[XmlRoot("LevelSeg")]
public class BattleLvSetList
{
    /// <summary>
    /// A segment pairs a minlevel to maxlevel range with two int reward values, stored exactly as
    /// read.
    /// </summary>
    [XmlAttribute("minlevel")]public int minlevel;
    [XmlAttribute("maxlevel")]public int maxlevel;
    [XmlAttribute("winReward")]public int winReward;
    [XmlAttribute("loseReward")]public int loseReward;
}
