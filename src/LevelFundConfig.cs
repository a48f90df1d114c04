using System;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// The level fund (等级基金) of MiscConfig: its gem price, the gems it pays back, its period, and one
/// entry per level whose ID is the player level that unlocks it.
/// </summary>
[Serializable]
[XmlRoot("LevelFund")]
public class LevelFundConfig
{
	[XmlAttribute("costgem")]
	public int costgem;

	[XmlAttribute("backGem")]
	public int backGem;

	[XmlAttribute("begintime")]
	public string begintime = string.Empty;

	[XmlAttribute("endtime")]
	public string endtime = string.Empty;

	[XmlElement("Level")]
	public List<RARewardInfo> lvList = new List<RARewardInfo>();
}
