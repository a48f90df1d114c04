/*
 * XmlSerializer shapes for per-position equipment property rows; each EquipLvPro keeps its
 * Property child elements as SSEqQHPro entries holding level, value, AddValue and LevelUpScore.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;


[Serializable]
public class EquipLvPro
{
	[XmlAttribute("Pos")]
	public int pos;
	[XmlAttribute("LanID")]
	public int lanId;
	[XmlAttribute("UpType")]
	public int UpType;
	[XmlElement("Property")]
	public List<SSEqQHPro> SSEqPros = new List<SSEqQHPro>();
}

[Serializable]
public class SSEqQHPro
{
	[XmlAttribute("Level")]
	public int lve;
	[XmlAttribute("Value")]
	public int value;
	[XmlAttribute("AddValue")]
	public int addVlue;
	[XmlAttribute("LevelUpScore")]
	public int lvGrade;
}
