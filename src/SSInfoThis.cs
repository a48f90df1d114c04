/*
 * XmlSerializer shapes for a creature entry: name and texture references, three stat values, grade
 * and character type, plus repeated color elements for per-slot equip rules and SkillPRO elements
 * for skill rows.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

[Serializable]
public class SSInfoThis 
{
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("nameLanID")]
	public int nameID;
	[XmlAttribute("iconName")]
	public string iconName;
	[XmlAttribute("TextureName")]
	public string texName;

    /// <summary>
    /// The value1 to value3 attributes map onto atk, def and hp purely by position.
    /// </summary>
    [XmlAttribute("value1")]
	public int atk;
    [XmlAttribute("value2")]
	public int def;
	[XmlAttribute("value3")]
	public int hp;
	[XmlAttribute("grade")]
	public int grade;
	[XmlAttribute("characterType")]
	public int characterType;
	/// <summary>
	/// Each color element becomes one SSCanEqQuality, told apart by its pos attribute; an entry
	/// with no color elements keeps an empty list.
	/// </summary>
	[XmlElementAttribute("color")]
	public List<SSCanEqQuality> dQualistyList = new List<SSCanEqQuality>();
	
	[XmlElementAttribute("SkillPRO")]
	public List<SSskillInfos> skillInfos = new List<SSskillInfos>();
}

[Serializable]
public class SSCanEqQuality
{
	[XmlAttribute("pos")]
	public int pos;
	[XmlAttribute("limit")]
	public int limit;
	[XmlAttribute("NoGoodId")]
	public int noGoodId;
	[XmlAttribute("msgIndex")]
	public int msgIndex;
}

[Serializable]
public class SSskillInfos
{
	[XmlAttribute("id")]
	public int id;
	[XmlAttribute("skillnameID")]
	public int skillLanID;
	[XmlAttribute("skillIcon")]
	public string skillIcon;
	[XmlAttribute("level")]
	public int skillLv;
	[XmlAttribute("SkillDesc")]
	public int skillDescID;
	[XmlAttribute("SkillHelpDesc")]
	public int skillHelpDesc;
}
