/*
 * Map configuration read from XML: a GameMaps asset holds MAP_ITEM entries, and each MapRegion
 * carries ids, costs, display positions, a nested region list, a special-info block and
 * score-to-text pairs, while Region describes one area record. CheckFlyID scans the maps in file
 * order and publishes a match through the static UIMap.SHowEffectMapID. GetScoreShowDes turns an
 * exact score into a localized string via DataManager. Region's area width and height fall back to
 * 10 whenever the stored value is zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Xml.Serialization.XmlRoot("GAME_MAPS")]
public class GameMaps : ScriptableObject 
{
	[System.Xml.Serialization.XmlElement("MAP_ITEM")]
    public List<MapRegion> MapsInfo = new List<MapRegion>();  

	// 检测第一个开启技能飞桥的地图
	public void CheckFlyID(int lv)
	{
		
		// Takes the first map in list order whose SpecialFlyLV equals lv and whose
		// SpecialFunctionLimit is nonzero. If none matches, UIMap.SHowEffectMapID keeps whatever
		// value it had before the call.
		for(int i = 0; i < MapsInfo.Count; i++)
		{
			if(MapsInfo[i].SpecialFlyLV == lv && MapsInfo[i].SpecialFunctionLimit != 0)
			{
				UIMap.SHowEffectMapID = MapsInfo[i].MapID;
				return;
			}
		}
		
	}


}


[System.Serializable]
[System.Xml.Serialization.XmlRoot("MAP_ITEM")]
public class MapRegion 
{
	[System.Xml.Serialization.XmlAttribute("MAPID")]
    public int       MapID = 0;
	[System.Xml.Serialization.XmlAttribute("MAPRESOURCE")]
	public int       MapRouseID = 0;
	[System.Xml.Serialization.XmlAttribute("BattleHelpID")]
	public int 		 BattleHelpID = 0;
	[System.Xml.Serialization.XmlAttribute("MapTexture")]
    public string    MapTexture = string.Empty;
    [System.Xml.Serialization.XmlAttribute("maptipid")]
    public int Maptipid;
    [System.Xml.Serialization.XmlAttribute("UnLockLv")]
    public int UnLockLv;
	[System.Xml.Serialization.XmlAttribute("SpecialFunctionLimit")]
	public int SpecialFunctionLimit;
	[System.Xml.Serialization.XmlAttribute("SpecialFlyLV")]
	public int SpecialFlyLV;
	[System.Xml.Serialization.XmlAttribute("UnlockElder")]
	public string UnlockElder;//族长传送地图解锁
	[System.Xml.Serialization.XmlAttribute("ElderNameIndex")]
	public int ElderNameIndex;
	/// <summary>
	/// Fields with initializers keep those values when the XML omits the attribute, so a missing
	/// RoomOutDes reads as 150137 and missing costs read as 0.
	/// </summary>
	[System.Xml.Serialization.XmlAttribute("RoomOutDes")]
	public int RoomOutDes = 150137;
	[System.Xml.Serialization.XmlAttribute("MapEnterLevel")]
	public int EnterLevel;
	[System.Xml.Serialization.XmlAttribute("MAP_NAME__")]
	public int MapName;
	//MapNameDesc
	[System.Xml.Serialization.XmlAttribute("MapNameDesc")]
    public int MapNameDesc;

	
    [System.Xml.Serialization.XmlAttribute("SoundID")]
    public int SoundID;
    [System.Xml.Serialization.XmlAttribute("CostGem")]
	public int CostGem = 0;
	[System.Xml.Serialization.XmlAttribute("CostBindGem")]
	public int CostBindGem = 0;

    float rotationy = 0;
    [System.Xml.Serialization.XmlAttribute("ROTATION_Y")]
    public float RotationY;
	

	

    /// <summary>
    /// Has no initializer, so it is null when MAP_REGION_LIST is absent, unlike LeftSpeShowInfo,
    /// which stays a default instance.
    /// </summary>
    [System.Xml.Serialization.XmlElement("MAP_REGION_LIST")]
	public RegionList Rlist;

	[System.Xml.Serialization.XmlAttribute("ReviveType")]
	public int ReviveType = 0;
	
	[System.Xml.Serialization.XmlElement("MAP_SPECIAL")]
	public LeftSpecialShowInfo LeftSpeShowInfo = new LeftSpecialShowInfo();
	
	
	[System.Xml.Serialization.XmlElement("MAP_SCORE_SHOW")]
	public List<MapScoreShowInfo> MapScoreShowInfoList = new List<MapScoreShowInfo>();
	
	[System.Xml.Serialization.XmlAttribute("MapShow_X")]
	public float MapShowX;
	[System.Xml.Serialization.XmlAttribute("MapShow_Y")]
	public float MapShowY;
	
	/// <summary>
	/// Exact-match lookup: the first entry whose score equals the argument supplies a string id for
	/// DataManager.GetString. No match, including an empty list, yields an empty string.
	/// </summary>
	public string GetScoreShowDes(int score)
	{
		for(int i = 0; i < MapScoreShowInfoList.Count; i++)
		{
			if(MapScoreShowInfoList[i].score == score)
			{
				return UnitySingleton<DataManager>.Instance.GetString(MapScoreShowInfoList[i].scoreDes);
			}
		}
		return string.Empty;
	}

	 
}

[Serializable]
[System.Xml.Serialization.XmlRoot("MAP_SCORE_SHOW")]
public class MapScoreShowInfo
{
	[System.Xml.Serialization.XmlAttribute("score")]
	public int score;
	[System.Xml.Serialization.XmlAttribute("scoreDes")]
	public int scoreDes;
}

[Serializable]
[System.Xml.Serialization.XmlRoot("MAP_SPECIAL")]
public class LeftSpecialShowInfo
{
	[System.Xml.Serialization.XmlAttribute("LabNum")]
	public int LabNum;
	[System.Xml.Serialization.XmlAttribute("LabDes1")]
	public int LabDes1;
	[System.Xml.Serialization.XmlAttribute("LabDes2")]
	public int LabDes2;
	
}
/// <summary>
/// 区域记录
/// </summary>
[System.Serializable]
[System.Xml.Serialization.XmlRoot("REGION")]
public class Region
{
	/// <summary>
	/// Fallback used by both AreaWidth and AreaHigth when their stored value is zero.
	/// </summary>
	public const int AreaW_H = 10;
	[System.Xml.Serialization.XmlAttribute("COUNTRYID")]
	public int CountryID;
	[System.Xml.Serialization.XmlAttribute("QUESTGROUPID")]
	public int QusetGroupID;
	[System.Xml.Serialization.XmlAttribute("QUSETID")]
	public int QusetID;
	[System.Xml.Serialization.XmlAttribute("DESCSTRID")]
	public int DescStrID;
	[System.Xml.Serialization.XmlAttribute("LEVELLIMITSTRID")]
	public int LevelLimitStrID;

    //区域大小
    public int nAreaWidth = 0;
    public int nAreaHigth = 0;
	[System.Xml.Serialization.XmlAttribute("AREA_WIDTH")]
	public int AreaWidth
	{
		set
		{
			nAreaWidth = value;
		}
		get
		{
			// A stored 0, whether from AREA_WIDTH="0" or a missing attribute, reads back as
			// AreaW_H: 0 gives 10, and 25 gives 25. Negative values pass through unchanged, and
			// serializing writes the fallback 10 rather than 0.
			if(nAreaWidth==0)
			{
				return AreaW_H;
			}
			return nAreaWidth;
		}
	}
	[System.Xml.Serialization.XmlAttribute("AREA_HEIGHT")]
	public int AreaHigth
	{
		set
		{
			nAreaHigth = value;
		}
		get
		{
			// Same rule as AreaWidth: a zero height reads as 10, and any nonzero value is returned
			// as stored.
			if(nAreaHigth==0)
			{
				return AreaW_H;
			}
			return nAreaHigth;
		}
	}
	/// <summary>
	/// The RZLEN attribute fills MapHeight, and RXLEN fills MapWidth.
	/// </summary>
	[System.Xml.Serialization.XmlAttribute("RZLEN")]
	public int MapHeight;
	[System.Xml.Serialization.XmlAttribute("RXLEN")]
	public int MapWidth;

	[System.Xml.Serialization.XmlAttribute("REGIONAI")]
	public int MapType = 0; 

	[System.Xml.Serialization.XmlAttribute("LIFETIME")]
	public int MapLifeTime =0;

	[System.Xml.Serialization.XmlAttribute("SECURITY")]
	public int MapSecurity = 0;

	[System.Xml.Serialization.XmlAttribute("IsShow")]
	public int IsShow = 0;

	[System.Xml.Serialization.XmlAttribute("IsShowNum")]
	public int IsShowNum = 0;
	
	[System.Xml.Serialization.XmlAttribute("bAutoFindWay")]
	public int bAutoFindWay = 0;

	[System.Xml.Serialization.XmlAttribute("bShowTarget")]
	public int bShowTarget = 0;
}
