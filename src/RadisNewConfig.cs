using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The sweep (raid) settings of the dungeon rooms ("radisnew" in the "other" bundle), one entry
/// per room index.
/// </summary>
[XmlRoot("Root")]
[System.Serializable]
public class RadisNewConfig : ScriptableObject
{
    [XmlElement("Radis")]
    public List<Radis> radisList = new List<Radis>();
}

/// <summary>
/// One room's sweep: the level it needs, the goods a sweep costs (and the older goods it used to
/// cost), the gems per summoned boss, the player variable that holds its grade ("" when none),
/// whether the sweep settings are shown and the tip id of its level-limit text.
/// </summary>
[System.Serializable]
public class Radis
{
    [XmlAttribute("RoomIndex")]
    public int roomIndex;

    [XmlAttribute("LevelLimit")]
    public int levelLimit;

    [XmlAttribute("CostGoodsIndex")]
    public int costGoodsIndex;

    [XmlAttribute("CostGoodsNum")]
    public int costGoodsNum;

    [XmlAttribute("OriginalCostIndex")]
    public int originalCostIndex;

    [XmlAttribute("OriginalCostNum")]
    public int OriginalCostNum;

    [XmlAttribute("SpecialCostGemNum")]
    public int specialCostGemNum;

    [XmlAttribute("Grade")]
    public string grade = string.Empty;

    [XmlAttribute("ShowSetting")]
    public int showSetting;

    [XmlAttribute("Language")]
    public int language;
}
