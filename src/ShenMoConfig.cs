#region Header
/** 
 *  描述：ShenMoConfig配置文件
 *  版本：2014年1月15日
*/

#region Using Directives


using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

#endregion
#endregion

/// <summary>
/// 神魔配置
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class ShenMoConfig : ScriptableObject
{
    /// <summary>
    /// One OneShenMo per GodRage element, each holding its per-level data in levels.
    /// </summary>
    [XmlElement("GodRage")]
    public List<OneShenMo> shenMoList = new List<OneShenMo>();
}

[Serializable]
[XmlRoot("GodRage")]
public class OneShenMo
{
    [XmlAttribute("Index")]
    public uint Index;

    [XmlAttribute("NeedFragments")]
    public int NeedFragments;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("FragmentName")]
    public int FragmentName;

    [XmlAttribute("GetWayDesc")]
    public int GetWayDesc;

    [XmlAttribute("ModelID")]
    public int ModelID;

    [XmlAttribute("ModelScale")]
    public float ModelScale;

    /// <summary>
    /// These defaults stand when the attribute is absent from the XML.
    /// </summary>
    [XmlAttribute("ModelPosY")]
    public float ModelPosY = 0;

    [XmlAttribute("MaxStarLv")]
    public int MaxStarLv = 0;

    [XmlAttribute("SkillLockDesc")]
    public int SkillLockDesc;

    [XmlAttribute("MaxBPoint")]
    public int MaxBPoint;

    [XmlAttribute("Quality")]
    public int Quality;

    [XmlAttribute("SkillID")]
    public int SkillID;

    [XmlAttribute("SkillEnableLv")]
    public int SkillEnableLv;

    [XmlAttribute("IconName")]
    public string IconName = string.Empty;

    [XmlAttribute("TextrueName")]
    public string TextrueName = string.Empty;

    [XmlAttribute("NotActiveTextrueName")]
    public string NotActiveTextrueName = string.Empty;

    /// <summary>
    /// Filled from SLevel elements. GetShenMoLevelInfo and GetShenMoFightPower find entries by
    /// their level attribute.
    /// </summary>
    [XmlElement("SLevel")]
    public List<ShenMoLevelInfo> levels = new List<ShenMoLevelInfo>();

    /// <summary>
    /// Uses the first level entry whose level equals sLv, and returns 0 when none does, so an
    /// unknown level contributes no fight power.
    /// </summary>
    public float GetShenMoFightPower(int sLv, int occFightType)
    {
        for (int i = 0; i < levels.Count; ++i)
        {
            if (levels[i].level == sLv)
                return levels[i].GetShenMoFightPower(occFightType);
        }
        return 0;
    }

    /// <summary>
    /// Returns the first entry whose level equals sl, or null.
    /// </summary>
    public ShenMoLevelInfo GetShenMoLevelInfo(int sl)
    {
        for (int i = 0; i < levels.Count; ++i)
        {
            if (levels[i].level == sl)
                return levels[i];
        }
        return null;
    }
}

[Serializable]
[XmlRoot("SLevel")]
public class ShenMoLevelInfo
{
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("NeedLilian")]
    public int NeedLilian;

    [XmlAttribute("NeedGold")]
    public int NeedGold;

    [XmlAttribute("RatioLan")]
    public int RatioLan;

    /// <summary>
    /// Filled from List elements. Each is a PropertyBase whose Type and Value are looked up or
    /// summed below.
    /// </summary>
    [XmlElement("List")]
    public List<PropertyBase> proList = new List<PropertyBase>();

    /// <summary>
    /// Returns the Value of the first property of that type, or 0 when it is absent.
    /// </summary>
    public int GetProValueByType(int type)
    {
        for(int i = 0; i < proList.Count; ++i)
        {
            if (proList[i].Type == type)
                return proList[i].Value;
        }
        return 0;
    }

    /// <summary>
    /// Sums Value times a factor for each property, skipping property types for which DataManager
    /// returns no AddtionCInfo.
    /// </summary>
    public float GetShenMoFightPower(int occFightType)
    {
        float fp = 0;
        for (int i = 0; i < proList.Count; ++i)
        {
            AddtionCInfo addInfo = UnitySingleton<DataManager>.Instance.GetAddtionInfo(proList[i].Type);
            if (addInfo != null)
            {
                // MathType 0 always uses MathFA. A nonzero MathType uses MathFA for Physical,
                // MathFB for Magic, and adds nothing for any other occFightType. For example,
                // Value 100, MathFA 2, MathFB 3 and MathType 1 give 200 for Physical and 300 for
                // Magic.
                if (addInfo.MathType == 0 || occFightType == (int)OccFightType.Physical)
                {
                    fp += (1 * (float)proList[i].Value * addInfo.MathFA);
                }
                else if (addInfo.MathType != 0 && occFightType == (int)OccFightType.Magic)
                {
                    fp += (1 * (float)proList[i].Value * addInfo.MathFB);
                }
            }
        }

        return fp;
    }
}

/// <summary>
/// Runtime record of one activated entry. Only LuckyPoint is set in the constructor; ShenMoID and
/// StarLevel keep their default 0.
/// </summary>
public class ShenMoActiveInfo
{
    public uint ShenMoID;
    public int StarLevel;
    public int LuckyPoint;

    public ShenMoActiveInfo()
    {
        LuckyPoint = 0;
    }
}
