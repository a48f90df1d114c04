/*
 * Describes an intimacy configuration read from XML: a Root holding Level entries, each with a
 * point range and its own Property list, plus Flower entries that give a goods index and an added
 * value. XmlSerializer builds the object tree from the element and attribute names.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[System.Serializable]
[XmlRoot("Root")]
public class XMLIntimacyConfig : ScriptableObject
{
	[XmlElement("Level")]
	public List<IntimacyInfo> intimacyInfoList = new List<IntimacyInfo>();
	[XmlElement("Flower")]
	public List<Flower> flowerList = new List<Flower>();
}

[System.Serializable()]
[XmlRoot("Level")]
public class IntimacyInfo
{
	[XmlAttribute("ID")]
	public int id;
	[XmlAttribute("MinPoint")]
	public int minPoint;
	[XmlAttribute("MaxPoint")]
	public int maxPoint;
	[XmlAttribute("DescId")]
	public int descId;
	[XmlAttribute("Quality")]
	public int quality;
	[XmlAttribute("IconName")]
	public string iconName;
	/// <summary>
	/// XmlElement on a list maps each repeated Property child inside a Level directly to one item,
	/// with no wrapper element.
	/// </summary>
	[XmlElement("Property")]
	public List<IntimacyProp> propertyList = new List<IntimacyProp>();
}

[System.Serializable()]
[XmlRoot("Property")]
public class IntimacyProp
{
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("Name")]
	public string name;
	[XmlAttribute("Value")]
	public int value;
}

[System.Serializable()]
[XmlRoot("Flower")]
public class Flower
{
	[XmlAttribute("ID")]
	public int id;
	[XmlAttribute("GoodsIndex")]
	public int goodsIndex;
	[XmlAttribute("AddValue")]
	public int addValue;
	[XmlAttribute("IconName")]
	public string iconName;
	[XmlAttribute("tipId")]
	public int tipId;
	[XmlAttribute("NotifyEffectID")]
	public int notifyEffectID;
}
