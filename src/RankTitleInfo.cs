using System;
using System.Xml.Serialization;

/// <summary>
/// One rank title of MiscConfig's RankTitle list: the ranking it belongs to (ranktype, as GetRankTitle
/// takes it), the role title it grants and the text ID of its name.
/// </summary>
[Serializable]
[XmlRoot("RankTitleInfo")]
public class RankTitleInfo
{
	[XmlAttribute("ranktype")]
	public int ranktype;

	[XmlAttribute("titleid")]
	public int titleid;

	[XmlAttribute("stringID")]
	public int stringID;
}
