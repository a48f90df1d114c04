using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// PK value tiers ("PKState" in the "other" bundle): the buff of each tier, in ascending value, and
/// the values that turn a name grey and red.
/// </summary>
[XmlRoot("PKState")]
[System.Serializable]
public class PKConfig : ScriptableObject
{
    [XmlElement("PKInfo")]
    public PKInfo pkInfo = new PKInfo();

    [XmlElement("PKBuff")]
    public List<PKBuff> pkBuffList = new List<PKBuff>();
}

[System.Serializable]
public class PKInfo
{
    [XmlAttribute("white")]
    public int white;

    [XmlAttribute("yellow")]
    public int yellow;
}

[System.Serializable]
public class PKBuff
{
    [XmlAttribute("value")]
    public int value;

    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("icon")]
    public string icon = string.Empty;

    [XmlAttribute("name")]
    public int name;

    [XmlAttribute("dec")]
    public int dec;
}
