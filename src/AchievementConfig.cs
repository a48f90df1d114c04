/*
 * Defines the achievement configuration that XmlSerializer reads into a ScriptableObject, nested
 * as root, then sets, then sections, then lists, then queue entries with rewards. Each level is a
 * List of the next, filled from repeated child elements that have no wrapper element. Fields with
 * no Xml attribute on them are still public, so XmlSerializer maps them to child elements named
 * after the field and leaves their initializers when those elements are absent. Actives, Achieves
 * and AchieveParams are plain client-side holders whose constructors zero every field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

//Description : 成就配置
//全部表格 主表
[XmlRoot("Root")]
public class AchievementConfig : ScriptableObject
{

    /// <summary>
    /// With XmlElement on a List, each AchieveSet element directly under Root becomes one entry,
    /// with no wrapping element.
    /// </summary>
    [XmlElement("AchieveSet")]
    public List<AchievementList> achievementList = new List<AchievementList>();
}

//type 0普通活动 1 每日活动 2 每周
[Serializable]
[XmlRoot("AchieveSet")]
public class AchievementList         //单个成就系统  => 跟AchievementName srtingID 对应
{
    [XmlAttribute("Type")]
    public int type;

    [XmlAttribute("TotalPoint")]
    public int Point;

    [XmlAttribute("StringID")]
    public int StringID;
    
    /// <summary>
    /// Each Achieve child element of an AchieveSet becomes one section.
    /// </summary>
    [XmlElement("Achieve")]
    public List<AttaintList> attainList = new List<AttaintList>();
}

//type  NewAchieveType
[Serializable]
[XmlRoot("Achieve")]
public class AttaintList        //单个成就小节-》跟AttaintName srtingID 对应 已领取特殊底框显示
{
    [XmlAttribute("Type")]
    public int type;

    [XmlAttribute("StringID")]
    public int StringID;

    [XmlElement("List")]
    public List<AchieveList> achieveList = new List<AchieveList>();
}


//队列 1阶段成就 2连续成就 3触发成就       => ( AchieventDesp 对应 )
[Serializable]
[XmlRoot("List")]
public class AchieveList : System.ICloneable
{
    /// <summary>
    /// Has no Xml mapping, so unless the XML has a matching child element it stays 0 and must be
    /// filled in by code.
    /// </summary>
    public int AchieveSetType = 0;

    public int AttaintListType = 0;
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("ScriptIdx")]
    public string ScriptIdx;

    [XmlAttribute("ScriptEnum")]
    public int ScriptEnum;

    /// <summary>
    /// Kept as an int instead of a bool; also has no Xml mapping and defaults to 0.
    /// </summary>
    public int bComplete = 0;          //是否完成
    public int isNew = 0;          //是否新

    [XmlElement("Queue")]
    public List<AchievementQueue> queue = new List<AchievementQueue>();


    /// <summary>
    /// MemberwiseClone is shallow, so the clone shares the same queue List as the original, and
    /// changes to that list show up in both.
    /// </summary>
    public object Clone()
    {
        return this.MemberwiseClone();
    }
}

[Serializable]
[XmlRoot("Queue")]
public class AchievementQueue       //单个成就信息               scriptParams 对应 FinalValue   
{
    public int AchieveSetType = 0;

    public int AttaintListType = 0;
    /// <summary>
    /// Unlike the mapped attributes below, it has no Xml mapping and is read only from a child
    /// element with the same name, if there is one.
    /// </summary>
    public int ScriptEnum;
    [XmlAttribute("Idx")]
    public int Idx;

    [XmlAttribute("FinalValue")]
    public int FinalValue = 0;

    [XmlAttribute("Point")]
    public int Point;

    [XmlAttribute("StringID")]
    public int StringID;

    [XmlAttribute("TextID")]
    public int TextID;

    [XmlAttribute("DesID")]
    public int DesID;

    [XmlAttribute("IconID")]
    public string Icon;

    /// <summary>
    /// Holds every Reward child, whatever its Occ, while GetRewardInfo returns only those that fit
    /// the current player.
    /// </summary>
    [XmlElement("Reward")]
    public List<AcheiveRewarInfo> _rewardInfo =  new List<AcheiveRewarInfo>();
    /// <summary>
    /// Builds a new list on each call, so callers can change it without touching _rewardInfo, and
    /// with no rewards it returns an empty list before reading the player.
    /// </summary>
    public List<AcheiveRewarInfo> GetRewardInfo()
    {
        List<AcheiveRewarInfo> arr = new List<AcheiveRewarInfo>();
        if (_rewardInfo.Count == 0)
            return arr;
        // Reads the main player's occupation from the PlayerManager singleton, so this needs a
        // main player to exist.
        int occ = UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation;
        for (int i = 0; i < _rewardInfo.Count; i++)
        {
            // Occ 0 counts as usable by every occupation; with rewards of Occ 0, 1 and 2 and a
            // player occupation of 2, the first and third are returned, in their original order.
            if (_rewardInfo[i].Occ == 0 || _rewardInfo[i].Occ == occ)
            {
                arr.Add(_rewardInfo[i]);
            }
        }
        return  arr;
    }
}

[Serializable]
public class AcheiveRewarInfo
{
    [XmlAttribute("RewardIndex")]
    public int RewardIndex;

    [XmlAttribute("Occ")]
    public int Occ;

    [XmlAttribute("Count")]
    public int Count;
}

//成就活动
public class Actives
{
    public int type;    //tabMenu
    public int index;   //成就系统中的活动编号

    public int srtingID;//活动名字的文本

    public Actives()
    {
        type = 0;
        index = 0;

        srtingID = 0;
    }
}

//客户端成就系统
public class Achieves
{
    public int type;    //tabMenu
    public int idx;     //活动中单个列表编号  
    /// <summary>
    /// 0 means not yet claimed and 1 means claimed.
    /// </summary>
    public int nReward;  //是否已经奖励  0未领取 1已领取

    public int isSpecialDsp;//特殊显示
    public int scriptIdx;
    public int headID;

    public string scriptName;

    public Achieves()
    {
        headID = 0;
        type = 0;
        idx = 0;
        nReward = 0;

        isSpecialDsp = 0;
        scriptIdx = 0;
        scriptName = string.Empty;
    }
}

//客户端成就系统
public class AchieveParams
{
    public int type;    //tabMenu
    public int index;   //成就系统中的活动编号
    public int idx;     //活动中单个列表编号  

    public int scriptParams;

    public AchieveParams()
    {
        type = 0;
        index = 0;

        idx = 0;
        scriptParams = 0;
    }
}
