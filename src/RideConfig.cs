#region Header
/* * 
 *  描述：RideConfig数据结构
 *  版本：2013年12月25日
*/

#region Using Directives
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
using System.Text;

#endregion
#endregion

/// <summary>
/// 坐骑配置
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class RideConfig : ScriptableObject
{
    /// <summary>
    /// RideInfo elements, one per ride level, searched by Level in the lookups below.
    /// </summary>
    [XmlElement("RideInfo")]
    public List<RideLevelInfo> rideLevelList = new List<RideLevelInfo>();

    /// <summary>
    /// Filled from RideModel elements and searched by Rank in GetRideModelInfo. rideIllusionList
    /// below is filled from RideFashion elements and searched by FashionID; the two lists share the
    /// RideIllsionInfo type.
    /// </summary>
    [XmlElement("RideModel")]
    public List<RideIllsionInfo> rideFashionList = new List<RideIllsionInfo>();

    [XmlElement("RideFashion")]
    public List<RideIllsionInfo> rideIllusionList = new List<RideIllsionInfo>();

    /// <summary>
    /// RideSoul elements, searched by SoulID in GetRideSoulInfo.
    /// </summary>
    [XmlElement("RideSoul")]
    public List<RideGenieSoul> rideISoul = new List<RideGenieSoul>();

    /// <summary>
    /// Returns the first entry whose Level equals level. When none does, it logs an error if
    /// LOG.LogError is set and returns null, so callers must check the result.
    /// </summary>
    public RideLevelInfo GetRideLevelInfo(uint level)
    {
        for (int i = 0; i < rideLevelList.Count; i++)
        {
            if (rideLevelList[i].Level == level)
                return rideLevelList[i];
        }

        if (LOG.LogError)
            UnityEngine.Debug.LogError("没有找到Level为" + level + "坐骑信息");

        return null;
    }

    /// <summary>
    /// Searches by SoulID the same way but returns null without logging.
    /// </summary>
    public RideGenieSoul GetRideSoulInfo(uint soulID)
    {
        for (int i = 0; i < rideISoul.Count; i++)
        {
            if (rideISoul[i].SoulID == soulID)
                return rideISoul[i];
        }
        return null;
    }

    /// <summary>
    /// Matches the argument against Rank, not FashionID. Returns the first model entry of that
    /// rank, or null without logging.
    /// </summary>
    public RideIllsionInfo GetRideModelInfo(uint IllID)
    {
        for (int i = 0; i < rideFashionList.Count; i++)
        {
            if (rideFashionList[i].Rank == IllID)
                return rideFashionList[i];
        }
        return null;
    }

    /// <summary>
    /// Searches the RideFashion entries by FashionID. A miss is logged as in GetRideLevelInfo and
    /// returns null.
    /// </summary>
    public RideIllsionInfo GetRideIllusionInfo(uint IllID)
    {
        for (int i = 0; i < rideIllusionList.Count; i++)
        {
            if (rideIllusionList[i].FashionID == IllID)
                return rideIllusionList[i];
        }

        if (LOG.LogError)
            UnityEngine.Debug.LogError("没有找到Illusion为" + IllID + "坐骑信息");
        return null;
    }

    /// <summary>
    /// return 对应等级的阶数
    /// </summary>
    /// <param name="lv"></param>
    /// <returns></returns>
    public int GetCurRideRankByLevel(int lv)
    {
        // C# widens both the int lv and the uint Level to long for the comparison, so a negative
        // lv never matches. It then falls through to the logged miss and returns rank 0.
        for (int i = 0; i < rideLevelList.Count; i++)
        {
            if (rideLevelList[i].Level == lv)
                return rideLevelList[i].Rank;
        }
        if (LOG.LogError)
            UnityEngine.Debug.LogError("没有找到Level为" + lv + "坐骑信息");
        return 0;
    }

    /// <summary>
    /// For the first matching Level, formats string 531115 from DataManager with Rank as argument 0
    /// and SLevel as argument 1. An unknown level yields an empty string without logging.
    /// </summary>
    public string GetRideRankSlvBylv(uint level)
    {
        for (int i = 0; i < rideLevelList.Count; i++)
        {
            if (rideLevelList[i].Level == level)
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(531115), rideLevelList[i].Rank, rideLevelList[i].SLevel);
        }
        return string.Empty;
    }
}

/// <summary>
/// One ride level: Rank and SLevel, a material id and count in Stuffid and StuffCount, and the
/// Property entries read by getProValueByIndex.
/// </summary>
[Serializable]
public class RideLevelInfo
{
    [XmlAttribute("Level")]
    public uint Level;

    [XmlAttribute("SLevel")]
    public uint SLevel;

