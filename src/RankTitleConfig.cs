using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The ranking titles (MiscConfig's RankTitle): the hour of the day at which they are handed out
/// and one entry per title.
/// </summary>
[Serializable]
[XmlRoot("RankTitle")]
public class RankTitleConfig
{
    [XmlAttribute("Hour")]
    public uint Hour;

    [XmlElement("RankTitleInfo")]
    public List<RankTitleInfo> rankInfo = new List<RankTitleInfo>();
}
