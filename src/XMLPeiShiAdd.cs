/*
 * Ornament advancement configuration read from a Root element. It has a rank-up table with
 * per-level goods costs, and per-quality, per-position level tables. Each GoodsUp row gives a
 * rank, a level, the experience that level needs and a cumulative AllExp. Lookups go from quality
 * to position to row, and the position methods use the rows to work out the level reached for some
 * added experience, the next level's cost, and experience left over past the maximum level.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[XmlRoot("Root")]
public class XMLPeiShiAdd : ScriptableObject
{
    [XmlElement("RankUpList")]
    public PeiShiRankUpList peiShiRankUpList = new PeiShiRankUpList();

    [XmlElement("OrnamentList")]
    public List<OrnamentListUpQuality> OrnamentList = new List<OrnamentListUpQuality>();

    /// <summary>
    /// Returns the first quality group whose EquipQuality matches, or null.
    /// </summary>
    public OrnamentListUpQuality GetPeiSRankUpInfoByQui(int qui)
    {
        for (int i = 0; i < OrnamentList.Count; i++)
        {
            if (OrnamentList[i].EquipQuality == qui)
            {
                return OrnamentList[i];
            }
        }
        return null;
    }
}
[XmlRoot("RankUpList")]
[System.Serializable]
public class PeiShiRankUpList
{
    [XmlAttribute("AddMaxLv")]
    public int AddMaxLv = 0;

    [XmlAttribute("StepMaxLv")]
    public int StepMaxLv = 0;

    [XmlAttribute("DayCanAddNum")]
    public int DayCanAddNum = 0;

    [XmlElement("RankUp")]
    public List<PeiSRankUp> PeiSRankUp = new List<PeiSRankUp>();

    #region 客户端使用
    /// <summary>
    /// Levels at or above StepMaxLv are clamped to StepMaxLv - 1 before the search; with StepMaxLv
    /// 10, lv 12 looks up RankLv 9. It returns null when no row has that RankLv.
    /// </summary>
    public PeiSRankUp GetPeiSRankUpInfoByID(int lv)
    {
        if (lv >= StepMaxLv)
            lv = StepMaxLv - 1;
        for (int i = 0; i < PeiSRankUp.Count; i++)
        {
            if (PeiSRankUp[i].RankLv == lv)
            {
                return PeiSRankUp[i];
            }
        }
        return null;
    }
    #endregion
}

[XmlRoot("RankUp")]
[System.Serializable]
public class PeiSRankUp
{
    [XmlAttribute("RankLv")]
    public int RankLv = 0;

    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex = 0;

    [XmlAttribute("GoodsCount")]
    public int GoodsCount = 0;
}

[XmlRoot("OrnamentList")]
[System.Serializable]
public class OrnamentListUpQuality
{
    [XmlAttribute("EquipQuality")]
    public int EquipQuality = 0;

    [XmlElement("List")]
    public List<OrnamentListUpPos> Pos = new List<OrnamentListUpPos>();

    /// <summary>
    /// Returns the first position entry whose EquipPos matches, or null.
    /// </summary>
    public OrnamentListUpPos GetPeiSRankUpInfoByPos(int pos)
    {
        for (int i = 0; i < Pos.Count; i++)
        {
            if (Pos[i].EquipPos == pos)
            {
                return Pos[i];
            }
        }
        return null;
    }
}

[XmlRoot("List")]
[System.Serializable]
public class OrnamentListUpPos
{
    [XmlAttribute("Pos")]
    public int EquipPos = 0;

    [XmlElement("GoodsUp")]
    public List<OrnamentListGoodsUp> GoodsUp = new List<OrnamentListGoodsUp>();

    /// <summary>
    /// upExp becomes the AllExp of the row for (rlv, lv), or 0 if there is none, and the target is
    /// upExp + exp. For example, with rank rows at levels 1, 2 and 3 having AllExp 0, 100 and 250,
    /// current level 1 and 120 added, the target is 120. Level 1 and level 2 fall below it, and
    /// level 3 reaches it, so the level-2 row is returned.
    /// </summary>
    public OrnamentListGoodsUp GetPeiSRankUpInfoByRankLv(int rlv,int lv, int exp)
    {
        int upExp = 0;
        for (int i = 0; i < GoodsUp.Count; i++)
        {
            if (GoodsUp[i].RankLv == rlv && GoodsUp[i].Level == lv)
            {
                upExp = GoodsUp[i].AllExp;
                break;
            }
        }
        int prev = -1;
        for (int i = 0; i < GoodsUp.Count; i++)
        {
            if (GoodsUp[i].RankLv == rlv)
            {
                //满级有过量经验时
                if (GoodsUp[i].Level == UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1) && GoodsUp[i].AllExp <= upExp + exp)
                {
                    return GoodsUp[i];
                }
                //不满级当经验足够了
                if (GoodsUp[i].AllExp >= upExp + exp)
                {
                    // A match on the first row of rank rlv has no earlier entry of that rank,
                    // so null is returned.
                    if (prev < 0)
                    {
                        return null;
                    }
                    return GoodsUp[prev];
                }
                // prev tracks the last row of this rank whose AllExp fell below the target, so the
                // result is correct only when each rank's rows are ordered by ascending AllExp.
                prev = i;
            }

        }
        // Reached when no row of the rank meets the target and the max-level case never applied,
        // for example when rlv has no rows at all.
        return null;
    }
    /// <summary>
    /// Gives the NeedExp of the row one level above lv in the same rank, or 0 when no such row
    /// exists, as at the last level.
    /// </summary>
    public int GetPeiSLvNextValue(int rlv, int lv)
    {
        for (int i = 0; i < GoodsUp.Count; i++)
        {
            if (GoodsUp[i].RankLv == rlv && GoodsUp[i].Level == lv + 1)
            {
                return GoodsUp[i].NeedExp;
            }
        }
        return 0;
    }

    /// <summary>
    /// Collects each level's NeedExp for the rank, then subtracts the costs of levels lv+1 through
    /// the maximum, skipping missing ones, and clamps the result at 0. With lv 8, a maximum of 10,
    /// costs 300 and 400 and exp 1000, it returns 300. Two rows of the same rank and level make
    /// Dictionary.Add throw ArgumentException.
    /// </summary>
    public int GetPeiSOverFlowExp(int rlv, int lv, int exp)
    {
        Dictionary<int, int> list = new Dictionary<int, int>();
        for (int i = 0; i < GoodsUp.Count; i++)
        {
            if (GoodsUp[i].RankLv == rlv)
            {
                list.Add(GoodsUp[i].Level, GoodsUp[i].NeedExp);
            }
        }
        int maxLv = UnitySingleton<DataManager>.Instance.GetPeiShiMaxNum(1);

        for (int i = lv; i < maxLv; i++)
        {
            if (!list.ContainsKey(i+1))
            {
                continue;
            }
            exp -= list[i+1];
        }
        return exp <=0?0: exp;
    }
}

[XmlRoot("GoodsUp")]
[System.Serializable]
public class OrnamentListGoodsUp
{
    /// <summary>
    /// 阶级
    /// </summary>
    [XmlAttribute("RankLv")]
    public int RankLv = 0;

    /// <summary>
    /// 等级
    /// </summary>
    [XmlAttribute("Level")]
    public int Level = 0;

    /// <summary>
    /// 当前等级需要的经验
    /// </summary>
    [XmlAttribute("NeedExp")]
    public int NeedExp = 0;

    /// <summary>
    /// 总共经验
    /// </summary>
    [XmlAttribute("AllExp")]
    public int AllExp = 0;

    /// <summary>
    /// 属性
    /// </summary>
    [XmlElement("Property")]
    public List<PropertyBase> Property = new List<PropertyBase>();
    /// <summary>
    /// Returns the PeiShiTypeValue of the first property with the given type, or 0 when none has
    /// it.
    /// </summary>
    public int GetTypeValue(int type)
    {
        for (int i = 0; i < Property.Count; i++)
        {
            if(Property[i].Type == type)
            {
                return Property[i].PeiShiTypeValue;
            }
        }
        return 0;
    }
}
