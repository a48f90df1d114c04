using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Prices of the goods a player lacks, for the "not enough" tip ("NoGoodConfig" in the "other"
/// bundle): by goods index or by original name.
/// </summary>
[XmlRoot("NoGoodConfig")]
[System.Serializable]
public class NoGoodConfig : ScriptableObject
{
    [XmlElement("NoGood")]
    public List<NoGoodInfo> nogoods = new List<NoGoodInfo>();
}

[System.Serializable]
public class NoGoodInfo
{
    [XmlAttribute("GoodIndex")]
    public int GoodIndex;

    [XmlAttribute("GoodOrc")]
    public string GoodOrc = string.Empty;

    [XmlAttribute("Price")]
    public uint Price;

    /// <summary>
    /// Ways of getting the goods, shown in the tip's four way slots (extra entries are ignored).
    /// </summary>
    [XmlElement("Way")]
    public List<NoGoodWay> Ways = new List<NoGoodWay>();
}

/// <summary>
/// One way of getting a missing goods: its icon, its name string id and where the button leads.
/// </summary>
[System.Serializable]
public class NoGoodWay
{
    [XmlAttribute("IconName")]
    public string IconName = string.Empty;

    [XmlAttribute("WayName")]
    public int WayName;

    [XmlElement("GOWAY")]
    public GoWayInfo goWay;
}
