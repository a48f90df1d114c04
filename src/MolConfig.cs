using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The spirit (moling) tables ("moling" in the "other" bundle): the spirits with their levels,
/// the compose recipes, the compose window's tags and the equip slots.
/// </summary>
[XmlRoot("Root")]
public class MolConfig : ScriptableObject
{
    [XmlElement("Moling")]
    public List<MolDInfo> molList = new List<MolDInfo>();

    [XmlArray("ComposeList")]
    [XmlArrayItem(Type = typeof(MolMakeInfo), ElementName = "Compose", IsNullable = true)]
    public List<MolMakeInfo> makeList = new List<MolMakeInfo>();

    [XmlArray("ComTag")]
    [XmlArrayItem(Type = typeof(MolComTag), ElementName = "MTag", IsNullable = true)]
    public List<MolComTag> tagInfo = new List<MolComTag>();

    [XmlArray("GrooveList")]
    [XmlArrayItem(Type = typeof(MolPosInfo), ElementName = "Groove", IsNullable = true)]
    public List<MolPosInfo> molPosList = new List<MolPosInfo>();
}

/// <summary>
/// One spirit: the index the server sends (GIndex) and its goods index, its looks, kind and
/// equip slot type, how it is salvaged and composed, and its levels.
/// </summary>
[Serializable]
public class MolDInfo
{
    [XmlAttribute("GIndex")]
    public int GIndex;
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("TextNameIndex")]
    public int TextNameIndex;
    [XmlAttribute("IconName")]
    public string IconName = string.Empty;
    [XmlAttribute("Quality")]
    public int Quality;
    /// <summary>
    /// The spirit's kind (MolingType: 1 is the experience spirit).
    /// </summary>
    [XmlAttribute("MolingType")]
    public int MolingType;
    [XmlAttribute("MolEquipType")]
    public int MolEquipType;
    /// <summary>
    /// 1 when the one-key salvage may take it.
    /// </summary>
    [XmlAttribute("FJType")]
    public int FJType;
    [XmlAttribute("MolDecEffectType")]
    public int MolDecEffectType;
    /// <summary>
    /// 0 when it comes from composing, otherwise from elsewhere (the tip's source line).
    /// </summary>
    [XmlAttribute("MakeType")]
    public int MakeType;
    /// <summary>
    /// The recipe (MolMakeInfo.ListID) that makes it.
    /// </summary>
    [XmlAttribute("ComListID")]
    public int ComListID;
    /// <summary>
    /// The recipe it is a material of (0: none).
    /// </summary>
    [XmlAttribute("UseForMakeID")]
    public int UseForMakeID;
    [XmlAttribute("LabDesc")]
    public int LabDesc;
    [XmlAttribute("NoMoLTipIndex")]
    public int NoMoLTipIndex;
    [XmlAttribute("IsSafeLockGoods")]
    public int isSafteLock;

    [XmlElement("LevelInfo")]
    public List<MolLevelInfo> levels = new List<MolLevelInfo>();

    Dictionary<int, MolLevelInfo> levelIndex = new Dictionary<int, MolLevelInfo>();

    /// <summary>
    /// Indexes the levels by level after loading; a repeated level keeps the first one listed.
    /// </summary>
    public void ResposeLevelData()
    {
        levelIndex = new Dictionary<int, MolLevelInfo>();
        for (int i = 0; i < levels.Count; i++)
        {
            if (!levelIndex.ContainsKey(levels[i].Level))
            {
                levelIndex.Add(levels[i].Level, levels[i]);
            }
        }
    }

    /// <summary>
    /// The entry of level lv, or null.
    /// </summary>
    public MolLevelInfo GetLevelInfo(int lv)
    {
        MolLevelInfo info;
        if (levelIndex.TryGetValue(lv, out info))
        {
            return info;
        }
        for (int i = 0; i < levels.Count; i++)
        {
            if (levels[i].Level == lv)
            {
                return levels[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The experience the spirit gives when swallowed at level lv (0 for an unknown level).
    /// </summary>
    public int GetLevelFJExp(int lv)
    {
        MolLevelInfo info = GetLevelInfo(lv);
        return info == null ? 0 : info.swallowExp;
    }

    /// <summary>
    /// The level exp reaches, from level 1: each level's NextExp is taken off in turn while exp
    /// covers it; a NextExp of 0 marks the top level.
    /// </summary>
    public int GetlevelByExp(uint exp)
    {
        int level = 1;
        MolLevelInfo info = GetLevelInfo(level);
        while (info != null && info.NextExp > 0 && exp >= (uint)info.NextExp)
        {
            exp -= (uint)info.NextExp;
            level++;
            info = GetLevelInfo(level);
        }
        return level;
    }

    /// <summary>
    /// Whether lv is the top level: it has no entry or needs no more experience.
    /// </summary>
    public bool MolIsEquipMax(int lv)
    {
        MolLevelInfo info = GetLevelInfo(lv);
        return info == null || info.NextExp == 0;
    }

    /// <summary>
    /// The name in the colour of its quality (uncoloured at quality 0).
    /// </summary>
    public string GetNameWithQuality()
    {
        if (Quality > 0)
            return MyColor.GetColor(UnitySingleton<DataManager>.Instance.GetString(TextNameIndex), (EMyColor)Quality);
        else
            return UnitySingleton<DataManager>.Instance.GetString(TextNameIndex);
    }
}

/// <summary>
/// One level of a spirit: the experience to the next level (0 at the top), the experience it
/// gives when swallowed and the properties it adds.
/// </summary>
[Serializable]
public class MolLevelInfo
{
    [XmlAttribute("Level")]
    public int Level;
    [XmlAttribute("NextExp")]
    public int NextExp;
    [XmlAttribute("SwallowExp")]
    public int swallowExp;
    [XmlElement("Property")]
    public List<PropertyBase> propList = new List<PropertyBase>();

    /// <summary>
    /// The value this level adds to property type (0 when it adds none).
    /// </summary>
    public int GetProValueByType(int type)
    {
        for (int i = 0; i < propList.Count; i++)
        {
            if (propList[i].Type == type)
            {
                return propList[i].Value;
            }
        }
        return 0;
    }
}

/// <summary>
/// A compose recipe: the spirit it makes, the level it needs, its success rate and the spirits
/// and currencies it takes.
/// </summary>
[Serializable]
public class MolMakeInfo
{
    [XmlAttribute("ListID")]
    public int ListID;
    [XmlAttribute("TargetIndex")]
    public int ResultTarget;
    [XmlAttribute("NeedLevel")]
    public int NeedLevel;
    [XmlAttribute("Ratio")]
    public int Ratio;
    [XmlElement("Material")]
    public List<MolMaterial> needMoling = new List<MolMaterial>();
    [XmlElement("MaterialCurrency")]
    public List<MolCurrency> needCurrency = new List<MolCurrency>();
}

[Serializable]
public class MolMaterial
{
    [XmlAttribute("MolIndex")]
    public int MolIndex;
}

[Serializable]
public class MolCurrency
{
    [XmlAttribute("CostType")]
    public int CostType;
    [XmlAttribute("CostValue")]
    public int CostValue;
}

/// <summary>
/// A tag of the compose window (spirits and totems): its type, text and recipe, and the
/// sub-tags under it.
/// </summary>
[Serializable]
public class MolComTag
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("TagIndex")]
    public int TagIndex;
    [XmlAttribute("MakeID")]
    public int MakeID;
    [XmlElement("Tag")]
    public List<MolComTagItem> wts = new List<MolComTagItem>();
}

/// <summary>
/// A sub-tag: its text, its recipe and the Thousand Tower layer it needs (0: none).
/// </summary>
[Serializable]
public class MolComTagItem
{
    [XmlAttribute("TagIndex")]
    public int TagIndex;
    [XmlAttribute("MakeID")]
    public int MakeID;
    [XmlAttribute("NeedTower")]
    public int NeedTower;
}

/// <summary>
/// An equip slot: the level it opens at and the spirit equip type it takes.
/// </summary>
[Serializable]
public class MolPosInfo
{
    [XmlAttribute("Pos")]
    public int Pos;
    [XmlAttribute("OpenLv")]
    public int OpenLv;
    [XmlAttribute("MolEquipType")]
    public int MolEquipType;
}

/// <summary>
/// Spirit kinds the code names. 1 is the experience spirit: listed at any quality for salvage,
/// sorted last and always salvaged by the one-key salvage.
/// </summary>
public enum MolingType
{
    Mon = 1,
}

/// <summary>
/// A spirit the player owns, as the server sends it (id, config index, level, experience), with
/// its kind, quality, salvage and equip types copied from its MolDInfo and its equip state.
/// </summary>
public class MyMolServerInfo
{
    public int molID;
    public int MolIndex;
    public int MolLevel;
    public uint molExp;
    public int MolFJType;
    public int MolingType;
    public int MolQuality;
    public int MolEquipType;
    public bool IsEquip;
    /// <summary>
    /// 0: nothing better to equip; 1: can be equipped into a free slot; 2: better than one
    /// equipped.
    /// </summary>
    public int CanEquipType;
}
