/*
 * Maps a building list XML onto a ScriptableObject: each building has display and hit settings
 * plus per-level records, which GetLevel looks up by level number.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("buildinglist")]
public class BuildingConfig : ScriptableObject
{
	[XmlElement("building")]
	public List<BuildingBase> BuildBase = new List<BuildingBase>();
}

[Serializable]
[XmlRoot("building")]
public class BuildingBase
{
	[XmlAttribute("name")]
	public string orcName = string.Empty;
	[XmlAttribute("index")]
	public int Index = 0;
	[XmlElement("level")]
	public List<BuildingBaseLv> BuildLv = new List<BuildingBaseLv>();
	[XmlAttribute("HurtPosY")]
	public float HurtPosY = 0f;
	[XmlAttribute("TouchDis")]
	public float TouchDis = 0;
	[XmlAttribute("HeadIcon")]
	public string HeadIcon = string.Empty;
	[XmlAttribute("EffectID")]
	public int EffectID = 0;

	/// <summary>
	/// Returns the first record with this level; otherwise logs when LOG.Log is set, not
	/// LOG.LogError, and returns null.
	/// </summary>
	public BuildingBaseLv GetLevel(int leve)
	{
		for (int i = 0; i < BuildLv.Count; i++)
		{
			if (BuildLv[i].level == leve)
			{
				return BuildLv[i];
			}
		}
		if (LOG.Log)
		{
			Debug.LogError("Can't Find Building:" + orcName + " in Level:" + leve);
		}
		return null;
	}
}
