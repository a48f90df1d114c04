/*
 * Maps a Root XML element onto a ScriptableObject with three lists: inlay entries per equipment
 * position, hole entries and upgrade entries, each read from repeated child elements. All the
 * classes are flat attribute holders with no lookups, so queries over them are left to callers.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
[XmlRootAttribute("Root")]
public class InlayConfig : ScriptableObject
{
    [XmlElement("InlayInfo")]
    public List<InlayEInfo> inlayEquip = new List<InlayEInfo>();

    [XmlElement("InlayHole")]
    public List<InlayHoleInfo> inlayHole = new List<InlayHoleInfo>();//孔位信息

    [XmlElement("InlayUp")]
    public List<InlayUpInfo> inlayupList = new List<InlayUpInfo>();
}
[System.Serializable]
public class InlayUpInfo
{
    /// <summary>
    /// The data spells this attribute Sourse, and the name string must match it exactly for the
    /// serializer to fill the field.
    /// </summary>
    [XmlAttribute("Sourse")]
    public int Sourse;
    [XmlAttribute("Target")]
    public int Target;
    [XmlAttribute("Gem")]
    public int Gem;
    [XmlAttribute("UpDesc")]
    public int UpDesc;
}

[System.Serializable]
public class InlayEInfo
{
    [XmlAttribute("EquipPos")]
    public int EquipPos;
    [XmlAttribute("StoneType")]
    public int StoneType;
    [XmlAttribute("MallIcon")]
    public string MallIcon;
    [XmlAttribute("OpenStage")]
    public int OpenStage;
    [XmlAttribute("NoStoneTip")]
    public int NoStoneTip;
    [XmlAttribute("smallIcon")]
    public string smallIcon;
}
[System.Serializable]
public  class InlayHoleInfo
{
    [XmlAttribute("Pos")]
    public int Pos;
    [XmlAttribute("openType")]
    public int openType;
    [XmlAttribute("Value")]
    public int Value;
    [XmlAttribute("LockTip")]
    public int LockTip;
    [XmlAttribute("ServerVID")]
    public int ServerVID;
    [XmlAttribute("StepLv")]
    public int StepLv;
}
