/*
 * Maps a Root XML element into a ScriptableObject list of records, each holding an ID, seven
 * integer scores from ScoreD to ScoreSSS, and a list of CType entries carrying Type, Min and Max.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[Serializable]
[XmlRoot(ElementName = "Root")]
public class StrongerDetail : ScriptableObject
{
	[XmlElement(ElementName = "List")]
	public List<StrongDetailInfo> strongInfo = new List<StrongDetailInfo>();
}

[Serializable]
public class StrongDetailInfo
{
	[XmlAttribute("ID")]
	public int ID;
	[XmlAttribute("ScoreD")]
	public int ScoreD;
	[XmlAttribute("ScoreC")]
	public int ScoreC;
	[XmlAttribute("ScoreB")]
	public int ScoreB;
	[XmlAttribute("ScoreA")]
	public int ScoreA;
	[XmlAttribute("ScoreS")]
	public int ScoreS;
	[XmlAttribute("ScoreSS")]
	public int ScoreSS;
	[XmlAttribute("ScoreSSS")]
	public int ScoreSSS;
	[XmlElement(ElementName = "CType")]
	public List<StongTypeTarget> target = new List<StongTypeTarget>();
	/// <summary>
	/// Scans target in order and returns the first entry whose Type matches, so with duplicate
	/// Types the earlier entry wins; returns null when none matches, so callers must check.
	/// </summary>
	public StongTypeTarget GetStrongTarget(int Type)
	{
		for (int i = 0; i < target.Count; i++)
		{
			if (target[i].Type == Type)
			{
				return target[i];
			}
		}
		return null;
	}
}


[Serializable]
public class StongTypeTarget
{
	[XmlAttribute("Type")]
	public int Type;
	[XmlAttribute("Min")]
	public int Min;
	[XmlAttribute("Max")]
	public int Max;
}
