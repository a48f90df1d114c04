/*
 * Defines the adventure configuration that XmlSerializer reads into a ScriptableObject. The root
 * holds a count, a script name, one NpcInfo element per NPC, and a Recommend wrapper whose
 * recommendNPC items pair a level range with an NPC id. Each NPC holds star levels, and their
 * rewards use the ArenaReward type from the arena configuration.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;
using System.Xml;

//Description : 奇遇配置
//全局表格
[XmlRoot("Root")]
public class AdventureConfig : ScriptableObject
{
    [XmlAttribute("totalcount")]
    public int totalcount;

    [XmlAttribute("script")]
    public string script;
    
    /// <summary>
    /// The NpcInfo elements sit directly under Root with no wrapper, unlike the recommend list
    /// below.
    /// </summary>
    [XmlElement("NpcInfo")]
    public List<AdventureNPC> NpcList = new List<AdventureNPC>();

    [XmlArray("Recommend")]
    [XmlArrayItem(ElementName = "recommendNPC", IsNullable = true, Type = typeof(RecommendNPC))]
    public List<RecommendNPC> recommendList = new List<RecommendNPC>();
}

/// <summary>
/// 奇遇NPC表
/// </summary>

[Serializable]
[XmlRoot("NpcInfo")]
public class AdventureNPC
{
    [XmlAttribute("id")]
    public int id;

    [XmlAttribute("npcOrgName")]
    public string npcOrgName;

    [XmlAttribute("texture")]
    public string texture;

    [XmlAttribute("nameIndex")]
    public int nameIndex;

    [XmlAttribute("placeIndex")]
    public int placeIndex;

    [XmlAttribute("levellimit")]
    public int levellimit;

    /// <summary>
    /// Each Star child is one star level with its cohesion value and its own list of rewards.
    /// </summary>
    [XmlElement("Star")]
    public List<NPCStarInfo> starList = new List<NPCStarInfo>();
}

[Serializable]
[XmlRoot("Star")]
public class NPCStarInfo
{
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("cohesion")]
    public int cohesion;

    /// <summary>
    /// Uses the same ArenaReward shape as arena rewards, so both tables give an orgname, an index
    /// and a long count.
    /// </summary>
    [XmlElement("Reward")]
    public List<ArenaReward> rewardList = new List<ArenaReward>();
}

/// <summary>
/// 奇遇推荐NPC表
/// </summary>

[Serializable]
public class RecommendNPC
{
    /// <summary>
    /// minLv and maxLv, together with id, link a player level range to the id of a recommended NPC.
    /// </summary>
    [XmlAttribute("minLv")]
    public int minLv;

    [XmlAttribute("maxLv")]
    public int maxLv;

    [XmlAttribute("id")]
    public int id;
}
