/*
 * Maps a totem configuration XML onto a ScriptableObject. It holds wrapped lists of Groove
 * positions, exchange items, MTag entries and compose recipes, plus unwrapped Rune elements that
 * each carry per-level data. TotemRuneInfo answers level queries by scanning its levels list,
 * either by exact level (swallow experience, property lists, fight power) or by experience (the
 * level reached). ResetData on the root forwards to each rune, which forwards to each of its level
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;



[XmlRoot("Root")]
public class TotemCon : ScriptableObject
{
    [XmlAttribute("ExpToExp")]
    public float ExpToExp;
	/// <summary>
	/// XmlArray with XmlArrayItem expects a GrooveList wrapper element whose Groove children become
	/// TotemPosInfo entries; the same wrapper and item pattern applies to Exchange/Item,
	/// ComTag/MTag and ComposeList/Compose below.
	/// </summary>
	[XmlArray("GrooveList")]
	[XmlArrayItem(Type= typeof(TotemPosInfo), ElementName="Groove", IsNullable=true)]
    public List<TotemPosInfo> posInfos = new List<TotemPosInfo>();
	[XmlArray("Exchange")]
	[XmlArrayItem(Type= typeof(TotemExchange), ElementName="Item", IsNullable=true)]
	public List<TotemExchange> exchangeList = new List<TotemExchange>();
	[XmlArray("ComTag")]
	[XmlArrayItem(Type= typeof(MolComTag), ElementName="MTag", IsNullable=true)]
	public List<MolComTag> tagInfo= new List<MolComTag>();
	[XmlArray("ComposeList")]
	[XmlArrayItem(Type= typeof(TotemMakeInfo), ElementName="Compose", IsNullable=true)]
	public List<TotemMakeInfo> makeList = new List<TotemMakeInfo>();
    /// <summary>
    /// Rune elements sit directly under Root with no wrapper, unlike the lists above.
    /// </summary>
    [XmlElement("Rune")]
    public List<TotemRuneInfo> TotemRunes = new List<TotemRuneInfo>();

    /// <summary>
    /// Forwards to every rune's ResetData, which in turn resets each of its levels; an empty
    /// TotemRunes list does nothing.
    /// </summary>
    public void ResetData()
    {
        for (int i = 0; i < TotemRunes.Count; i++)
        {
            TotemRunes[i].ResetData();
        }
    }
}

[Serializable]
public class TotemMakeInfo
{
    [XmlAttribute("ListID")]
    public  int ListID;
    [XmlAttribute("TargetIndex")]
    public int ResultTarget;
	[XmlAttribute("TowerLayerLimit")]
	public	int	TowerLayerLimit;
    [XmlAttribute("Ratio")]
    public int Ratio;
    /// <summary>
    /// A recipe may list several Material and MaterialCurrency children, and each becomes one entry
    /// in document order.
    /// </summary>
    [XmlElement("Material")]
    public List<TotemMTotem> needTotem= new List<TotemMTotem>();
    [XmlElement("MaterialCurrency")]
    public List<TotemCurrency> needCurrency = new List<TotemCurrency>();

}
[Serializable]
public class TotemMTotem
{
    [XmlAttribute("RuneIndex")]
    public  int RuneIndex;
    [XmlAttribute("RuneCount")]
    public int RuneCount;

}

[Serializable]
public class TotemCurrency
{
    [XmlAttribute("CostType")]
    public int CostType;
    [XmlAttribute("CostValue")]
    public int CostValue;

}


[Serializable]
public class TotemExchange
{
	[XmlAttribute("Index")]
	public int Index;
	[XmlAttribute("OpenLayer")]
	public int OpenLayer;
	[XmlAttribute("Price")]
	public int Price;
}

[Serializable]
public class TotemPosInfo
{
    [XmlAttribute("Pos")]
    public int pos;
    [XmlAttribute("OpenLayer")]
    public int openlevel;
}

[Serializable]
public class TotemRuneInfo
{
    [XmlAttribute("Index")]
    public int index;
    [XmlAttribute("TextNameIndex")]
    public int textNameIndex;
    [XmlAttribute("RuneType")]
    public int RuneType;
    [XmlAttribute("IconName")]
    public string iconName = string.Empty;
    [XmlAttribute("Baseexp")]
    public int baseexp;
    [XmlAttribute("Quality")]
    public int quality;
    [XmlAttribute("NoTotemTipIndex")]
    public int NoTotemTipIndex = 0;
    
    [XmlAttribute("IsSafeLockGoods")]
    public int isSafeLock = 0;
    [XmlAttribute("AutoDecompose")]
    public byte AutoDecompose = 0;

    [XmlElement("LevelInfo")]
    public List<RuneLevelInfo> levels =new List<RuneLevelInfo>();

    public string GetName()
    {
        // Looks up the localized name by textNameIndex and wraps it in the color for quality cast
        // to EMyColor, even when quality is 0; GetNameWithQuality below skips coloring when
        // quality is 0 or less.
        string plainName = UnitySingleton<DataManager>.Instance.GetString(textNameIndex);
        return MyColor.GetColor(plainName, (EMyColor)quality);
    }
    public RuneLevelInfo GetRuneLevelInfo(int rLevel)
    {
        // Returns the first entry whose level equals rLevel, or null when none does.
        for (int i=0;i<levels.Count;i++)
        {
            if (levels[i].level==rLevel)
            {
                return levels[i];
            }
        }
        return null;
    }

    
    public string GetNameWithQuality()
    {
        if (quality > 0)
            return MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(textNameIndex), (EMyColor)quality);
        else
            return UnitySingleton<DataManager>.Instance.GetString(textNameIndex);
    }
    // 获取符文等级的吞噬经验
    public int GetLevelFJExp(int lv)
    {
        // Returns SwallowExp of the first entry whose level equals lv, or 0 when none matches.
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].level == lv)
            {
                return levels[i].SwallowExp;
            }
        }
        return 0;
    }

    public int GetlevelByExp(uint exp)
    {
        // Starts at level 1 and walks the list in order, stopping at the first entry whose nextExp
        // is 0. Each entry whose nextExp fits in the remaining exp sets the level to that entry's
        // level + 1 and subtracts its nextExp. Example: nextExp 100, 200, 0 with exp 300 gives
        // level 2 and 200 left, then level 3 and 0 left, then stops, so the result is 3; exp 250
        // gives 2.
        int level = 1;
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].nextExp == 0)
            {
                break;
            }
            if (exp >= (uint)levels[i].nextExp)
            {
                level = levels[i].level + 1;
                exp -= (uint)levels[i].nextExp;
            }
        }
        return level;
    }
    
    /// <summary>
    /// Returns nextExp of the entry matching rLevel, skipping entries whose nextExp is 0; with no
    /// such entry it returns 1, so callers never get 0 from it.
    /// </summary>
    public int GetRuneNextLevelExp(int rLevel)
    {
        for (int i=0;i<levels.Count;i++)
        {
            if (levels[i].level==rLevel && levels[i].nextExp!=0)
            {
                return levels[i].nextExp ;
            }
        }
        return 1;
    }

    public int  GetMaxLevelExp()
    {
        // Needs at least two levels; it returns the last entry's nextExp when that is nonzero,
        // otherwise 1.
        if (levels.Count>1 && levels[levels.Count-1].nextExp !=0)
        {
            return levels[levels.Count - 1].nextExp;
        }
        return 1;
    }
    public RuneLevelInfo GetRuneLevelByExp( int exp)
    {
        // Walks from the last entry down and returns levels[i] for the highest i whose
        // predecessor's nextExp is at most exp, without subtracting anything, unlike
        // GetlevelByExp. Example: nextExp 100, 300 with exp 150 returns levels[1]; exp 50 matches
        // neither and falls back to levels[0].
        for (int i=levels.Count-1;i>=1;i--)
        {
            if (exp>= levels[i-1].nextExp)
            {
                return levels[i];
            }
        }
        return levels[0];
    }


    public List<PropertyBase> GetProListByLevel(int level)
    {
        // Returns the matching level's own proList, not a copy; with no match it returns a new
        // empty list, so callers can iterate without a null check.
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].level == level)
            {
                return levels[i].proList;
            }
        }
        return new List<PropertyBase>();
    }
    public float GetFightPower(int occ,int lv)
    {
        float fightPower = 0;
        // Delegates to the matching level's GetFightPower(occ) and returns 0 when no level
        // matches.
        for (int i=0;i<levels.Count;i++)
        {
            if (levels[i].level==lv)
            {
                return levels[i].GetFightPower(occ);
            }
        }
        return fightPower;
    }
    public void ResetData()
    {
        // Called from TotemCon.ResetData and resets each level entry in turn.
        for (int i = 0; i < levels.Count; i++)
        {
            levels[i].ResetData();
        }
    }
}
