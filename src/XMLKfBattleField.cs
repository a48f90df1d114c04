/*
 * Models a battlefield configuration deserialized from XML and offers lookups over it. The root
 * groups general counts and costs, a list of score dans, daily quest targets and seasons. Each
 * season carries honour rewards and dan-based season rewards. The lookups scan lists in stored
 * order and return the first match, or null or an empty value when none fits. Reward members
 * filter goods by the main player's occupation and compare honour with MyKFBattleFieldInfo, so
 * their results depend on game state at the moment they are read.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLKfBattleField : ScriptableObject
{
    [XmlElement("MiscInfo")]
    public KfBattleFMiscInfo kfBattleFMiscInfo = new KfBattleFMiscInfo();

    [XmlElement("ScoreDanList")]
    public KfScoreDanList kfScoreDanList = new KfScoreDanList();

    [XmlElement("DayQuestReward")]
    public KfScoreDayQuest kfScoreDayQuest = new KfScoreDayQuest();

    [XmlElement("SeasonList")]
    public List<KFSeasonList> kfSeasonList = new List<KFSeasonList>();

    /// <summary>
    /// Returns the first season whose SeasonTime equals day, or null; with duplicate SeasonTime
    /// values, later entries are never reached here.
    /// </summary>
    public KFSeasonList GetSeasonInfoByDay(int day)
    {
        for (int i = 0; i < kfSeasonList.Count; i++)
        {
            if (day == kfSeasonList[i].SeasonTime)
                return kfSeasonList[i];
        }
        return null;
    }

    /// <summary>
    /// Same linear search keyed on SeasonID; null when no season has that ID.
    /// </summary>
    public KFSeasonList GetSeasonInfoByID(int ID)
    {
        for (int i = 0; i < kfSeasonList.Count; i++)
        {
            if (ID == kfSeasonList[i].SeasonID)
                return kfSeasonList[i];
        }
        return null;
    }
}


[XmlRoot("MiscInfo")]
[System.Serializable()]
public class KfBattleFMiscInfo
{
    [XmlAttribute("InitCount")]
    public int InitCount;
    [XmlAttribute("MaxBuyCount")]
    public int MaxBuyCount;
    [XmlAttribute("BuyCost")]
    public int BuyCost;
    [XmlAttribute("shenyuCiSuVar")]
    public string shenyuCiSuVar = string.Empty;
    [XmlAttribute("goumaiCiSuVar")]
    public string goumaiCiSuVar = string.Empty;
}

[XmlRoot("ScoreDanList")]
[System.Serializable()]
public class KfScoreDanList
{
    [XmlElement("ScoreDan")]
    public List<KfScoreDan> kfScoreDan = new List<KfScoreDan>();

    /// <summary>
    /// Finds the first dan whose inclusive range MinScore..MaxScore holds value; for example, a dan
    /// 100..199 matches 100 and 199 but not 200. Returns null if no range covers it.
    /// </summary>
    public KfScoreDan GetKfScoreDanInfo(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
                return kfScoreDan[i];
        }
        return null;
    }

    /// <summary>
    /// Locates the dan holding value and returns the entry after it in list order, or the same
    /// entry when it is the last, so the top dan is its own next one. With dans 0..99 and 100..199,
    /// a score of 50 gives 100..199, and 150 also gives 100..199. Null when no range matches.
    /// </summary>
    public KfScoreDan GetKfScoreNextDanInfo(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
            {
                return i != kfScoreDan.Count - 1 ? kfScoreDan[i + 1] : kfScoreDan[i];
            }
        }
        return null;
    }

    public string GetKfScoreDanIconByID(int id)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (id >= kfScoreDan[i].MinScore && id <= kfScoreDan[i].MaxScore)
                return kfScoreDan[i].IconName;
        }
        return string.Empty;
    }
    /// <summary>
    /// Returns the icon of the first dan whose range covers value, or an empty string when none
    /// does.
    /// </summary>
    public string GetKfScoreDanIconByScore(int value)
    {
        for (int i = 0; i < kfScoreDan.Count; i++)
        {
            if (value >= kfScoreDan[i].MinScore && value <= kfScoreDan[i].MaxScore)
                return kfScoreDan[i].IconName;
        }
        return string.Empty;
    }

}

[XmlRoot("ScoreDan")]
[System.Serializable()]
public class KfScoreDan
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("MinScore")]
    public int MinScore;
    [XmlAttribute("MaxScore")]
    public int MaxScore;
    [XmlAttribute("Desc")]
    public int Desc;
    [XmlAttribute("IconName")]
    public string IconName = string.Empty;
}

[XmlRoot("DayQuestReward")]
[System.Serializable()]
public class KfScoreDayQuest
{
    [XmlElement("DayTarget")]
    public List<KFDayTarget> kfDayTarget = new List<KFDayTarget>();

    /// <summary>
    /// First DayTarget with a matching ID, or null.
    /// </summary>
    public KFDayTarget GetKFDayTargetByID(int id)
    {
        for (int i = 0; i < kfDayTarget.Count; i++)
        {
            if (kfDayTarget[i].ID == id)
                return kfDayTarget[i];
        }
        return null;
    }
}

[XmlRoot("DayTarget")]
[System.Serializable()]
public class KFDayTarget
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Lv")]
    public int Lv;
    [XmlAttribute("Type")]
    public int Type;
    [XmlAttribute("NeedValue")]
    public int NeedValue;
    [XmlAttribute("RewardHonor")]
    public int RewardHonor;
    [XmlAttribute("needDes")]
    public int needDes;
    [XmlAttribute("RewardGoodsID")]
    public int RewardGoodsID;
}

[XmlRoot("SeasonList")]
[System.Serializable()]
public class KFSeasonList
{
    [XmlAttribute("SeasonID")]
    public int SeasonID;
    [XmlAttribute("SeasonTime")]
    public int SeasonTime;
    [XmlAttribute("elderID")]
    public int elderID;

    [XmlElement("HonorReward")]
    public KFSeaHonorReward kfSeaHonorReward = new KFSeaHonorReward();
    [XmlElement("SeasonTarget")]
    public KFSeaSeasonTarget kfSeaSeasonTarget = new KFSeaSeasonTarget();
}

[XmlRoot("HonorReward")]
[System.Serializable()]
public class KFSeaHonorReward
{
    [XmlElement("HonorTarget")]
    public List<KFSeaHonorTarget> kfSeaHonorTarget = new List<KFSeaHonorTarget>();
}

[XmlRoot("HonorTarget")]
[System.Serializable()]
public class KFSeaHonorTarget
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("Honor")]
    public int Honor;
    [XmlElement("Goods")]
    public List<KFSeaTGoods> kfSeaTGoods = new List<KFSeaTGoods>();

    /// <summary>
    /// Gives 0 while MyKFBattleFieldInfo.CurrKFHonour is below Honor. Once it is reached, gives 2
    /// if ID is in MyKFBattleFieldInfo.HonourList and 1 if not. For example, with Honor 500, a
    /// current 480 gives 0 and 500 gives 1 or 2. The value is computed on every read, so it follows
    /// the current values.
    /// </summary>
    public int RewardState
    {
        get
        {
            if (MyKFBattleFieldInfo.CurrKFHonour >= Honor)
            {
                return MyKFBattleFieldInfo.HonourList.Contains(ID)
                    ? 2
                    : 1;
            }
            return 0;
        }
    }
}

[XmlRoot("Goods")]
[System.Serializable()]
public class KFSeaTGoods
{
    [XmlAttribute("Index")]
    public int Index;
    [XmlAttribute("Count")]
    public int Count;
    [XmlAttribute("Occ")]
    public int Occ;
}

[XmlRoot("SeasonTarget")]
[System.Serializable()]
public class KFSeaSeasonTarget
{
    [XmlAttribute("NeedParamCount")]
    public int NeedParamCount;
    [XmlElement("Dan")]
    public List<KFSeaDanTarget> kfSeaDanTarget = new List<KFSeaDanTarget>();

    /// <summary>
    /// With num above zero, returns goods of the first dan whose MinRank and MaxRank are both
    /// non-zero and enclose num inclusively. Otherwise returns goods of the first dan whose ranks
    /// are both zero and whose Score is at most value. List order decides: with score entries 100
    /// then 50, a value of 70 skips the first and takes the second. Falls back to a new empty list,
    /// never null.
    /// </summary>
    public List<KFSeaTGoods> GetGoods(int num, int value)
    {
        if (num > 0)
        {
            for (int i = 0; i < kfSeaDanTarget.Count; i++)
            {
                if (kfSeaDanTarget[i].MinRank != 0 && kfSeaDanTarget[i].MaxRank != 0 &&
                    kfSeaDanTarget[i].MinRank <= num && kfSeaDanTarget[i].MaxRank >= num)
                    return kfSeaDanTarget[i].mySeaTGoods;
            }
        }
        else
        {
            for (int j = 0; j < kfSeaDanTarget.Count; j++)
            {
                if (kfSeaDanTarget[j].MinRank == 0 && kfSeaDanTarget[j].MaxRank == 0 && value >= kfSeaDanTarget[j].Score)
                    return kfSeaDanTarget[j].mySeaTGoods;
            }
        }
        return new List<KFSeaTGoods>();
    }
}

[XmlRoot("Dan")]
[System.Serializable()]
public class KFSeaDanTarget
{
    [XmlAttribute("ID")]
    public int ID;
    [XmlAttribute("MinRank")]
    public int MinRank;
    [XmlAttribute("MaxRank")]
    public int MaxRank;
    [XmlAttribute("Score")]
    public int Score;
    [XmlAttribute("Desc")]
    public int Desc;
    [XmlElement("Goods")]
    public List<KFSeaTGoods> kfSeaTGoods = new List<KFSeaTGoods>();

    /// <summary>
    /// Builds a new list on each read holding goods whose Occ is 0 or equals the main player's
    /// occupation, so shared and class-specific rewards both appear. Adding to or removing from the
    /// returned list leaves kfSeaTGoods unchanged.
    /// </summary>
    public List<KFSeaTGoods> mySeaTGoods
    {
        get
        {
            List<KFSeaTGoods> goods = new List<KFSeaTGoods>();
            for (int i = 0; i < kfSeaTGoods.Count; i++)
            {
                if (kfSeaTGoods[i].Occ == 0 || kfSeaTGoods[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    goods.Add(kfSeaTGoods[i]);
                }
            }
            return goods;
        }
    }
}
