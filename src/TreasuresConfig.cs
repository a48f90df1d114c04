/*
 * Loads a root element with three integer settings and three lists: refresh-count tiers, quality
 * entries and level entries. Quality and level lookups pick the first exact match. The tier lookup
 * picks the highest tier whose count threshold has been reached. A quality entry can also filter
 * its Goods down to those whose level range covers a given level.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
using System.Xml.Serialization;
[Serializable]
[XmlRoot(ElementName="Root")]
public class TreasuresConfig : ScriptableObject
{
	[XmlAttribute("TenReward")]
	public int TenReward;
	[XmlAttribute("totalcount")]
	public int totalcount ;
	[XmlAttribute("freeCount")]
	public int freeCount ;
	[XmlArray("RefreshCount"),XmlArrayItem(ElementName="Count",IsNullable=true,Type=(typeof(TreasuresReInfo)))]
	public List<TreasuresReInfo> TreasuresRI = new List<TreasuresReInfo>();
	[XmlArray("QualityList"),XmlArrayItem(ElementName="Quality",IsNullable=true,Type=(typeof(TreasuresQualityInfo)))]
	public List<TreasuresQualityInfo> TreasuresQI = new List<TreasuresQualityInfo>();
	[XmlArray("LevelList"),XmlArrayItem(ElementName="Level",IsNullable=true,Type=(typeof(TreasuresLevelInfo)))]
	public List<TreasuresLevelInfo> TreasuresLI = new List<TreasuresLevelInfo>();


	public TreasuresQualityInfo GetQualityInfo(int quan)
	{
		for(int i = 0; i < TreasuresQI.Count; i++)
		{
			if(TreasuresQI[i].quality == quan)
			{
				return TreasuresQI[i];
			}
		}
		return null;
	}
	/// <summary>
	/// Scans from the end backwards and returns the last entry whose count is at or below cout. It
	/// picks the highest reached tier only when the list rises by count: with counts 0, 5 and 10,
	/// cout 7 returns the entry for 5, and a cout below every count returns null.
	/// </summary>
	public TreasuresReInfo GetReInfo(int cout)
	{
		for(int i = TreasuresRI.Count - 1; i >=0; i--)
		{
			if(cout >= TreasuresRI[i].count)
			{
				return TreasuresRI[i];
			}
		}
		return null;

	}
	public TreasuresLevelInfo GetLevelInfo(int Level)
	{
		for(int i = 0; i < TreasuresLI.Count; i++)
		{
			if(TreasuresLI[i].level == Level)
			{
				return TreasuresLI[i];
			}
		}
		return null;
	}
	
}
[Serializable]
[XmlRoot(ElementName="Level")]
public class TreasuresLevelInfo
{
	[XmlAttribute("level")]
	public int level;
	[XmlAttribute("baseexp")]
	public int baseexp;
	[XmlAttribute("basegold")]
	public int basegold;
}
[Serializable]
[XmlRoot(ElementName="TreasuresQualityInfo")]
public class TreasuresQualityInfo
{
	[XmlAttribute("quality")]
	public int quality;
	[XmlAttribute("expfactor")]
	public float expfactor;
	[XmlAttribute("goldfactor")]
	public float goldfactor;
	[XmlAttribute("NameIndex")]
	public int NameIndex;
	[XmlAttribute("GoldGIndex")]
	public int GoldGIndex;
	[XmlAttribute("ExpGIndex")]
	public int ExpGIndex;
	[XmlAttribute("LevelIconName")]
	public string LevelIconName;
	[XmlElement("Goods")]
	public List<TreasuresGoods> rewards = new List<TreasuresGoods>();
	/// <summary>
	/// Both bounds are inclusive, so goods with minlevel 10 and maxlevel 20 come back for lv 10, 15
	/// and 20. The result is a new list, empty when nothing covers lv.
	/// </summary>
	public List<TreasuresGoods> GetRewardsList(int lv)
	{
		List<TreasuresGoods> data = new List<TreasuresGoods>();
		for(int i = 0; i < rewards.Count; i++)
		{
			if(rewards[i].minlevel <= lv && rewards[i].maxlevel >= lv)
			{
				data.Add(rewards[i]);
			}
		}
		return data;
	}
	
}

[Serializable]
[XmlRoot(ElementName="Goods")]
public class TreasuresGoods
{
	[XmlAttribute("goodsindex")]
	public int goodsindex;
	[XmlAttribute("goodscount")]
	public long goodscount;
	[XmlAttribute("minlevel")]
	public int minlevel;
	[XmlAttribute("maxlevel")]
	public int maxlevel;
}
[Serializable]
[XmlRoot(ElementName="Count")]
public class TreasuresReInfo
{
	[XmlAttribute("count")]
	public int count;
	[XmlAttribute("type")]
	public int type;
	[XmlAttribute("cost")]
	public int cost;
}
