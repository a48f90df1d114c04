using System;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// One reward entry of the recharge activities and the level fund: its ID, the amount (level or recharge)
/// it needs, its state (1 claimed, 2 not reached, 3 claimable) and the goods it gives.
/// </summary>
[Serializable]
[XmlRoot("Level")]
public class RARewardInfo
{
	[XmlAttribute("id")]
	public int nID;

	[XmlAttribute("need")]
	public int needNum;

	[XmlAttribute("state")]
	public int state;

	[XmlElement("Reward")]
	public List<ArenaReward> goodsList = new List<ArenaReward>();
}
