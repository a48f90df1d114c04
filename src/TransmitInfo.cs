/*
 * Teleport configuration read from XML. Each map, identified by id, lists teleport points leading
 * to other map ids. Each point has an x/z position and a camp value. Each map also lists areas
 * whose items lead to other area ids in the same way. There is no logic here, only field mappings.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
/// <summary>
/// 传送配置数据
/// </summary>
[Serializable]
[XmlRoot("TransmitInfo")]
public class XMLTransmitConfig : ScriptableObject
{

    [XmlElement("MapItem")]
    public List<MapItem> mapitemlist = new List<MapItem>();
}

[Serializable]
[XmlRoot("MapItem")]
public class MapItem
{
    [XmlAttribute("id")]
    public uint id;
    /// <summary>
    /// This MapItem list holds the &lt;TransmitItem&gt; children. It is not the XMLTransmitConfig
    /// list of the same name, which holds MapItem entries.
    /// </summary>
    [XmlElement("TransmitItem")]
    public List<TransmitItem> mapitemlist = new List<TransmitItem>();
    [XmlElement("Area")]
    public List<MapArea> arealist = new List<MapArea>();
}
[Serializable]
[XmlRoot("TransmitItem")]
public class TransmitItem
{
    /// <summary>
    /// The XML attribute is named nextmapid, but the field is nextid.
    /// </summary>
    [XmlAttribute("nextmapid")]
    public uint nextid;
    [XmlAttribute("posx")]
    public float posx;
    [XmlAttribute("posz")]
    public float posz;
    [XmlAttribute("camp")]
    public int camp;
}
[Serializable]
[XmlRoot("Area")]
public class MapArea
{
    [XmlAttribute("id")]
    public int id;
    [XmlElement("AreaItem")]
    public List<AreaItem> areaitemlist = new List<AreaItem>();

}
[Serializable]
[XmlRoot("AreaItem")]
public class AreaItem
{
    [XmlAttribute("nextareaid")]
    public int nextid;
    [XmlAttribute("posx")]
    public float posx;
    [XmlAttribute("posz")]
    public float posz;
    [XmlAttribute("camp")]
    public int camp;
}
