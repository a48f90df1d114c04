/*
 * Collection (图鉴) configuration read from XML into a ScriptableObject. Entries are grouped by
 * quality. Each group holds per-occupation skills with level bonuses, advancement stages and item
 * entries with per-level upgrade costs and properties. All lookups scan linearly and take the
 * first match. The top-level lookups return a fresh default object when nothing matches, while the
 * skill lookups return null. MySkillInfo reads the main player's occupation, so it depends on
 * PlayerManager having a main player.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// 图鉴配置
/// </summary>
[XmlRoot("Root")]
public class XMLTuJianConfig : ScriptableObject
{
    [XmlElement("Pokedex")]
    public List<PokedexList> PokedexList = new List<PokedexList>();

    [XmlElement("PokedexFJ")]
    public List<PokedexFJInfo> PokedexFJInfo = new List<PokedexFJInfo>();

    /// <summary>
    /// 1-白 2-绿 3-蓝 4-紫 5-橙
    /// </summary>
    public PokedexList GetPokedexListByQuality(int quality)
    {
        for (int i = 0; i < this.PokedexList.Count; i++)
        {
            if (this.PokedexList[i].Quality == quality)
            {
                return this.PokedexList[i];
            }
        }
        // A new PokedexList with Quality 0 and empty lists, never null. Callers can detect the
        // miss by checking Quality 0.
        return new PokedexList();
    }

    public PokedexFJInfo GetPokedexFJInfoByID(int id)
    {
        for (int i = 0; i < this.PokedexFJInfo.Count; i++)
        {
            if (this.PokedexFJInfo[i].ID == id)
            {
                return this.PokedexFJInfo[i];
            }
        }
        // A new default instance rather than null, so callers need no null check.
        return new PokedexFJInfo();
    }
}

/// <summary>
/// 图鉴 - 按品质分组
/// </summary>
[Serializable, XmlRoot("Pokedex")]
public class PokedexList
{
    /// <summary>
    ///  1-白 2-绿 3-蓝 4-紫 5-橙
    /// </summary>
    [XmlAttribute("Quality")]
    public int Quality = 0;

    /// <summary>
    /// 1-开启技能1 框 2-开技能2放 条 3-技能3 虚影
    /// </summary>
    [XmlAttribute("OpenSkillStage")]
    public int OpenSkillStage = 0;

    [XmlAttribute("DesID")]
    public int DesID = 0;

    [XmlElement("SkillInfo")]
    public List<PokedexSkillInfo> PokedexSkillInfo = new List<PokedexSkillInfo>();

    [XmlElement("Stage")]
    public List<PokedexStageInfo> PokedexStageInfo = new List<PokedexStageInfo>();

    [XmlElement("PokedexInfo")]
    public List<PokedexInfo> PokedexInfo = new List<PokedexInfo>();

    /// <summary>
    /// Recomputed on every read. Returns the first skill whose Occ equals the main player's
    /// byOccupation, or null when no skill matches.
    /// </summary>
    public PokedexSkillInfo MySkillInfo
    {
        get
        {
            for (int i = 0; i < this.PokedexSkillInfo.Count; i++)
            {
                if (this.PokedexSkillInfo[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    return this.PokedexSkillInfo[i];
                }
            }
            return null;
        }
    }
}

/// <summary>
/// 图鉴 - 技能信息
/// </summary>
[Serializable, XmlRoot("SkillInfo")]
public class PokedexSkillInfo
{
    /// <summary>
    /// 技能id
    /// </summary>
    [XmlAttribute("SkillID")]
    public int SkillID = 0;

    [XmlAttribute("DesID")]
    public int DesID = 0;

    /// <summary>
    /// 职业
    /// </summary>
    [XmlAttribute("Occ")]
    public int Occ = 0;

    /// <summary>
    /// 技能icon
    /// </summary>
    [XmlAttribute("IconName")]
    public string IconName = string.Empty;

    /// <summary>
    /// 图鉴技能等级加成
    /// </summary>
    [XmlElement("Level")]
    public List<PokedexSkilllevel> PokedexSkilllevel = new List<PokedexSkilllevel>();

    /// <summary>
    /// Returns the first level entry whose lv equals the argument, or null.
    /// </summary>
    public PokedexSkilllevel GetSkillByLv(int lv)
    {
        for (int i = 0; i < this.PokedexSkilllevel.Count; i++)
        {
            if (this.PokedexSkilllevel[i].lv == lv)
            {
                return this.PokedexSkilllevel[i];
            }
        }
        return null;
    }
}

/// <summary>
/// 图鉴 - 技能 整体加成
/// </summary>
[Serializable, XmlRoot("Level")]
public class PokedexSkilllevel
{
    /// <summary>
    /// 技能等级
    /// </summary>
    [XmlAttribute("lv")]
    public int lv = 0;

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
}

/// <summary>
/// 图鉴 - 进阶
/// </summary>
[Serializable, XmlRoot("Stage")]
public class PokedexStageInfo
{
    /// <summary>
    /// 第几阶
    /// </summary>
    [XmlAttribute("seq")]
    public int seq = 0;

    /// <summary>
    /// 进阶条件id
    /// </summary>
    [XmlAttribute("TiaoJianDesID")]
    public int TiaoJianDesID = 0;

    /// <summary>
    /// 进阶奖励id
    /// </summary>
    [XmlAttribute("JiangLiDesID")]
    public int JiangLiDesID = 0;

    /// <summary>
    /// 进阶属性加成
    /// </summary>
    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
}

/// <summary>
/// 图鉴 - 非技能信息
/// </summary>
[Serializable, XmlRoot("PokedexInfo")]
public class PokedexInfo
{
    [XmlAttribute("index")]
    public uint index = 0;

    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex = 0;

    [XmlAttribute("MaxLevel")]
    public int MaxLevel = 0;

    [XmlAttribute("BuyCost")]
    public int BuyCost = 0;

    /// <summary>
    /// 1-骑宠 2-时装 3-坐骑
    /// </summary>
    [XmlAttribute("LimitType")]
    public int LimitType = 0;

    [XmlAttribute("NameDes")]
    public int NameDes = 0;

    [XmlAttribute("StoryDes")]
    public int StoryDes = 0;

    [XmlAttribute("FromDes")]
    public int FromDes = 0;

    [XmlAttribute("TextureName")]
    public string TextureName;

    [XmlAttribute("Quality")]
    public int Quality = 0;

    [XmlElement("Level")]
    public List<PokedexInfolevel> PokedexInfolevel = new List<PokedexInfolevel>();

    /// <summary>
    /// Returns -1 at or above MaxLevel. Otherwise it returns the UpCost stored on the entry for
    /// level Lv, or 0 when no entry exists. With MaxLevel 3 and levels 1 to 3 costing 10, 20 and 0,
    /// Lv 2 gives 20, Lv 3 and Lv 5 give -1, and a missing level 0 gives 0.
    /// </summary>
    public int GetNextLvCountByLv(uint Lv)
    {
        // The uint and the int are both widened to long. So MaxLevel 0, or any negative MaxLevel,
        // makes every Lv return -1.
        if (Lv >= MaxLevel)
        {
            return -1;
        }
        for (int i = 0; i < this.PokedexInfolevel.Count; i++)
        {
            if (this.PokedexInfolevel[i].lv == Lv)
            {
                return this.PokedexInfolevel[i].UpCost;
            }
        }
        return 0;
    }

    /// <summary>
    /// Gathers the properties of every entry with this level, not only the first. Duplicate level
    /// entries are therefore concatenated. If no entry matches, the result is an empty list. The
    /// list is new, but the PropertyBase objects are shared with the configuration.
    /// </summary>
    public List<PropertyBase> GetCurrLvProByLv(uint Lv)
    {
        List<PropertyBase> mylv = new List<PropertyBase>();
        for (int i = 0; i < this.PokedexInfolevel.Count; i++)
        {
            if (this.PokedexInfolevel[i].lv == Lv)
            {
                for (int j = 0; j < this.PokedexInfolevel[i].proList.Count; j++)
                {
                    mylv.Add(this.PokedexInfolevel[i].proList[j]);
                }
            }
        }
        return mylv;
    }
}

/// <summary>
/// 图鉴 - 非技能信息等级表达
/// </summary>
[Serializable, XmlRoot("Level")]
public class PokedexInfolevel
{
    /// <summary>
    /// Declared as uint so it compares directly with the uint Lv arguments of the lookups above.
    /// </summary>
    [XmlAttribute("lv")]
    public uint lv = 0;

    /// <summary>
    /// 升级消耗的数量
    /// </summary>
    [XmlAttribute("UpCost")]
    public int UpCost = 0;

    [XmlElement("Property")]
    public List<PropertyBase> proList = new List<PropertyBase>();
}
