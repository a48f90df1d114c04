using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The magic door activity (MiscConfig's MagicConfig): its activity ID, the targets shown while in
/// it (UIMagicLeft) and the rewards of each door type.
/// </summary>
[Serializable]
[XmlRoot("MagicConfig")]
public class MagicConfig
{
    [XmlAttribute("ActiveID")]
    public int ActiveID;

    [XmlElement("MagicTarget")]
    public List<MagicTarget> magicTarget = new List<MagicTarget>();

    [XmlElement("MagicReward")]
    public List<MagicRewardInfo> magicReward = new List<MagicRewardInfo>();
}
