using System;
using System.Xml.Serialization;

/// <summary>
/// The gold island room (MiscConfig's GoldIslandConfig): daily entries, the room's length in
/// seconds, and the names of the player script values that count entries and the exp, gold and
/// lilian gained there.
/// </summary>
[Serializable]
[XmlRoot("GoldIslandConfig")]
public class GoldIslandConfig
{
    [XmlAttribute("MaxCount")]
    public int MaxCount;

    [XmlAttribute("totalTime")]
    public float totalTime;

    [XmlAttribute("scriptCount")]
    public string scriptCount = string.Empty;

    [XmlAttribute("scriptExp")]
    public string scriptExp = string.Empty;

    [XmlAttribute("scriptGold")]
    public string scriptGold = string.Empty;

    [XmlAttribute("scriptLiLian")]
    public string scriptLiLian = string.Empty;
}
