/*
 * Recruitment table loaded by XmlSerializer under a "Root" element, with one TeamTargetInfo per
 * "Recruit" child. XMLTeam answers three first-match lookups over that list: by player level, by
 * Type, and by room index. TeamTargetInfo builds the level bounds and description text shown for
 * one entry. It reads the main player's level, system level limits, localized strings and the
 * current map from singletons, so those must be ready before its methods run.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[XmlRoot("Root")]
public class XMLTeam : ScriptableObject
{
    [XmlAttribute("MinLevelSys")]
    public int MinLevelSys = 0;

    [XmlAttribute("MaxLevelSys")]
    public int MaxLevelSys = 0;

    [XmlElement("Recruit")]
    public List<TeamTargetInfo> teamTInfoList = new List<TeamTargetInfo>();

    //根据等级选出符合条件的可显示列表
    public List<TeamTargetInfo> TeamInfoByLv(int lv)
    {
        // A new list on each call, so callers can change it freely; it is empty when no entry
        // fits.
        List<TeamTargetInfo> returnTList = new List<TeamTargetInfo>();
        for (int i = 0; i < teamTInfoList.Count; i++)
        {
            // Both bounds are inclusive: with limits 30–40, levels 30 and 40 are kept and 41 is
            // not.
            if (lv >= teamTInfoList[i].LevelMinLimit && lv <= teamTInfoList[i].LevelMaxLimit)
            { returnTList.Add(teamTInfoList[i]); }
        }
        return returnTList;
    }
    //根据类型来获得
    public TeamTargetInfo TeamInfoByType(int type)
    {
        // Returns the first entry with this Type, so a later duplicate Type is never reached.
        for (int i = 0; i < teamTInfoList.Count; i++)
        {
            if (type == teamTInfoList[i].Type)
            { return teamTInfoList[i]; }
        }
        // The miss is logged only when LOG.LogError is set; null is returned either way.
        if (LOG.LogError) Debug.LogError("未在team配置表里找到这个副本相关信息，type：" + type);
        return null;
    }
    //根据RoomIndex来获得
    public TeamTargetInfo TeamInfoByRoomIndex(int RoomIndex)
    {
        for (int i = 0; i < teamTInfoList.Count; i++)
        {
            // An entry's own RoomIndex is checked before its nested roomIndex list. An entry with
            // no RoomIndex attribute keeps 0, so a query for 0 matches it.
            if (RoomIndex == teamTInfoList[i].RoomIndex)
            {
                return teamTInfoList[i];
            }
            for (int j = 0; j < teamTInfoList[i].roomIndexList.Count; j++)
            {
                if (RoomIndex == teamTInfoList[i].roomIndexList[j].Index)
                {
                    return teamTInfoList[i];
                }
            }
        }

        // Unlike TeamInfoByType, a miss here is not logged.
        return null;
    }
}

[System.Serializable]
[XmlRoot("Recruit")]
public class TeamTargetInfo
{
    [XmlAttribute("Type")]
    public int Type = 0;

    [XmlAttribute("LevelMinLimit")]
    public int LevelMinLimit = 0;

    [XmlAttribute("LevelMaxLimit")]
    public int LevelMaxLimit = 0;

    //推荐等级低差
    [XmlAttribute("MinRecoDelta")]
    public int MinRecoDelta = 0;

    //推荐等级高差
    [XmlAttribute("MaxRecoDelta")]
    public int MaxRecoDelta = 0;

    [XmlAttribute("DesID")]
    public int DesID = 0;

    [XmlAttribute("DesType")]
    public int DesType = 0;

    //自动通过
    [XmlAttribute("AutoAgree")]
    public int AutoAgree = 0;

    //自动匹配
    [XmlAttribute("AutoMatch")]
    public int AutoMatch = 0;

    [XmlAttribute("bRoomInto")]
    public int bRoomInto = 0;

    [XmlAttribute("RoomIndex")]
    public int RoomIndex = 0;

    /// <summary>
    /// The XML attribute is lowercase "lasttime"; the field name can change but the attribute
    /// string must match the data.
    /// </summary>
    [XmlAttribute("lasttime")]
    public int LastTime = 0;

    [XmlAttribute("limitDes")]
    public int limitDes = 0;

    [XmlAttribute("ActiveID")]
    public int ActiveID = 0;

    [XmlElement("Times")]
    public Times time = new Times();

    /// <summary>
    /// Extra room indexes that TeamInfoByRoomIndex also accepts for this entry.
    /// </summary>
    [XmlElement("roomIndex")]
    public List<roomIndexList> roomIndexList = new List<roomIndexList>();

    public int CurrTeamMinLv()
    {
        // A zero delta means a fixed lower bound taken from the table rather than one relative to
        // the player.
        if (MinRecoDelta == 0)
            return LevelMinLimit;
        int lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        // Player level minus the delta, raised to the team system minimum: at level 50 with delta
        // 10 and minimum 20 the result is 40, and at level 25 it is 15, raised to 20.
        if (lv - MinRecoDelta < UnitySingleton<DataManager>.Instance.GetTeamSysMinLv())
            return UnitySingleton<DataManager>.Instance.GetTeamSysMinLv();
        else
            return lv - MinRecoDelta;

    }

    public int CurrTeamMaxLv()
    {
        // A zero delta falls back to the fixed LevelMaxLimit.
        if (MaxRecoDelta == 0)
            return LevelMaxLimit;
        int lv = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        // Player level plus the delta, capped at the team system maximum: at level 50 with delta
        // 10 and maximum 55, 60 is capped to 55.
        if (lv + MaxRecoDelta > UnitySingleton<DataManager>.Instance.GetTeamSysMaxLv())
            return UnitySingleton<DataManager>.Instance.GetTeamSysMaxLv();
        else
            return lv + MaxRecoDelta;
    }

	//获取任务描述不带等级限制
	public string InfoDesnoSp()
	{
		// Types 0 and 1 both show only the localized name of the current map, ignoring DesID.
		if( Type <=1 )
		{
			return string.Format(UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)SceneManager.CurMapID)));
		}
		string returnStr = UnitySingleton<DataManager>.Instance.GetString(DesID);
		string LvDes = string.Empty;
		// When DesType is nonzero, the level text from string 530631 is appended directly to the
		// description with no separator.
		if( DesType != 0)
		{
			LvDes =  string.Format(UnitySingleton<DataManager>.Instance.GetString(530631),Helper.SupremeLvOtherNum((uint)LevelMinLimit));
			return returnStr+LvDes;
		}
		return returnStr;
	}

	//获取任务描述
	public string InfoDes()
	{
		// Type 0 gets a fixed string instead of any per-entry text.
		if( Type == 0)
		{
			return UnitySingleton<DataManager>.Instance.GetString(530632);
		}
		// Type 1 puts string 530638 on the first line and the current map name on the second.
		if( Type ==1 )
		{
			return string.Format("{0}\n{1}",UnitySingleton<DataManager>.Instance.GetString(530638),UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName((int)SceneManager.CurMapID)));
		}
		string returnStr = UnitySingleton<DataManager>.Instance.GetString(DesID);
		string LvDes = string.Empty;
		if( DesType != 0)
		{
			LvDes =  string.Format(UnitySingleton<DataManager>.Instance.GetString(530631),Helper.SupremeLvOtherNum((uint)LevelMinLimit));
			// Unlike InfoDesnoSp, the level text goes on its own line.
			return string.Format("{0}\n{1}",returnStr,LvDes);
		}
		return returnStr;
	}

    public string InfoLvDes()
    {
        // Both limits go through the same level conversion and are shown as "(min-max)".
        return string.Format("({0}-{1})", Helper.SupremeLvOtherNum((uint)LevelMinLimit), Helper.SupremeLvOtherNum((uint)LevelMaxLimit));
    }
}
