/*
 * Maps the polish/recast XML config onto a ScriptableObject. The root holds the cost block,
 * quality ratio list, unlock positions and base property groups, and the cost block nests
 * lock-count costs and their upgrade items. Dispose flattens the grouped properties into one list.
 * The lookup methods do linear searches by lock count and then by type.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("Root")]
public class GoodSpolish : ScriptableObject
{
    [XmlElement("Cost")]
    public GoodRecastCostInfo grci = new GoodRecastCostInfo();
    [XmlElement("PropList")]
    public List<GoodRecastQualityInfo> grqi = new List<GoodRecastQualityInfo>();
    [XmlElement("Polish")]
    public List<RecastPosInfo> rpi = new List<RecastPosInfo>();
    [XmlElement("Base")]
    public List<RecastPB> rpb = new List<RecastPB>();

    public List<RecastProperty> proList = new List<RecastProperty>();
    /// <summary>
    /// Needs rpb to be non-null. It appends every property of every group in order to proList, then
    /// sets rpb to null, so afterwards the properties are read only through proList.
    /// </summary>
    public void Dispose()
    {
        proList.Clear();
        for (int i = 0; i < rpb.Count; i ++)
        {
            for (int j = 0; j < rpb[i].proList.Count; j ++)
            {
                proList.Add(rpb[i].proList[j]);
            }
        }
        rpb = null;
    }
}

[Serializable]
public class GoodRecastCostInfo
{
    [XmlAttribute("StuffID")]
    public int StuffID = 0;
    [XmlAttribute("FreeCount")]
    public int FreeCount = 0;
    [XmlAttribute("FreeCountVar")]
    public string FreeCountVar;
    [XmlAttribute("OpenGemCost")]
    public int OpenGemCost = 0;
    [XmlElement("List")]
    public List<GRecastLockCost> grlc = new List<GRecastLockCost>();

    /// <summary>
    /// Returns StuffCount from the first entry whose LockNum matches, or 0 when none does.
    /// </summary>
    public int GetRecastLockCostStuffNum(int lockNum)
    {
        for (int i = 0; i < grlc.Count; i ++)
        {
            if(grlc[i].LockNum == lockNum)
            {
                return grlc[i].StuffCount;
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first entry matching lockNum, or null.
    /// </summary>
    public GRecastLockCost GetRecastLockCost(int lockNum)
    {
        for (int i = 0; i < grlc.Count; i++)
        {
            if (grlc[i].LockNum == lockNum)
            {
                return grlc[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the upgrade list of the first entry matching lockNum, or null when the lock count is
    /// absent.
    /// </summary>
    public List<GRecastUpG> GetUpGoodsListByLockN(int lockNum)
    {
        for (int i = 0; i < grlc.Count; i++)
        {
            if (grlc[i].LockNum == lockNum)
            {
                return grlc[i].upList;
            }
        }
        return null;
    }

    /// <summary>
    /// Despite its name, it returns a single entry, searching only the first matching lock count.
    /// It returns null when either the lock count or the type is not found.
    /// </summary>
    public GRecastUpG GetUpGoodsListByLockN(int lockNum,int useType)
    {
        for (int i = 0; i < grlc.Count; i ++)
        {
            if (grlc[i].LockNum == lockNum)
            {
                return grlc[i].GetUpGoodByType(useType);
            }
        }
        return null;
    }
}

[Serializable]
public class GRecastLockCost
{
    [XmlAttribute("LockNum")]
    public int LockNum = 0;
    [XmlAttribute("StuffCount")]
    public int StuffCount = 0;
    [XmlAttribute("GemCost")]
    public int GemCost = 0;
    [XmlElement("UpGoods")]
    public List<GRecastUpG> upList = new List<GRecastUpG>();

    /// <summary>
    /// Linear search that returns the first entry with this UpType, or null.
    /// </summary>
    public GRecastUpG GetUpGoodByType(int type)
    {
        for (int i = 0; i < upList.Count; i ++)
        {
            if (upList[i].UpType == type)
            {
                return upList[i];
            }
        }
        return null;
    }
}

[Serializable]
public class GRecastUpG
{
    [XmlAttribute("UpType")]
    public int UpType = 0;
    [XmlAttribute("stuffID")]
    public int stuffID= 0;
    [XmlAttribute("UpTip")]
    public int UpTip = 0;
    [XmlAttribute("FunTip")]
    public int FunTip = 0;
    [XmlAttribute("stuffCount")]
    public int stuffCount = 0;
}

[Serializable]
public class GoodRecastQualityInfo
{
    [XmlAttribute("Quality")]
    public int Quality = 0;
    [XmlAttribute("MinRatio")]
    public int MinRatio = 0;
    [XmlAttribute("MaxRatio")]
    public int MaxRatio = 0;
}

[Serializable]
public class RecastPosInfo
{
    [XmlAttribute("Pos")]
    public int Pos = 0;
    [XmlAttribute("OpenLv")]
    public int OpenLv = 0;
}

[Serializable]
public class RecastPB
{
    [XmlAttribute("Index")]
    public int Index = 0;
    [XmlElement("Property")]
    public List<RecastProperty> proList = new List<RecastProperty>();
}

/// <summary>
/// The XML attribute name matches the field name exactly, so the two must change together.
/// </summary>
[Serializable]
public class RecastProperty
{
    [XmlAttribute("Type")]
    public int Type = 0;
    [XmlAttribute("Value")]
    public int Value = 0;
    [XmlAttribute("MinValue")]
    public int MinValue = 0;
    [XmlAttribute("MaxValue")]
    public int MaxValue = 0;
    [XmlAttribute("Scroe")]
    public int Scroe = 0;
}
