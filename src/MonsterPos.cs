using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Where each monster (by original name) stands ("MonsterPosInfo" in the "other" bundle).
/// </summary>
[XmlRoot("MonsterPos")]
[System.Serializable]
public class MonsterPos : ScriptableObject
{
    [XmlElement("Item")]
    public List<PosItem> mapitemlist = new List<PosItem>();
}

/// <summary>
/// A monster's position; mapidinfo is one map id or several joined by '_', and mapid the one
/// GetMonsterPosInfo picked.
/// </summary>
[System.Serializable]
public class PosItem
{
    [XmlAttribute("mapid")]
    public string mapidinfo = string.Empty;

    [XmlAttribute("name")]
    public string name = string.Empty;

    [XmlAttribute("posx")]
    public float posx;

    [XmlAttribute("posz")]
    public float posz;

    [XmlIgnore]
    public uint mapid;
}
