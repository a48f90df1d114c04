#region Header
/** 
 *  描述：RecommandPointConfig配置文件
 *  版本：2013年10月15日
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
/// 职业属性推荐配置
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class RecommandPointConfig : ScriptableObject
{
    [XmlAttribute("TJZS")]
    public string strZS;

    [XmlAttribute("TJGS")]
    public string strGS;

    [XmlAttribute("TJFS")]
    public string strFS;

    /// <summary>
    /// Each RePoint element gives one recommended point allocation, carrying Index, Occ and level
    /// attributes.
    /// </summary>
    [XmlElement("RePoint")]
    public List<RecommandPointInfo> rpi = new List<RecommandPointInfo>();
}

[Serializable]
public class RecommandPointInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("Occ")]
    public int Occ;

    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("strength")]
    public int strength;

    [XmlAttribute("agile")]
    public int agile;

    [XmlAttribute("physique")]
    public int physique;

    [XmlAttribute("intelligence")]
    public int intelligence;

    /// <summary>
    /// Zeroes the four stats, so an element missing any of those attributes keeps 0 for it.
    /// </summary>
    public RecommandPointInfo()
    {
        strength = 0;
        agile = 0;
        physique = 0;
        intelligence = 0;
    }

    /// <summary>
    /// Returns a new four-element array on each call, in a fixed order: 0 strength, 1 agile, 2
    /// physique, 3 intelligence. Writing to the array leaves the fields unchanged.
    /// </summary>
    public int[] GetCommandPoindGroup()
    {
        int[] pv = new int[4];
        pv[0] = strength;
        pv[1] = agile;
        pv[2] = physique;
        pv[3] = intelligence;
        return pv;
    }
}
