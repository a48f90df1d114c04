using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One secret-realm map (MiscConfig's MiJingConfig/MJInfo): its list entry (name, icon, place),
/// entry level and floor, the teleport script sent to the server, and the goods it shows.
/// </summary>
[System.Serializable]
public class MiJingInfo
{
    [XmlAttribute("mapID")]
    public uint mapID;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("EnterLv")]
    public int EnterLv;

    [XmlAttribute("Floor")]
    public int Floor;

    [XmlAttribute("IconName")]
    public string IconName;

    [XmlAttribute("PosX")]
    public float PosX;

    [XmlAttribute("PosY")]
    public float PosY;

    [XmlAttribute("scriptID")]
    public int scriptID;

    [XmlElement("MainGoods")]
    public List<SPPK_GOODS> mainG = new List<SPPK_GOODS>();

    [XmlElement("BossGoods")]
    public List<SPPK_GOODS> bossGoods = new List<SPPK_GOODS>();

    [XmlElement("NormalGoods")]
    public List<SPPK_GOODS> normal = new List<SPPK_GOODS>();
}
