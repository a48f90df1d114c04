/*
 * Maps one Root XML element into a ScriptableObject holding the wing tables: tag groups under
 * ComTag, compose recipes, refine data for each wing, a WingSystem block of level, material and
 * soul tables, and a JinLian block of materials and property tracks. Most lookups scan a list for
 * the first match and return null when none is found. WingMakeInfo keeps its result and
 * required-wing ids as underscore-separated strings, and DisPos must run before its integer lists
 * hold anything.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Serialization;

[XmlRootAttribute("Root")]
public class WingConfig : ScriptableObject
{
	[XmlArray("ComTag"), XmlArrayItem(ElementName = "WTag", IsNullable = true, Type = typeof(WingComTag))]
	public List<WingComTag> tagInfo = new List<WingComTag>();
	[XmlElementAttribute("ComposeList")]
	public List<WingMakeInfo> makeList = new List<WingMakeInfo>();
	[XmlElementAttribute("WingsList")]
	public List<WingRefineInfo> wingReInfo = new List<WingRefineInfo>();
	/// <summary>
	/// Because of the initializer, wsi stays an empty but usable WingSystemInfo when the XML has no
	/// WingSystem element; wJL below works the same way.
	/// </summary>
	[XmlElementAttribute("WingSystem")]
	public WingSystemInfo wsi = new WingSystemInfo();
	[XmlElementAttribute("JinLian")]
	public WingJinLianInfo wJL = new WingJinLianInfo();
	
}


[Serializable]
public class WingComTag
{
	[XmlAttribute("Type")]
	public int Type;
	[XmlAttribute("MakeID")]
	public int MakeID;
	[XmlAttribute("TagIndex")]
	public int TagIndex;
    [XmlElement("WTagS")]
	public List<WingTagS> wts = new List<WingTagS>();
}
[Serializable]
public class WingTagS
{
	[XmlAttribute("MakeID")]
	public int MakeID;
	[XmlAttribute("TagIndex")]
	public int TagIndex;
}
[Serializable]
public class WingRefineInfo
{

	
	[XmlAttributeAttribute("Index")]
	public int Index;
	[XmlAttributeAttribute("GoodIndex")]
	public int GoodIndex;
	[XmlAttributeAttribute("NameIndex")]
	public int NameIndex;
	
	[XmlAttributeAttribute("ModelID")]
	public int ModelID;
	[XmlAttributeAttribute("ModelScale")]
	public float ModelScale;
	[XmlAttributeAttribute("PosY")]
	public float PosY;
	[XmlAttributeAttribute("InitHp")]
	public int InitHp;
	[XmlAttributeAttribute("InitRaiseRate")]
	public int InitRaiseRate;

	[XmlAttributeAttribute("MaxHP")]
	public int MaxHP;
	[XmlAttributeAttribute("MaxRaiseRate")]
	public int MaxRaiseRate;	
	[XmlElement("Recast")]
	public List<WingRefineCast> wRe = new List<WingRefineCast>();
	/// <summary>
	/// Stops at the first entry whose MaxFightPwr exceeds wingFP and returns the entry before it,
	/// or the first entry when the stop is at index 0. With MaxFightPwr 100, 200 and 300, wingFP
	/// 250 returns the 200 entry, wingFP 50 returns the 100 entry, and wingFP 300 or more returns
	/// null. This only picks a tier when wRe rises by MaxFightPwr.
	/// </summary>
	public WingRefineCast GetWingCast(int wingFP)
	{
		for(int i = 0; i < wRe.Count; i++)
		{
			if(wingFP < wRe[i].MaxFightPwr)
			{
				if(i > 0)
				{
					return wRe[i - 1];
				}
                return wRe[i];
			}
		}
		return null;
	}
	
}
[Serializable]
public class WingRefineCast
{
	[XmlAttributeAttribute("ID")]
	public int ID;
	[XmlAttributeAttribute("MaxFightPwr")]
	public int MaxFightPwr;
	[XmlAttributeAttribute("StuffID")]
	public int StuffID;
	
	[XmlAttributeAttribute("StuffCount")]
	public int StuffCount;
	[XmlAttributeAttribute("MinHp")]
	public int MinHp;
	[XmlAttributeAttribute("MaxHp")]
	public int MaxHp;
	[XmlAttributeAttribute("MinRaiseRate")]
	public int MinRaiseRate;
	[XmlAttributeAttribute("MaxRaiseRate")]
	public int MaxRaiseRate;
}
[Serializable]
public class WingMakeInfo
{
	[XmlAttributeAttribute("Type")]
	public int Type;
	[XmlAttributeAttribute("ListID")]
	public int ListID;

	[XmlAttributeAttribute("StuffID")]
	public int StuffID;

	[XmlAttributeAttribute("StuffCount")]
	public int StuffCount;
    [XmlAttributeAttribute("StuffID2")]
    public int StuffID2;

    [XmlAttributeAttribute("StuffCount2")]
    public int StuffCount2;

	[XmlAttributeAttribute("QualificationProp")]
	public int nWingQuality;
	[XmlAttributeAttribute("BaseProperty")]
	public int BaseProperty;
	[XmlAttributeAttribute("MaxProperty")]
	public int MaxProperty;

	[XmlAttributeAttribute("NeedWingGeneration")]
	public int NeedWingGeneration;
	[XmlAttributeAttribute("ResultItems")]
	public string strResultItems;
	[XmlAttributeAttribute("HelpIndex")]
	public int HelpIndex;
	[XmlAttributeAttribute("NeedWing")]
	public string strNeedWing;
    /// <summary>
    /// Has no initializer; DisPos replaces it with a new list, as it does NeedWingList, so read
    /// both only after DisPos has run.
    /// </summary>
    public List<int> ResultList;
	public List<int> NeedWingList;
	[XmlElement("AppendProperty")]
	public List<WingRateUpInfo> upInfo = new List<WingRateUpInfo>();
	/// <summary>
	/// Splits each string on '_' and keeps only the pieces that parse to a positive int, because a
	/// failed TryParse leaves 0. Empty, non-numeric, zero and negative pieces are dropped; e.g.
	/// "1001_abc_0_1002" gives 1001 and 1002. Both lists are rebuilt on every call.
	/// </summary>
	public void DisPos()
	{
		ResultList = new List<int>();
		NeedWingList = new List<int>();
		int getint = 0;
		if(!string.IsNullOrEmpty(strResultItems))
		{
			string[] temp = strResultItems.Split('_');
			for(int i = 0; i < temp.Length; i++)
			{
				getint = 0;
				int.TryParse(temp[i], out getint);
                if (getint > 0)
                {
                    ResultList.Add(getint);
                }
			}
		}
		if(!string.IsNullOrEmpty(strNeedWing))
		{
			string[] temp1 = strNeedWing.Split('_');
			for(int i = 0; i < temp1.Length; i++)
			{
				getint = 0;
				int.TryParse(temp1[i], out getint);
				if(getint > 0)
				{
					NeedWingList.Add(getint);
				}
			}
		}
		// Clearing the source strings leaves the parsed lists as the only copy, so a second DisPos
		// call empties both lists; call it once after loading.
		strResultItems = string.Empty;
		strNeedWing = string.Empty;
	}
	/// <summary>
	/// Adds property once for a StepLv match and again for a Quality match, so an entry matching
	/// both counts twice. With entries (StepLv 2, Quality 3, 10) and (StepLv 1, Quality 3, 5),
	/// stepLv 2 and qua 3 give 10 + 10 + 5 = 25. No match gives 0.
	/// </summary>
	public int GetRatio(int stepLv, int qua)
	{
		int temp = 0;
		for(int i = 0; i < upInfo.Count; i++)
		{
			if(upInfo[i].StepLv == stepLv)
			{
				temp += upInfo[i].property;
			}
			if(upInfo[i].Quality == qua)
			{
				temp += upInfo[i].property;
			}
		}
		return temp;
	}
}
[Serializable]
public class WingRateUpInfo
{
	[XmlAttribute("Quality")]
	public int Quality;
	[XmlAttribute("StepLv")]
	public int StepLv;
	[XmlAttribute("Property")]
	public int property;
}
[Serializable]
public class WingSystemInfo
{
	[XmlElement("wingUpGood")]
	public List<wingUpGoodInfo> wgi = new List<wingUpGoodInfo>();
	[XmlElement("level")]
	public List<WingSystemLevelInfo> wsli = new List<WingSystemLevelInfo>();
	[XmlElement("WingSoul")]
	public List<WingSoulInfo> wingSoulList = new List<WingSoulInfo>();
	
	/// <summary>
	/// Compares the unsigned SoulID with ID and returns the first match, or null when none matches.
	/// </summary>
	public WingSoulInfo GetWingSoulByID(uint ID)
	{
		for(int i = 0; i < wingSoulList.Count; i++)
		{
			if(wingSoulList[i].SoulID == ID)
			{
				return wingSoulList[i];
			}
		}
		return null;
	}
}
[Serializable]
public class wingUpGoodInfo
{
	[XmlAttribute("stuffID")]
	public uint stuffID;
	[XmlAttribute("stuffExp")]
	public ulong stuffExp;
}
[Serializable]
public class WingSystemLevelInfo
{
	[XmlAttribute("level")]
	public int level;
	[XmlAttribute("upNextexp")]
	public ulong upNextexp;
	[XmlAttribute("NextProString")]
	public int NextProString;
	[XmlElement("Property")]
	public List<wingPropInfo> wpi = new List<wingPropInfo>();
	
}
[Serializable]
public class wingPropInfo
{
	[XmlAttribute("Type")]
	public int Type;
	[XmlAttribute("Value")]
	public int Value;
	[XmlAttribute("NextValue")]
	public int NextValue;
}
[Serializable]
public class WingSoulInfo
{
	[XmlAttribute("SoulID")]
	public uint SoulID;
	[XmlAttribute("Stuffid")]
	public int Stuffid;
	[XmlAttribute("NeedWingLevel")]
	public uint NeedWingLevel;
	[XmlAttribute("StuffCount")]
	public int StuffCount;
	[XmlAttribute("MaxUseNum")]
	public int MaxUseNum;
	[XmlElement("Property")]
	public List<wingPropInfo> proList = new List<wingPropInfo>();
	/// <summary>
	/// Returns the Value of the first property whose Type equals index, or 0 when none matches, so
	/// a missing property looks the same as a stored 0.
	/// </summary>
	public int getProValueByIndex(int index)
	{
		for (int i = 0; i < proList.Count; i++)
		{
			if (proList[i].Type == index)
			{
				return proList[i].Value;
			}
		}
		return 0;
	}
}
[Serializable]
public class WingJinLianInfo
{
	[XmlElement("CaiLiao")]
	public List<WingJinLianGood> wJLgdList = new List<WingJinLianGood>();
	[XmlElement("WingProperty")]
	public List<WingJinLianProperty> wJLProList = new List<WingJinLianProperty>();
    /// <summary>
    /// Returns the matching entry's own ngdList, not a copy, so a caller that changes it alters the
    /// loaded config. Returns null when no CaiLiao entry has this type.
    /// </summary>
    public List<WingNeedGood> GetNeedGoodsListByType(int type)
    {
        for(int i = 0; i < wJLgdList.Count;i++)
        {
            if(type == wJLgdList[i].type)
            {
                return wJLgdList[i].ngdList;
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the first property track with this listID, or null.
    /// </summary>
    public WingJinLianProperty GetOneJLProByListID(int id)
    {
        for (int i = 0; i < wJLProList.Count; i++)
        {
            if (id == wJLProList[i].listID)
            {
                return wJLProList[i];
            }
        }
        return null;
    }
}

[Serializable]
public class WingJinLianGood
{
    [XmlAttribute("Type")]
    public int type;
    [XmlElement("Good")]
    public List<WingNeedGood> ngdList = new List<WingNeedGood>();
}
[Serializable]
public class WingNeedGood
{
    [XmlAttribute("Id")]
    public int id;
    [XmlAttribute("gdIndex")]
    public uint gdID;
    [XmlAttribute("AddValue")]
    public float addValue;
}
[Serializable]
public class WingJinLianProperty
{
    [XmlAttribute("ListID")]
    public int listID;
    [XmlAttribute("LanID")]
    public int lanID;
    [XmlAttribute("MaxLevel")]
    public int maxLv;
    [XmlAttribute("MaxValue")]
    public float maxValue;
    [XmlAttribute("MaxChanger")]
    public float maxChanger;

    [XmlAttribute("jhIndex")]
    public int jhIndex;

    [XmlAttribute("Neednum")]
    public int nNum;

    [XmlAttribute("MaxWingRank")]
    public int wingLimit;

    [XmlAttribute("qhType")]
    public int qhGoodType;

    [XmlElement("Level")]
    public List<WingJLLevel> nLvList = new List<WingJLLevel>();

    /// <summary>
    /// Matches lv against each level's id rather than its position in the list, so levels may
    /// appear in any order or with gaps; returns null when lv is absent.
    /// </summary>
    public WingJLLevel GetOneWingJLLevelByLv(int lv)
    {
        for (int i = 0; i < nLvList.Count; i++)
        {
            if (lv == nLvList[i].id)
            {
                return nLvList[i];
            }
        }
        return null;
    }
}
[Serializable]
public class WingJLLevel
{
    [XmlAttribute("ID")]
    public int id;
    [XmlAttribute("Needexp")]
    public ulong nExp;
    [XmlAttribute("Value")]
    public float value;
    [XmlAttribute("Chapter")]
    public float chapter;
}

/// <summary>
/// Has no XML attributes; holds an unsigned ID together with the current experience and level.
/// </summary>
public class ServerWingInfo
{
    public uint ID;
    public ulong curExp;
    public uint curLv;
}
