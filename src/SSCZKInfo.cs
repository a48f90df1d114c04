/*
 * XmlSerializer shapes for an add-count table: a canAddMaxCount cap plus one SSAddCount per count
 * element, each giving a goods index, current and needed numbers, an icon name and a description
 * id.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SSCZKInfo
{
    [XmlElement("count")]
    public List<SSAddCount> addCounts = new List<SSAddCount>();

    [XmlAttribute("canAddMaxCount")]
    public int maxAddNum;
}

[Serializable]
public class SSAddCount
{
    [XmlAttribute("id")]    
    public int id;
    [XmlAttribute("curSSNum")]
    public int curNum;
    [XmlAttribute("goodsIndex")]
    public int goodID;
    [XmlAttribute("name")]
    public string name;
    [XmlAttribute("needCount")]
    public int needNum;
    [XmlAttribute("iconName")]
    public string IconName;
	[XmlAttribute("descID")]
	public int descID;
}
