#region Header
/** 
 *  描述：SagecraftConfig配置文件
 *  版本：2014年2月18日
*/

#region Using Directives


using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

#endregion
#endregion

/// <summary>
/// 炼体配置
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class SagecraftConfig : ScriptableObject
{
    /// <summary>
    /// Each RefineInfo element gives one entry carrying pos, type and its Level children, which are
    /// held in that entry's ReLvInfo.
    /// </summary>
    [XmlElement("RefineInfo")]
    public List<RefineProInfo> ReProInfo = new List<RefineProInfo>();
}


[Serializable]
public class RefineProInfo
{
    [XmlAttribute("pos")]
    public int pos;

    [XmlAttribute("type")]
    public int type;

    /// <summary>
    /// The attribute names differ from the field names here (msgID, maxLevel, propery), so the XML
    /// spelling must be kept exactly as written.
    /// </summary>
    [XmlAttribute("msgID")]
    public int nameLanID;

    [XmlAttribute("maxLevel")]
    public int maxLv;

    [XmlAttribute("propery")]
    public int proType;

    [XmlElement("Level")]
    public List<RefineLevelInfo> ReLvInfo = new List<RefineLevelInfo>();
}

[Serializable]
public class RefineLevelInfo
{
    [XmlAttribute("level")]
    public int lv;

    [XmlAttribute("costGoodsID")]
    public int goodId;

    [XmlAttribute("costNum")]
    public int costNum;

    [XmlAttribute("nowProRate")]
    public float curRate;

    [XmlAttribute("nextProRate")]
    public float nextRate;

    /// <summary>
    /// The nexSucceedRate attribute fills winRate, so the attribute spelling must match the data.
    /// </summary>
    [XmlAttribute("nexSucceedRate")]
    public float winRate;

    [XmlAttribute("downLevel")]
    public int downLv;
}
