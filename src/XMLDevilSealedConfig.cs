/*
 * Configuration for sealed exclusive equipment, deserialized from an XML Root. One FireColor block
 * gives a color for each fire stage. Each Sealed element describes one item: its unlock and top
 * levels, upgrade goods per level, a skill with per-level values, and property tables with
 * per-level values. StageColor keeps the channel values as read and exposes Red, Green, Blue and
 * Alpha divided by 255, the 0-1 range Unity colors use.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using System;
using UnityEngine;
using System.Xml;


/// <summary>
/// 专属装备(封灵)配置类
/// </summary>
[Serializable]
[XmlRoot("Root")]
public class XMLDevilSealedConfig : ScriptableObject
{
    /// <summary>
    /// A single FireColor element, not a list; its StageColor children fill stageColors in file
    /// order.
    /// </summary>
    [XmlElement("FireColor")]
    public FireColor fireColor;

    [XmlElement("Sealed")]
    public List<DevilSealed> SeadledList = new List<DevilSealed>();
}

/// <summary>
/// 火焰阶段颜色
/// </summary>
[Serializable][XmlRoot("FireColor")]
public class FireColor
{
    [XmlElement("StageColor")]
    public List<StageColor> stageColors = new List<StageColor>();
}

/// <summary>
/// 八个阶段的颜色
/// </summary>
[Serializable][XmlRoot("StageColor")]
public class StageColor
{
    [XmlAttribute("FireStage")]
    public int FireStage;
    [XmlAttribute("Red")]
    public float red;
    [XmlAttribute("Green")]
    public float green;
    [XmlAttribute("Blue")]
    public float blue;
    [XmlAttribute("Alpha")]
    public float alpha;

    public float Red
    {
        get
        {
            // Float division by 255 maps a stored 0-255 channel onto 0-1; for example, red 128
            // gives about 0.502. Values outside 0-255 in the file are not clamped, so they produce
            // results outside 0-1.
            return red / 255;
        }
    }
    public float Green
    {
        get
        {
            return green / 255;
        }
    }
    public float Blue
    {
        get
        {
            return blue / 255;
        }
    }
    public float Alpha
    {
        get
        {
            return alpha / 255;
        }
    }
}

/// <summary>
/// 专属装备(封灵)
/// </summary>
[Serializable][XmlRoot("Sealed")]
public class DevilSealed
{
    [XmlAttribute("ID")]
    public UInt32 Id;
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("Sprite")]
    public string Sprite;
    [XmlAttribute("UnlockLevel")]
    public int UnlockLevel;
    [XmlAttribute("TopLevel")]
    public int TopLevel;
    [XmlAttribute("FlameStageLevel")]
    public int FlameStageLevel;
    [XmlAttribute("FlameTopLevel")]
    public int FlameTopLevel;
    [XmlAttribute("EffectID")]
    public int EffectID;
    [XmlAttribute("EffectLevelLimit")]
    public int EffectLevelLimit;

    [XmlElement("UpgradeGoods")]
    public SealedUpGrade SealedUpGreade;
    [XmlElement("SealedSkill")]
    public SealedSkill SealedSkill;

    [XmlElement("Property")]
    public List<SealedProperty> SealedProperties;
}

//升级所需物品
[Serializable][XmlRoot("UpgradeGoods")]
public class SealedUpGrade
{
    /// <summary>
    /// One Goods row per Level, each pairing a GoodsIndex with a Cost and an Icon name.
    /// </summary>
    [XmlElement("Goods")]
    public List<SealedUpgradeGoods> GoodsList = new List<SealedUpgradeGoods>();
}

//升级所需物品
[Serializable][XmlRoot("Goods")]
public class SealedUpgradeGoods
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Icon")]
    public string Icon;
    [XmlAttribute("Cost")]
    public int Cost;
    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex;
}

//技能
[Serializable][XmlRoot("SealedSkill")]
public class SealedSkill
{
    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("IconName")]
    public string IconName;
    [XmlAttribute("UnlockLevel")]
    public int UnlockLevel;
    [XmlAttribute("TopLevel")]
    public int TopLevel;
    [XmlAttribute("UpgradeCondition")]
    public int UpgradeCondition;
    [XmlAttribute("DescIndex")]
    public int DescIndex;
    [XmlAttribute("OpenConditionDesc")]
    public int OpenConditionDesc;

    /// <summary>
    /// SkillLevel rows pair a Level with a Value, the same shape as the Prop rows under each
    /// SealedProperty.
    /// </summary>
    [XmlElement("SkillLevel")]
    public List<SkillLevel> SkillLevelList = new List<SkillLevel>();
}

//技能等级
[Serializable][XmlRoot("SkillLevel")]
public class SkillLevel
{
    [XmlAttribute("Level")]
    public int Level;

    [XmlAttribute("Value")]
    public int Value;
}

//增加属性
[Serializable][XmlRoot("Property")]
public class SealedProperty
{
    [XmlAttribute("PropIndex")]
    public int PropIndex;
    [XmlAttribute("NameIndex")]
    public int NameIndex;

    /// <summary>
    /// Each Property groups its per-level Prop rows under one PropIndex and NameIndex.
    /// </summary>
    [XmlElement("Prop")]
    public List<Prop> PropList = new List<Prop>();
}

//等级所对应的属性数值
[Serializable][XmlRoot("Prop")]
public class Prop
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("Value")]
    public int Value;
}
