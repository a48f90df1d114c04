/*
 * Defines the arena configuration that XmlSerializer reads into a ScriptableObject whose root
 * element is lowercase root. It holds four single child objects: the level table, the season
 * reward table, the season start and end times, and the buy-count settings. Each child is created
 * in its initializer, so it is not null even when its element is missing from the XML. The level
 * and reward tables are Lists filled from repeated List elements.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

//Description : 竞技场配置
//全局表格 主表
[XmlRoot("root")]
public class ArenaConfig : ScriptableObject
{
    /// <summary>
    /// Single child element instead of a list, so only one ArenaLevel block is read into this
    /// field.
    /// </summary>
    [XmlElement("ArenaLevel")]
    public ArenaLevel arenaLevel = new ArenaLevel();

    [XmlElement("ArenaReward")]
    public ArenaRewardSet arenaReward = new ArenaRewardSet();

    [XmlElement("Season")]
    public ArenaSeason arenaSeason = new ArenaSeason();

    [XmlElement("BuyCount")]
    public BuyCount arenaBuyCount = new BuyCount();
}

/// <summary>
/// 竞技场等级表
/// </summary>
[Serializable]
[XmlRoot("ArenaLevel")]
public class ArenaLevel
{
    /// <summary>
    /// Each List child maps a level to the score it needs, its name text and its icon.
    /// </summary>
    [XmlElement("List")]
    public List<ArenaLevelList> arenaLevelList = new List<ArenaLevelList>();
}

[Serializable]
[XmlRoot("List")]
public class ArenaLevelList
{
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("score")]
    public int score;

    [XmlAttribute("stringID")]
    public int stringID;

    [XmlAttribute("icon")]
    public string icon;
}

/// <summary>
/// 竞技场赛季奖励表
/// </summary>
[Serializable]
[XmlRoot("ArenaReward")]
public class ArenaRewardSet
{
    /// <summary>
    /// The three goodsIndex attributes name the currencies that belong to the season reward table.
    /// </summary>
    [XmlAttribute("goodsIndex1")]
    public int goodsIndex1;  //第一货币(配置表SteamGeneral  ID=37)

    [XmlAttribute("goodsIndex2")]
    public int goodsIndex2;  //第二货币(配置表SteamGeneral  ID=37)

    [XmlAttribute("goodsIndex3")]
    public int goodsIndex3;  //第三货币(配置表SteamGeneral  ID=37)

    [XmlElement("List")]
    public List<ArenaRewardList> arenaRewardList = new List<ArenaRewardList>();
}

[Serializable]
[XmlRoot("List")]
public class ArenaRewardList
{
    [XmlAttribute("level")]
    public int level;

    /// <summary>
    /// minRank and maxRank give the rank range this reward row covers.
    /// </summary>
    [XmlAttribute("minRank")]
    public int minRank;

    [XmlAttribute("maxRank")]
    public int maxRank;

    [XmlAttribute("stringID")]
    public int stringID;

    [XmlAttribute("nameStringID")]
    public int nameStringID;

    //0.小图 1.中图 2框中图 3大图
    [XmlAttribute("icon")]
    public string Icon;

    /// <summary>
    /// Each Reward child is one item paid out for this rank range.
    /// </summary>
    [XmlElement("Reward")]
    public List<ArenaReward> rewardList = new List<ArenaReward>();
}

[Serializable]
[XmlRoot("Reward")]
public class ArenaReward
{
    [XmlAttribute("orgname")]
    public string orgname;

    [XmlAttribute("index")]
    public int index;

    /// <summary>
    /// A long, so reward amounts can go past the int range.
    /// </summary>
    [XmlAttribute("count")]
    public long count;
}

[Serializable]
[XmlRoot("Season")]
public class ArenaSeason
{
    /// <summary>
    /// Start and end use two classes with the same week, hour and minute fields, so that each gets
    /// its own XmlRoot name.
    /// </summary>
    [XmlElement("BeginTime")]
    public ArenaBeginTime arenaBeginTime = new ArenaBeginTime();

    [XmlElement("EndTime")]
    public ArenaEndTime arenaEndTime = new ArenaEndTime();
}

[Serializable]
[XmlRoot("BeginTime")]
public class ArenaBeginTime
{
    [XmlAttribute("week")]
    public int week;

    [XmlAttribute("hour")]
    public int hour;

    [XmlAttribute("min")]
    public int min;
}

[Serializable]
[XmlRoot("EndTime")]
public class ArenaEndTime
{
    [XmlAttribute("week")]
    public int week;

    [XmlAttribute("hour")]
    public int hour;

    [XmlAttribute("min")]
    public int min;
}