    [XmlAttribute("Rank")]
    public int Rank;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("MaxPoint")]
    public int MaxPoint;

    [XmlAttribute("UpRankLv")]
    public int UpRankLv;

    [XmlAttribute("Stuffid")]
    public int Stuffid;

    [XmlAttribute("StuffCount")]
    public int StuffCount;

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// Returns the Value of the first Property whose Type equals index, or 0 when none does, so a
    /// missing property and a zero value look the same. The other getProValueByIndex helpers below
    /// work the same way.
    /// </summary>
    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == index)
                return proList[i].Value;
        }
        return 0;
    }
}

/// <summary>
/// One ride appearance. Its RideInfo children are per-level entries found by
/// GetIllusionLevelInfoByLevel, and its Property children are read by getProValueByIndex.
/// </summary>
[Serializable]
public class RideIllsionInfo
{
    [XmlAttribute("FashionID")]
    public uint FashionID;

    [XmlAttribute("UnLockType")]
    public int UnLockType;

    [XmlAttribute("UnLockGoodsID")]
    public int UnLockGoodsID;

    [XmlAttribute("UnLockPreID")]
    public uint UnLockPreID;

    [XmlAttribute("UnLockPreLv")]
    public int UnLockPreLv;

    [XmlAttribute("UnLockGoodsNum")]
    public int UnLockGoodsNum;

    [XmlAttribute("Rank")]
    public int Rank;

    [XmlAttribute("GetRank")]
    public int GetRank;

    [XmlAttribute("GetLv")]
    public int GetLv;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("UnLockTip")]
    public int UnLockTip;

    [XmlAttribute("ModelID")]
    public int ModelID;

    [XmlAttribute("RideRunActionID")]
    public int RideRunActionID;

    [XmlAttribute("RideStandActionID")]
    public int RideStandActionID;

    [XmlAttribute("ModelScale")]
    public float ModelScale;

    [XmlAttribute("RideNamePosY")]
    public float RideNamePosY;

    [XmlAttribute("ModelPosY")]
    public float ModelPosY;

    [XmlAttribute("DevilSealedEffectScale")]
    public string DevilSealedEffectScale;

    [XmlElement("RideInfo")]
    public List<RideIllusionLevelInfo> levelInfo = new List<RideIllusionLevelInfo>();

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// Returns the first levelInfo entry whose Level equals lv, or null.
    /// </summary>
    public RideIllusionLevelInfo GetIllusionLevelInfoByLevel(uint lv)
    {
        for (int i = 0; i < levelInfo.Count; i++)
        {
            if (levelInfo[i].Level == lv)
                return levelInfo[i];
        }
        return null;
    }

    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == index)
                return proList[i].Value;
        }
        return 0;
    }
}

[Serializable]
public class RideIllusionLevelInfo
{
    [XmlAttribute("Level")]
    public uint Level;

    /// <summary>
    /// Filled from the MaxPoint attribute, the same attribute name that RideLevelInfo maps to its
    /// MaxPoint field.
    /// </summary>
    [XmlAttribute("MaxPoint")]
    public uint UpExp;

    [XmlAttribute("Stuffid")]
    public int Stuffid;

    [XmlAttribute("StuffCount")]
    public int StuffCount;

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == index)
                return proList[i].Value;
        }
        return 0;
    }
}

[Serializable]
public class RideGenieSoul
{
    [XmlAttribute("SoulID")]
    public uint SoulID;

    [XmlAttribute("Stuffid")]
    public int Stuffid;

    /// <summary>
    /// The XML names differ from the field names here: NeedRank fills NeedRideRank and UnLockPreID
    /// fills NeedGenieEvoID. The attribute names, not the field names, must match the data.
    /// </summary>
    [XmlAttribute("NeedRank")]
    public int NeedRideRank;

    [XmlAttribute("UnLockPreID")]
    public uint NeedGenieEvoID;

    [XmlAttribute("StuffCount")]
    public int StuffCount;

    [XmlAttribute("MaxUseNum")]
    public int MaxUseNum;

    [XmlAttribute("RankRadio")]
    public float rankRadio;

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    public int getProValueByIndex(int index)
    {
        for (int i = 0; i < proList.Count; i++)
        {
            if (proList[i].Type == index)
                return proList[i].Value;
        }
        return 0;
    }
}


/// <summary>
/// Runtime state for one illusion with no XML mapping. The constructor starts the ID, experience
/// and level at 0.
/// </summary>
public class ServerRideIllusion
{
    public uint IllusionID;
    public uint CurExp;
    public uint CurLevel;

    public ServerRideIllusion()
    {
        IllusionID = 0;
        CurExp = 0;
        CurLevel = 0;
    }
}


/// <summary>
/// Runtime ride state with ID, rank, star and curpoint all starting at 0. Like ServerRideIllusion,
/// it has no XML mapping.
/// </summary>
public class MyRideInfo
{
    public uint ID;
    public int rank;
    public int star;
    public int curpoint;

    public MyRideInfo()
    {
        ID = 0;
        rank = 0;
        star = 0;
        curpoint = 0;
    }
}
