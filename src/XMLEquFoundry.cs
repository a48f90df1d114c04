/*
 * Equipment foundry configuration read from XML as a tree. Composetype entries hold UISetting
 * entries, which hold UISettingChild entries, which hold ComposeList recipes identified by
 * ResultPos. Each level offers linear lookups by Type or position, and label lookups that pass a
 * Language index to DataManager.GetString. It also offers lists of the types whose LevelLimits the
 * main player's byLevel has reached. Lookups return the first match and null when nothing matches.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using System.Text;



[XmlRoot("Root")]
public class XMLEquFoundry : ScriptableObject
{
    [XmlElement("Composetype")]
    public List<EquFComposetype> equFComposetype = new List<EquFComposetype>();

    /// <summary>
    /// Returns every Composetype Type in file order, including duplicates, with no level filter.
    /// </summary>
    public List<int> typeList()
    {
        List<int> index = new List<int>();
        for (int i = 0;i < equFComposetype.Count;i++)
        {
            index.Add(equFComposetype[i].Type);
        }
        return index;
    }
}
 
 [Serializable]
 [XmlRoot("PosList")]
 public class EquFPosList
 {
     [XmlAttribute("Index")]
     public int Index = 0;

     [XmlAttribute("StringID")]
     public int StringID = 0;
 }
 [Serializable]
[XmlRoot("Composetype")]
public  class EquFComposetype
{
	[XmlAttribute("Type")]
	public int Type;

    [XmlAttribute("Language")]
    public int Language;


    [XmlElement("UISetting")]
    public List<EquFUISetting> equFUISetting = new List<EquFUISetting>();


    /// <summary>
    /// If two UISetting entries share a Type, the first one wins. A null result means no match, so
    /// callers must check before using it.
    /// </summary>
    public EquFUISetting GetUISettingByType(int type)
    {
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            if (equFUISetting[i].Type == type)
                return equFUISetting[i];
        }
        return null;
    }

    /// <summary>
    /// Uses the same scan as GetUISettingByType but turns the Language index into text through
    /// DataManager. Returns null rather than an empty string when no Type matches.
    /// </summary>
    public string GetLabStringByType(int type)
    {
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            if (equFUISetting[i].Type == type)
                return UnitySingleton<DataManager>.Instance.GetString(equFUISetting[i].Language);
        }
        return null;
    }

    public List<int> curSubtype()
    {
        List<int> index = new List<int>();
        // Without a main player the result is an empty list, not null, so callers can iterate it
        // directly.
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return index;
        for (int i = 0; i < equFUISetting.Count; i++)
        {
            // The check is inclusive: with byLevel 30, settings with LevelLimits 30 or lower are
            // listed and one with 31 is not.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= equFUISetting[i].LevelLimits)
            {
                index.Add(equFUISetting[i].Type);
            }
        }
        return index;
    }


}

[Serializable]
[XmlRoot("UISetting")]
public class EquFUISetting
{
    [XmlAttribute("Type")]
    public int Type;

    [XmlAttribute("Language")]
    public int Language;

    [XmlAttribute("LevelLimits")]
    public int LevelLimits;

    [XmlElement("UISettingChild")]
    public List<UISettingChild> equFUISettingChild = new List<UISettingChild>();

    public UISettingChild GetUISettingChildByType(int type)
    {
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (equFUISettingChild[i].Type == type)
                return equFUISettingChild[i];
        }
        return null;
    }

    public string GetLabStringByType(int type)
    {
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (equFUISettingChild[i].Type == type)
                return UnitySingleton<DataManager>.Instance.GetString(equFUISettingChild[i].Language);
        }
        return null;
    }

    /// <summary>
    /// Mirrors curSubtype one level down, filtering children by the same inclusive byLevel &gt;=
    /// LevelLimits rule and returning an empty list when there is no main player.
    /// </summary>
    public List<int> curChildType()
    {
        List<int> index = new List<int>();
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            return index;
        for (int i = 0; i < equFUISettingChild.Count; i++)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel >= equFUISettingChild[i].LevelLimits)
            {
                index.Add(equFUISettingChild[i].Type);
            }
        }
        return index;
    }


}


[Serializable]
[XmlRoot("UISettingChild")]
public class UISettingChild
{
    [XmlAttribute("Type")]
    public int Type;

    [XmlAttribute("Language")]
    public int Language;

    [XmlAttribute("equipCount")]
    public int equipCount;
    [XmlAttribute("LevelLimits")]
    public int LevelLimits;
    [XmlAttribute("equipStar")]
    public int equipStar;
    [XmlAttribute("bAngelArms")]
    public int bAngelArms;
    [XmlAttribute("equipColor")]
    public int equipColor;
    [XmlAttribute("equipStep")]
    public int equipStep;
    [XmlAttribute("equipOcc")]
    public int equipOcc;
    [XmlAttribute("equipPosition")]
    public int equipPosition;


    [XmlElement("ComposeList")]
    public List<EquFComposeInfo> equFComposeList = new List<EquFComposeInfo>();

    /// <summary>
    /// Matches on ResultPos, not list index. The first recipe for a position is returned, so later
    /// recipes with the same ResultPos cannot be reached through this method.
    /// </summary>
    public EquFComposeInfo GetEquFComposeByPos(int pos)
    {
        for (int i = 0; i < equFComposeList.Count; i++)
        {
            if (equFComposeList[i].ResultPos == pos)
            {
                return equFComposeList[i];
            }
        }
        return null;
    }


    public List<int> PosList
    {
        get
        {
            // Rebuilt on each read. It may contain duplicate positions if several recipes share a
            // ResultPos. Its order matches equFComposeList, so PosList[i] corresponds to
            // equFComposeList[i].
            List<int> tmpPosList = new List<int>();
            for (int i = 0; i < equFComposeList.Count; i++)
            {
                tmpPosList.Add(equFComposeList[i].ResultPos);
            }
            return tmpPosList;
        }
    }

}




[Serializable]
[XmlRoot("ComposeList")]
public class EquFComposeInfo
{
    //炼器规则提示语句的字段下标
    [XmlAttribute("HelpIndex")]
    public int HelpIndex;


    [XmlAttribute("Property")]
    public int Property;


    [XmlAttribute("ResultItems")]
    public int ResultItems;


    //装备部位分类Id
    [XmlAttribute("ResultPos")]
    public int ResultPos;


    //炼化素材id
    [XmlAttribute("goodsindex")]
    public int goodsindex;


    //需要用到几个素材进行炼化
    [XmlAttribute("goodsnum")]
    public int goodsnum;

}
