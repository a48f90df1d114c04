/*
 * XML-mapped genie configuration. PetGenieConfig is the root and holds the base level data, the
 * list of evolution forms and the soul entries, while the nested classes map XML attributes and
 * elements field by field. Lookups are linear scans by ID or level. A missing soul logs an error
 * when LOG.LogError is on and returns null. The per-level lookups on GenieEvo return an empty
 * string, 0 or null when the level is not listed.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRootAttribute("Root")]
[System.Serializable]
public class PetGenieConfig : ScriptableObject
{
	[XmlElementAttribute("PetInfo")]
	public GenieInfo genInfo = new GenieInfo();
	
	[XmlElementAttribute("PetEvo")]
	public List<GenieEvo> evoInfo = new List<GenieEvo>();
	
	[XmlElementAttribute("PetSoul")]
	public List<RideGenieSoul> genieSoul = new List<RideGenieSoul>();

	/// <summary>
	/// Returns the first soul whose SoulID matches, so callers must handle a null result.
	/// </summary>
	public RideGenieSoul GetGenieSoulInfo(uint soulID)
	{
		for(int i = 0; i < genieSoul.Count; i++)
		{
			if(genieSoul[i].SoulID == soulID)
			{
				return genieSoul[i];
			}
		}
		
		if(LOG.LogError)
		{
			Debug.LogError("没有找到genieSoul为" + soulID);
		}
		return null;
	}
}

[System.Serializable]
public class GenieUpLevelInfo
{
	[XmlAttributeAttribute("Level")]
	public uint Level;
	[XmlAttributeAttribute("Exp")]
	public uint Exp;
}

[System.Serializable]
public class GenieInfo
{
	[XmlAttributeAttribute("MaxLevel")]
	public int MaxLevel = 0;
	[XmlElementAttribute("List")]
	public List<GenieUpLevelInfo> level = new List<GenieUpLevelInfo>();
	[XmlElementAttribute("Skill")]
	public List<GenieSkill> zjSkill = new List<GenieSkill>();
}

[System.Serializable]
public class GenieEvoLevel
{
	[XmlAttributeAttribute("Level")]
	public uint Level;
	[XmlAttributeAttribute("MaxEsse")]
	public uint MaxEsse;
	[XmlAttributeAttribute("Score")]
	public uint Score;

	[XmlElementAttribute("Property")]
	public List<PropertyBase> proList = new List<PropertyBase>();
	
	/// <summary>
	/// Compares the enum value, cast to int, against each Type and returns the first match's Value
	/// as text. An empty string means this level lacks that property.
	/// </summary>
	public string GetPropertyStr(EGOODS_ADDON_PRO sType)
	{
		for(int i = 0; i < proList.Count; i++)
		{
			if(proList[i].Type == (int)sType)
			{
				return proList[i].Value.ToString();
			}
		}
		return string.Empty;
	}
}
[System.Serializable]
public class GenieSkill
{
	[XmlAttributeAttribute("SkillID")]
	public int skillID;
	[XmlAttributeAttribute("Level")]
	public int Level;
	[XmlAttributeAttribute("CondLevel")]
	public uint CondLevel;
	[XmlAttributeAttribute("CondEvoID")]
	public uint CondEvoID;
	[XmlAttributeAttribute("EvoNameIndex")]
	public int EvoNameIndex;
}

[System.Serializable]
public class GenieEvo
{
	[XmlAttributeAttribute("ID")]
	public uint ID;
	[XmlAttributeAttribute("SortIndex")]
	public int SortIndex;
	[XmlAttributeAttribute("NameIndex")]
	public int NameIndex;
	[XmlAttributeAttribute("UnLockType")]
	public uint UnLockType;
	[XmlAttributeAttribute("UnLockPreID")]
	public uint UnLockPreID;
	[XmlAttributeAttribute("UnLockStuffID")]
	public int UnLockStuffID;
	[XmlAttributeAttribute("UnLockStuffCount")]
	public int UnLockStuffCount;
	[XmlAttributeAttribute("UnLockPreLv")]
	public uint UnLockPreLv;
	[XmlAttributeAttribute("UnLockIndex")]
	public int UnLockIndex;
	[XmlAttributeAttribute("UseModeNeedLevel")]
	public int UseModeNeedLevel;
	[XmlAttributeAttribute("strQuality")]
	public int strQuality;
	[XmlAttributeAttribute("MaxSocre")]
	public int MaxSocre;
	[XmlAttributeAttribute("UnLockTip")]
	public int UnLockTip;

	/// <summary>
	/// The XML attribute AdvMLevel fills the field MLevel, so the data must use the attribute name.
	/// </summary>
	[XmlAttributeAttribute("AdvMLevel")]
	public int MLevel = 0;
	[XmlAttributeAttribute("ModelID")]
	public int ModelID = 0;
    [XmlAttributeAttribute("RideRunActionID")]
    public int RideRunActionID = 0;
    [XmlAttributeAttribute("RideStandActionID")]
    public int RideStandActionID = 0;
	[XmlAttributeAttribute("RideNamePosY")]
	public float RideNamePosY = 0;
	[XmlAttributeAttribute("ModelPosY")]
	public float ModelPosY = 0;
	/// <summary>
	/// Attributes absent from the XML keep these initializers, so the model scale defaults to 1 and
	/// the offsets default to 0.
	/// </summary>
	[XmlAttributeAttribute("UIModelScale")]
	public float ModelScale = 1f;

	[XmlElementAttribute("Adv")]
	public List<GenieEvoLevel> evoLvInfo = new List<GenieEvoLevel>();
	
	[XmlElementAttribute("Skill")]
	public List<GenieSkill> skills = new List<GenieSkill>();
	
	/// <summary>
	/// Finds the entry whose Level equals LV and delegates to it; a level not found in evoLvInfo
	/// yields an empty string.
	/// </summary>
	public string GetPropertyStr(EGOODS_ADDON_PRO sType, uint LV)
	{
		for(int i = 0; i < evoLvInfo.Count; i++)
		{
			if(evoLvInfo[i].Level == LV)
			{
				return evoLvInfo[i].GetPropertyStr(sType);
			}
		}
		return string.Empty;
	}
	
	/// <summary>
	/// Returns MaxEsse of the matching level, or 0 when LV is not listed.
	/// </summary>
	public uint GetUpNeedExp(uint LV)
	{
		for(int i = 0; i < evoLvInfo.Count; i++)
		{
			if(evoLvInfo[i].Level == LV)
			{
				return evoLvInfo[i].MaxEsse;
			}
		}
		return 0;
	}
	
	public uint GetCurScore(uint LV)
	{
		for(int i = 0; i < evoLvInfo.Count; i++)
		{
			if(evoLvInfo[i].Level == LV)
			{
				return evoLvInfo[i].Score;
			}
		}
		return 0;
	}
	
	public GenieEvoLevel GetEvoLevelInfo(uint LV)
	{
		for(int i = 0; i < evoLvInfo.Count; i++)
		{
			if(evoLvInfo[i].Level == LV)
			{
				return evoLvInfo[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// This counts entries rather than reading their Level values, so it equals the top level only
	/// when levels run from 1 to N without gaps; for example, three entries give 3.
	/// </summary>
	public int GetEvoMaxLevel()
	{
		return evoLvInfo.Count;
	}
}
