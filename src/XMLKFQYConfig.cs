/*
 * Maps a Root element with one ClientConfig child into objects. The client config holds schedule
 * values kept as raw strings, rank lengths and a transfer type. It also holds a list of Active
 * entries with per-round counts, times and colours. The time strings are stored as read, with no
 * parsing here.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[System.Serializable()]
[XmlRoot("Root")]
public class XMLKFQYConfig : ScriptableObject
{
    [XmlElement("ClientConfig")]
    public KFQY_Config kfqyConfig;
}
[System.Serializable()]
[XmlRoot("ClientConfig")]
public class KFQY_Config
{
    [XmlAttribute("ActiveID")]
    public int activeID;
    [XmlAttribute("BeforehandTime")]
    public string beforehandTime;
    [XmlAttribute("StartTime")]
    public string startTime;
    [XmlAttribute("DurationTime")]
    public string durationTime;
    [XmlAttribute("LeftRankLength")]
    public int leftRankLength;
    [XmlAttribute("BigRankLength")]
    public int bigRankLength;
    [XmlAttribute("TransferType")]
    public int transferType;
    [XmlElement("Active")]
    public List<KFQY_Active_Config> activeConfig;
}
[System.Serializable()]
[XmlRoot("Active")]
public class KFQY_Active_Config
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("DurationTime")]
    public uint durationTime;
    [XmlAttribute("TotalQuestionCount")]
    public int totalQuestionCount;
    [XmlAttribute("OneAnswerTime")]
    public uint oneAnswerTime;
    [XmlAttribute("SelectTime")]
    public int selectTime;
    [XmlAttribute("SelectColor")]
    public int selectColor;
    [XmlAttribute("AckTime")]
    public int ackTime;
    [XmlAttribute("AckColor")]
    public int ackColor;
    [XmlAttribute("StatTime")]
    public int statTime;
    [XmlAttribute("StatColor")]
    public int statColor;
    [XmlAttribute("TipInterval")]
    public int tipInterval;
}
