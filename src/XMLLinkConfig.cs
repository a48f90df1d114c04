/*
 * Maps a LinkConfig XML root to a list of Link entries, each with IDs for language and description
 * text, an icon name and a nested GOWAY element read into GoWayInfo.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("LinkConfig")]
[System.Serializable()]
public class XMLLinkConfig : ScriptableObject
{
    [XmlElement("Link")]
    public List<LinkConfig> _links = new List<LinkConfig>();
}

[XmlRoot("Link")]
[System.Serializable()]
public class LinkConfig
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("LanguageID")]
    public int LanguageID;
    [XmlAttribute("DescID")]
    public int DescID;
    [XmlAttribute("IconName")]
    public string IconName;

    [XmlElement("GOWAY")]
    public GoWayInfo goWay = new GoWayInfo();
}
