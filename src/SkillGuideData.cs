using System.Xml.Serialization;

/// <summary>
/// The guide shown when a skill is gained (GuideSet's Skill): the map it waits for (0: any),
/// the skill bar slot it points at (0: none), whether it is the first skill, whether other
/// function windows stay open, and its icons and text.
/// </summary>
[System.Serializable]
public class SkillGuideData
{
    [XmlAttribute("SkillID")]
    public int skillID;

    [XmlAttribute("MapID")]
    public int MapID;

    [XmlAttribute("Pos")]
    public int Pos;

    [XmlAttribute("IsFirst")]
    public int isFirst;

    [XmlAttribute("CloseUI")]
    public int CloseUI;

    [XmlAttribute("Icon")]
    public string Icon = string.Empty;

    [XmlAttribute("Icon1")]
    public string Icon1 = string.Empty;

    [XmlAttribute("StringID")]
    public int StringID;
}
