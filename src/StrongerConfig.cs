/*
 * XmlSerializer shapes for a ScriptableObject root whose CBianqiang elements each become a
 * StrongerMenu row with ids, a level gate, icon and text indexes, one GOWAY element and a list of
 * Target elements.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


[Serializable]
[XmlRoot("Root")]
public class StrongerConfig : ScriptableObject 
{
	[XmlElement("CBianqiang")]
	public List<StrongerMenu> strongs = new List<StrongerMenu>(); 
}


[Serializable]
public class StrongerMenu
{
	[XmlAttribute("ID")]
	public int ID;
	[XmlAttribute("ListType")]
	public int ListType;
	[XmlAttribute("StrongType")]
	public int StrongType;
	[XmlAttribute("SortIndex")]
	public int SortIndex;
	[XmlAttribute("IconName")]
	public string IconName;
	[XmlAttribute("Level")]
	public int Level;
	[XmlAttribute("OccLinmit")]
	public int OccLinmit;
	[XmlAttribute("NotOpenIndex")]
	public int NotOpenIndex;
	[XmlAttribute("NoGoodIndex")]
	public int NoGoodIndex;
	[XmlAttribute("NoGoodDesc")]
	public int NoGoodDesc;
	[XmlAttribute("DescID")]
	public int DescID;
	[XmlAttribute("NameIndex")]
	public int NameIndex;
	/// <summary>
	/// Unlike targets, goWay has no initializer, so it stays null when a row has no GOWAY element.
	/// </summary>
	[XmlElement("GOWAY")]
	public GoWayInfo goWay;
	[XmlElement("Target")]
	public List<StrongerTarget> targets = new List<StrongerTarget>();
}
