/*
 * Holds cutscene data read by XmlSerializer: XMLScript is the root ScriptableObject holding
 * MyScript entries and RegionInfo entries. Each MyScript carries its trigger, quest and UI
 * settings plus an ordered list of ScriptStep actions. RegionInfo derives a cached 32-bit hash
 * from its fields.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 一部分逻辑数据，也会在关卡剧情表中体现。
/// </summary>
/* 
 * gID: 剧情完成后，自动接取的任务ID，为0表示剧情完成后不接任务
 * qID: 玩家接受任务并满足剧情触发条件时，播放的剧情ID
 * qState: 播放对应任务ID的剧情时，所处的状态；1 接任务 2 任务未完成进入目标场景 3 任务完成提交任务，为0时表示该剧情单独触发
 * ScriptName: 剧情脚本的物理名称
 * 
 * regionName: 剧情触发范围对应的id
 * regionValue: 剧情触发的范围 x y 格式
 * mainui: 表示播放剧情剧情时，是否显示主界面UI，为1时表示显示
 * MapID: 地图ID，可填0，由程序兼容主地图剧情与副本剧情
 * NotHide: 是否显示对话框
 * stopMove: 表示剧情期间是否可控制人物移动，为1时不可控制人物移动，可控制虚拟摇杆等ui
 * endScript: 如果表示该剧情播放结束后需要切换到哪个场景，为0表示播放完后保持在当前场景
 * CanSkip: 是否可以跳过剧情，为1时不可跳过，可按全屏隐藏
 * 
 * 注：当qID，qState均为0时，表示不依赖任务系统，当玩家到达该区域后播放剧情,且播放完成后不切换场景，为主城或者副本剧情配置则为对应场景
 * 
 * 
 * 
 */

[System.Serializable]
[XmlRoot("Root")]
public class XMLScript : ScriptableObject
{
    /// <summary>
    /// Without a wrapper element, each MyScript and RegionInfo element appears directly under Root.
    /// </summary>
    [XmlElement("MyScript")] public List<MyScript> movies = new List<MyScript>();
    [XmlElement("RegionInfo")] public List<RegionInfo> regionInfos = new List<RegionInfo>();
}

[Serializable]
public class MyScript
{
    [XmlAttribute("ID")] public int ID;
    [XmlAttribute("Lvl")] public int Lvl;

    [XmlAttribute("gID")] public int gID;
    [XmlAttribute("qID")] public int qID;
    [XmlAttribute("qState")] public int qState;
    [XmlAttribute("ScriptName")] public string ScriptName;

    [XmlAttribute("regionName")] public string regionName;
    [XmlAttribute("regionValue")] public int regionValue;
    [XmlAttribute("mainui")] public int mainui;
    [XmlAttribute("MapID")] public int MapID;
    /// <summary>
    /// Stored as a byte, so the attribute must parse as a value from 0 to 255.
    /// </summary>
    [XmlAttribute("NotHide")] public byte NotHide;
    [XmlAttribute("stopMove")] public int stopMove;
    [XmlAttribute("EndScript")] public int endScript;
    [XmlAttribute("CanSkip")] public int CanSkip;


    /// <summary>
    /// Steps keep the order they have in the XML.
    /// </summary>
    [XmlElement("Step")]
    public List<ScriptStep> MovieSteps = new List<ScriptStep>();
}
[System.Serializable]
public class RegionInfo
{
    //没有剧情时,可以触发系统职责,如放置NPC
    [XmlAttribute("regionID")] public int regionID;
    [XmlAttribute("regionName")] public string regionName;
    [XmlAttribute("regionValue")] public int regionValue;
    [XmlAttribute("objectName")] public string objectName;
    [XmlAttribute("state")] public int state;

    private uint hashID; 

    public uint HashID
    {
        get
        {
            // 0 is treated as "not computed yet", so a hash that really is 0 is recomputed on
            // every read.
            if (hashID == 0)
            {
                // The fields are joined with no separator, e.g. regionID 3, name "A", value 10,
                // object "npc", state 1 gives "3A10npc1". Different field values can therefore
                // produce the same string.
                hashID = Helper.GetHash32(regionID + regionName + regionValue + objectName + state);
            }
            return hashID;
        }
    } 
}

[Serializable]
public class ScriptStep
{
    [XmlAttribute("DelayTime")] public int DelayTime;
    [XmlAttribute("Action")] public string StrAction;

    /// <summary>
    /// XmlSerializer uses this constructor; it gives a zero delay and an empty action.
    /// </summary>
    public ScriptStep() : this(0, String.Empty) { }
    public ScriptStep(int delaytime, string str)
    {
        DelayTime = delaytime;
        StrAction = str;
    }
}
