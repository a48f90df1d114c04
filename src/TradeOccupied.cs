/*
 * Holds the XML-mapped data for occupiable areas. Each PkArea element under Root becomes a
 * TradeOccupiedInfo built from its attributes. Each nested OccupyRewards element becomes an
 * OccupyGood. The config looks entries up by mapid.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;
[XmlRoot("PkArea")]
[Serializable]
public class TradeOccupiedInfo
{
	[XmlAttribute("mapid")]
	public int mapid;

	[XmlAttribute("switchid")]
	public byte switchid;

	[XmlAttribute("centerx")]
	public float centerx;

	[XmlAttribute("distance")]
	public float distance;

	[XmlAttribute("centerz")]
	public float centerz;

	[XmlAttribute("PosX")]
	public float PosX;

	[XmlAttribute("PosY")]
	public float PosY;

	[XmlAttribute("NameIndex")]
	public int NameIndex;

	[XmlAttribute("TimeIndex")]
	public int TimeIndex;

	[XmlAttribute("ActiveID")]
	public int ActiveID;

	[XmlAttribute("transtype")]
	public int transtype;

	[XmlAttribute("JoinLv")]
	public int JoinLV;

	/// <summary>
	/// Every OccupyRewards child element adds one item; the list starts empty, so an area with no
	/// rewards gets an empty list, not null.
	/// </summary>
	[XmlElement("OccupyRewards", Type = typeof(OccupyGood))]
	public List<OccupyGood> rewards = new List<OccupyGood>();
}
[XmlRoot("Root")]
public class TradeOccupiedConfig : ScriptableObject
{
	[XmlElement("PkArea", Type = typeof(TradeOccupiedInfo))]
	public List<TradeOccupiedInfo> infos = new List<TradeOccupiedInfo>();

	/// <summary>
	/// Linear scan that returns the first entry with a matching mapid, so with duplicates the later
	/// ones are never returned; it returns null when no entry matches.
	/// </summary>
	public TradeOccupiedInfo GetTradeOccupiedI(int mapID)
	{
		for (int i = 0; i < infos.Count; i++)
		{
			if (infos[i].mapid == mapID)
				return infos[i];
		}
		return null;
	}
}
[XmlRoot("OccupyRewards")]
[Serializable]
public class OccupyGood
{
	[XmlAttribute("goodsindex")]
	public int GIndex;
	[XmlAttribute("goodscount")]
	public int gNum;
}
