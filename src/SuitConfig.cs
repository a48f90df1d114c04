/*
 * XML-mapped data for suit entries: each SuitInfo takes its ids, type and MaxSuitCount from
 * attributes and holds groups of properties. Each group pairs a Count attribute with the
 * PropertyBase entries that come with it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Xml.Serialization;

[System.Serializable]
public class SuitInfo
{
    [System.Xml.Serialization.XmlAttribute("ID")]
    public int ID;

    [System.Xml.Serialization.XmlAttribute("BaseTYPE")]
    public int BaseTYPE;

    [System.Xml.Serialization.XmlAttribute("SuitType")]
    public int SuitType;

    [System.Xml.Serialization.XmlAttribute("NameIndex")]
    public int NameIndex = 0;

    [System.Xml.Serialization.XmlAttribute("MaxSuitCount")]
    public int MaxSuitCount;

    /// <summary>
    /// Filled from every "List" child element in document order; stays an empty list when none are
    /// present.
    /// </summary>
    [System.Xml.Serialization.XmlElement("List")]
    public List<SuitCollectInfoList> scil = new List<SuitCollectInfoList>();
}

[System.Serializable]
public class SuitCollectInfoList
{
    [System.Xml.Serialization.XmlAttribute("Count")]
    public int Count;

    [System.Xml.Serialization.XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
}
