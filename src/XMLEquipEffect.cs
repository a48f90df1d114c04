/*
 * Equipment glow configuration read from XML. Each Effect entry lists EffectQ levels, and each
 * level gives a level range string, an RGBA rim color, a power, an image name and an effect name.
 * EffectLevel parses its range lazily, on the first InLevelZone call. EffectEquipInfo collects the
 * chosen values: UpdateEffectStar sets the rim color and power, plus the effect name for weapons;
 * UpdateEffectSuit sets the light power and image. The Clear methods reset these parts
 * independently.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;

[XmlRoot("Root")]
public class XMLEquipEffect: ScriptableObject
{
    [XmlElement("Effect")]
    public List<_EffectColorInfo> effect_qianghua = new List<_EffectColorInfo>();

    [XmlElement("ImageList")]
    public List<BaseString> imageList = new List<BaseString>();
}

[Serializable]
public class EquipEffect
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("EffectID")]
    public int EffectID;
}
[Serializable]
public class _EffectColorInfo
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlElement("EffectQ")]
    public List<EffectLevel> Levels = new List<EffectLevel>();
}

[Serializable]
public class EffectLevel
{
    [XmlAttribute("Level")]
    public string level;

    [XmlAttribute("ColorR")]
    public byte colorR;
    [XmlAttribute("ColorG")]
    public byte colorG;
    [XmlAttribute("ColorB")]
    public byte colorB;
    [XmlAttribute("ColorA")]
    public byte colorA;

    [XmlAttribute("Image")]
    public string image;

    [XmlAttribute("Power")]
    public float power;

    [XmlAttribute("Effect")]
    public string effect;

    /// <summary>
    /// -1 in both bounds marks the range as not yet parsed; TrySetLevelZone only parses while both
    /// are still -1.
    /// </summary>
    private int MinLevel = -1;
    private int MaxLevel = -1;

    //是否在当前level区间里
    public bool InLevelZone(int level)
    {
        TrySetLevelZone();
        if (MinLevel <= level && MaxLevel >= level)
            return true;
        return false;
    }
    private void TrySetLevelZone()
    {
        // A Level such as "3,7" sets MinLevel 3 and MaxLevel 7, so InLevelZone(5) is true and
        // InLevelZone(8) is false. A string without exactly one comma leaves both bounds at -1, so
        // only level -1 is in the zone and parsing is tried again on every call. TryParse writes 0
        // on failure, so an unparsable part becomes 0.
        if (MinLevel == -1 && MaxLevel == -1)
        {
            if (!string.IsNullOrEmpty(level))
            {
                var levels = level.Split(',');
                if (levels.Length == 2)
                {
                    int.TryParse(levels[0], out MinLevel);
                    int.TryParse(levels[1], out MaxLevel);
                }
            }
        }
    }
}

public class EffectEquipInfo
{
    /// <summary>
    /// 轮廓颜色
    /// </summary>
    public Color color_rim = Color.black;
    /// <summary>
    /// 轮廓强度
    /// </summary>
    public float power_rim = 0;

    /// <summary>
    /// 光效强度
    /// </summary>
    public float power_light = 0;
    /// <summary>
    /// 光效图片
    /// </summary>
    public string image_light = string.Empty;
    public string str_effect = string.Empty;

    public EffectEquipInfo()
    {
        Clear();
    }


    /// <summary>
    /// color_rim is not reset here; it keeps its last value until the next UpdateEffectStar.
    /// </summary>
    public void Clear()
    {
        this.power_rim = 0;
        this.power_light = 0;
        this.image_light = string.Empty;
        this.str_effect = string.Empty;
    }
    public void ClearRim()
    {
        this.power_rim = 0;
    }
    public void ClearLight()
    {
        this.power_light = 0;
        this.image_light = string.Empty;
    }

    public void ClearAddEffect()
    {
        this.str_effect = string.Empty;
    }

    public void UpdateEffectStar(EffectLevel data,bool isWeapon )
    {
        if (isWeapon)
        {
            str_effect = data.effect;
        }

        // Color32 takes 0-255 bytes and converts implicitly to the Color field, whose channels are
        // 0-1.
        Color32 color = new Color32(data.colorR, data.colorG, data.colorB, data.colorA);
        this.color_rim = color;
        this.power_rim = data.power;
    }
    public void UpdateEffectSuit(EffectLevel data)
    {
        this.power_light = data.power;
        this.image_light = data.image;
    }
}
