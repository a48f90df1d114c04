/*
 * XmlSerializer shapes for the stigmata system: ShengHenConfig is a ScriptableObject root whose
 * four child elements hold the level table, the stair-and-star table, the skill table and the
 * material decompose table. Each table is a plain list of rows with no lookup helpers, so callers
 * scan the lists themselves. ServerSHSkillInfo is a separate runtime pair of skill id and level
 * that is not mapped to XML.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;

/// <summary>
///   对应 StigmataLevelInfo.xml  // 圣痕总等级信息表
/// </summary>
[Serializable]
[XmlRoot("StigmataLevelInfo")]
public class SHLvConfig
{
	/// <summary>
	/// MaxLevel is read as given and is not checked against the number of List rows.
	/// </summary>
	[XmlAttribute("MaxLevel")]
	public int maxLevel;

	[XmlElement("List")]
	public List<LevelInfos> LvInfo = new List<LevelInfos>();
}

[Serializable]
public class LevelInfos
{
	[XmlAttribute("Level")]
	public int lv;
	/// <summary>
	/// NeedExp is ulong, so values beyond int range still parse, while a negative value makes
	/// deserialization fail.
	/// </summary>
	[XmlAttribute("NeedExp")]
	public ulong NExp;
	[XmlAttribute("ExpFactor")]
	public int expF;
	[XmlAttribute("StoreHp")]
	public int SHp;
}

/// <summary>
/// 对应 StairsStarList.xml // 圣痕状态属性表
/// </summary>
[Serializable]
[XmlRoot("StairsStarList")]
public class StarConfig
{
	/// <summary>
	/// MaxSeq is stored as read and is not tied to the count of StairsStarInfo rows.
	/// </summary>
	[XmlAttribute("MaxSeq")]
	public int maxID;

	[XmlElement("StairsStarInfo")]
	public List<StarInfos> starInfo = new List<StarInfos>();
}

[Serializable]
public class StarInfos
{
	[XmlAttribute("Seq")]
	public int id;
	[XmlAttribute("Stairs")]
	public int stairs;
	[XmlAttribute("StarLevel")]
	public int starLv;
	[XmlAttribute("NeedStigmataLevel")]
	public int needLv;
	[XmlAttribute("NeedExp")]
	public ulong needExp;
    [XmlAttribute("ModelID")]
    public int modelID;
    /// <summary>
    /// UIModelScale and ModelPosY parse as float, so fractional values are accepted.
    /// </summary>
    [XmlAttribute("UIModelScale")]
    public float modelScale;
    [XmlAttribute("ModelPosY")]
    public float modelPosY;
	[XmlElement("Property")]
	public List<ShengHenPro> SHProInfo = new List<ShengHenPro>();
}
	
[Serializable]
public class ShengHenPro
{
	[XmlAttribute("Type")]
	public int type;
	[XmlAttribute("Value")]
	public int value;
}

/// <summary>
/// 对应 StigmataSkillList.xml 圣痕技能信息表
/// </summary>
[Serializable]
[XmlRoot("SkillList")]
public class SHSkillConfig
{
	[XmlElement("SkillInfo")]
	public List<SHSkillInfo> skillInfo = new List<SHSkillInfo>();
}

[Serializable]
public class SHSkillInfo
{
	[XmlAttribute("ID")]
	public int id;
	[XmlAttribute("MaxLevel")]
	public int maxlv;
	[XmlAttribute("IconName")]
	public string iconName;
	[XmlAttribute("nameID")]
	public int nameID;
	/// <summary>
	/// One LevelInfo element per skill level; the separate MaxLevel attribute is not checked
	/// against this list's count.
	/// </summary>
	[XmlElement("LevelInfo")]
	public List<SkillLvInfo> SLInfo = new List<SkillLvInfo>();
}

[Serializable]
public class SkillLvInfo
{
	[XmlAttribute("Level")]
	public int lv;
	[XmlAttribute("NeedStigmataLevel")]
	public int lvLimit;
	[XmlAttribute("StuffIndex")]
	public int goodId;
	[XmlAttribute("StuffCount")]
	public int  needNum;
	[XmlAttribute("State")]
	public int stateID;
	[XmlAttribute("EffectType")]
	public int type;
	[XmlAttribute("Param1")]
	public int value;
	[XmlAttribute("BookIcon")]
	public string bookIcon;
	[XmlAttribute("QualityIcon")]
	public string QIcon;
}



/// <summary>
/// 对应 DustDecomposeList.xml 圣痕材料分解表
/// </summary>
[Serializable]
[XmlRoot("DustDecomposeList")]
public class SHFenJieConfig
{
	[XmlElement("DustDecompose")]
	public List<SHCaiLiaoInfo> SHFJCaiLiaoInfo = new List<SHCaiLiaoInfo>();
}

[Serializable]
public class SHCaiLiaoInfo
{
	[XmlAttribute("Index")]
	public int id;
	[XmlAttribute("GoodsIndex")]
	public int gdIndex;
	[XmlAttribute("BookIcon")]
	public string bookIcon;
	[XmlAttribute("BaseExp")]
	public int exp;
}

/// <summary>
///  对应 StigmataConfig.xml 圣痕系统配置表
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class ShengHenConfig : UnityEngine.ScriptableObject
{
	/// <summary>
	/// Each section starts non-null, so a file that omits one yields an empty table rather than
	/// null.
	/// </summary>
	[XmlElement("StigmataLevelInfo")]
	public SHLvConfig shLvCf = new SHLvConfig();
	[XmlElement("StairsStarList")]
	public StarConfig starCf = new StarConfig();
	[XmlElement("SkillList")]
	public SHSkillConfig skillCf = new SHSkillConfig();
	[XmlElement("DustDecomposeList")]
	public SHFenJieConfig shFJInfo = new SHFenJieConfig();
}

/// <summary>
/// Not mapped to XML; it only carries a skill id and level set by code.
/// </summary>
public class ServerSHSkillInfo
{
	public int skillID;
	public int skillLv;
}
