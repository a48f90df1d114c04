/*
 * Plain records that XmlSerializer fills from role configuration XML. ActionData, SoundData,
 * ModelData and EffectData each pair a Name attribute with an integer ID that defaults to 0, and
 * IconData does the same through the fields IconID and IconName. RoleSoundData holds an Index
 * attribute plus FS and MS integers. CharacterSet describes one Sex and OccID combination, with
 * its equipment as SimpEquip entries, heads as BaseIntInt entries, a baseMode model name and two
 * weapon numbers.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 玩家动作配置描述
/// </summary>
[Serializable()]
public class ActionData
{
    public ActionData() { }

    [XmlAttributeAttribute("Name")]
    public string Name;
    [XmlAttributeAttribute("ID")]
    public int ID = 0;
}

[Serializable]
public class RoleSoundData
{
    public RoleSoundData() { }
    /// <summary>
    /// Type data's key lable 用于查找对应的type类型
    /// </summary>
    [XmlAttribute("Index")]
    public Int32 SoundIndex;
    [XmlAttribute("FS")]
    public Int32 FS;
    [XmlAttribute("MS")]
    public Int32 MS;
}

[Serializable()]
public class SoundData
{
    public SoundData() { }

    [XmlAttributeAttribute("Name")]
    public string Name;
    [XmlAttributeAttribute("ID")]
    public int ID = 0;
}

/// <summary>
/// 模型配置描述
/// </summary>
[Serializable()]
public class ModelData
{
    public ModelData() { }

    [XmlAttributeAttribute("Name")]
    public string Name;
    [XmlAttributeAttribute("ID")]
    public int ID = 0;
}

[Serializable()]
public class EffectData
{
    public EffectData() { }

    [XmlAttributeAttribute("Name")]
    public string Name;
    [XmlAttributeAttribute("ID")]
    public int ID = 0;
}

/// <summary>
/// 通用图标描述
/// </summary>
[Serializable()]
public class IconData
{
    public IconData() { }

    [XmlAttributeAttribute("ID")]
    public Int32 IconID = 0;
    [XmlAttributeAttribute("Name")]
    public string IconName;
}

[Serializable()]
public class CharacterSet
{
    public CharacterSet() { }

    [XmlAttributeAttribute("Sex")]
    public Int32 Sex = 0;
    [XmlAttributeAttribute("OccID")]
    public Int32 OccID = 0;

    /// <summary>
    /// With XmlElement on a list, each Equip child becomes one entry with no wrapping element, and
    /// the initializer leaves an empty list rather than null when none appear.
    /// </summary>
    [XmlElement("Equip")]
    public List<SimpEquip> Equips = new List<SimpEquip>();  //需要的装备
    [XmlElement("Heads")]
    public List<BaseIntInt> Heads = new List<BaseIntInt>();   //头像

    [XmlAttributeAttribute("baseMode")]
    public  string baseMode;    //创建角色默认性别的模型
    [XmlAttributeAttribute("maxWeapon")]
    public Int32 maxWeapon = 0;
    [XmlAttributeAttribute("baseWeapon")]
    public Int32 baseWeapon = 0;
}

[Serializable()]
public class SimpEquip
{
    public SimpEquip() { }

    [XmlAttributeAttribute("id")]
    public Int32 _id = 0;
    [XmlAttributeAttribute("default")]
    public Int32 _default = 0;
    [XmlAttributeAttribute("max")]
    public Int32 _max = 0;
    [XmlAttributeAttribute("index")]
    public Int32 _index = 0;

    [XmlAttributeAttribute("star_lv")]
    public  int star_lv = 0;
    [XmlAttributeAttribute("suit_lv")]
    public int suit_lv = 0;
};
