/*
 * Defines the XML-bound data for an arena PVP config: map and time info, a wrapped list of
 * per-win-count day rewards, a weekly reward set, and a buy-count table of gem costs. Only
 * ArenaPVPReward has logic. Its RewardList property adds a level-scaled reward for its expgoods
 * item when none is present yet.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable()]
[XmlRoot("BuyCount")]
public class BuyCount
{

    [XmlAttribute("maxcount")]public int maxcount;
    [XmlAttribute("CDGem")]public int CDGem;
    [XmlElement("Count")]
    public List<BuyCountList> buyList = new List<BuyCountList>();
}

[Serializable()]
[XmlRoot("Count")]
public class BuyCountList
{

    [XmlAttribute("count")] public int count;
    [XmlAttribute("needgem")] public int needgem;
}


[XmlRoot("Root")]
public class ArenaPVPConfig : ScriptableObject
{
    [XmlElement("PvpInfo")]
    public ArenaPVPInfo info = new ArenaPVPInfo();
    [XmlArray("DayReward"), XmlArrayItem(ElementName = "List", IsNullable = true, Type = typeof(ArenaPVPReward))]
    public List<ArenaPVPReward> dayRewardList = new List<ArenaPVPReward>();
    [XmlElement("ArenaReward")]
    public ArenaRewardSet arenaWeekReward = new ArenaRewardSet();
}


[Serializable()]
[XmlRoot("PvpInfo")]
public class ArenaPVPInfo
{
    [XmlAttribute("mapid")]public int mapid;
    [XmlAttribute("lasttime")] public int lasttime;
    [XmlAttribute("target")] public int target;
    [XmlElement("Times")]public BattleTimes time = new BattleTimes();
}

[Serializable()]
[XmlRoot("DayReward")]
public class ArenaPVPReward
{
    [XmlAttribute("wincount")]public int wincount;
    [XmlAttribute("expgoods")] public int expgoods;
    [XmlAttribute("pow")]public float pow;
    [XmlAttribute("factor")]public int factor;

    [XmlElement("Reward")]
    public List<ArenaReward> rewardList;

    /// <summary>
    /// Requires rewardList to be non-null. Returns it after making sure it holds an entry whose
    /// index equals expgoods. If no such entry exists, one is appended to the list itself, so later
    /// reads find it and return at once.
    /// </summary>
    public List<ArenaReward> RewardList
    {
        get
        {
            for (int i = 0; i < rewardList.Count; i++)
            {
                if (rewardList[i].index == expgoods)
                    return rewardList;
            }
            ArenaReward reward = new ArenaReward();
            reward.index = expgoods;
            // The count is the main player's level raised to pow, times factor, truncated to int.
            // For example, level 10, pow 2 and factor 3 gives 100 * 3 = 300. The level is read
            // only when the entry is first added.
            reward.count = (int)(Mathf.Pow(UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel, pow) * factor);
            rewardList.Add(reward);
            return rewardList;
        }
    }
}
