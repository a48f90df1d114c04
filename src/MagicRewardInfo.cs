using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// The rewards of one magic door type (MiscConfig's MagicConfig, read by DataManager.GetMagicReward).
/// </summary>
[Serializable]
public class MagicRewardInfo
{
    [XmlAttribute("type")]
    public int type;

    [XmlElement("MagicGoods")]
    public List<MagicGoods> magicGoods = new List<MagicGoods>();
}
