/*
 * Configuration for the trade league, deserialized into a ScriptableObject from a <Root> element.
 * It holds time windows, declaration counts, per-grade fight windows, rank reward bands, skill
 * settings and cost bands, war phases with their quests, and monster names. Lookup methods scan
 * their lists linearly and return the first match. The time checks turn the server UTC time into
 * an integer. For the weekly state it is a weekday digit followed by hour, minute and second; for
 * the daily check it is only hour, minute and second. Both are compared against the configured
 * bounds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[Serializable]
[XmlRoot("Root")]
public class XMLTradeLeague : ScriptableObject
{
    /// <summary>
    /// The &lt;Time&gt; element holds the weekly windows that CurrTimeState tests.
    /// </summary>
    [XmlElement("Time")]
    public TradeLeagueTime tradeBuild;

    /// <summary>
    /// GetTLDeclarationNum reads this without a null check, so the XML must contain a
    /// &lt;Declaration&gt; element before that method is called.
    /// </summary>
    [XmlElement("Declaration")]
    public TradeLeagueDeclaration tradeLeagueDeclaration;

    [XmlElement("FightTimeInfo")]
    public List<KFGHZFightTimeInfo> kfGHZFightTimeInfo = new List<KFGHZFightTimeInfo>();

    [XmlElement("CallWarReward")]
    public List<CallWarRewardList> CallWarReward = new List<CallWarRewardList>();

    /// <summary>
    /// Starts as a fresh instance, so it stays non-null, with zero values, if &lt;SkillInfo&gt; is
    /// absent.
    /// </summary>
    [XmlElement("SkillInfo")]
    public TradeLeaSkillInfo TradeLeaSkillInfo = new TradeLeaSkillInfo();

    [XmlElement("SkillCost")]
    public List<TradeLeaSkillCost> tradeLeaSkillCost = new List<TradeLeaSkillCost>();

    [XmlElement("WarPhase")]
    public List<TradeLeaWarPhase> tradeLeaWarPhase = new List<TradeLeaWarPhase>();

    [XmlElement("MonstName")]
    public List<TradeLeaMonstName> tradeLeaMonstName = new List<TradeLeaMonstName>();

    /// <summary>
    /// Matches the argument against Grade. Returns null when no grade matches.
    /// </summary>
    public KFGHZFightTimeInfo GetFightTimeInfoByID(int ID)
    {
        for (int i = 0; i < kfGHZFightTimeInfo.Count; ++i)
        {
            if (kfGHZFightTimeInfo[i].Grade == ID)
            {
                return kfGHZFightTimeInfo[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Finds the reward band for a rank. The bounds are inclusive, and the first matching band
    /// wins. The single-rank branch gives the same answer the range test would. With bands (1,1),
    /// (2,3) and (4,10), rank 3 returns the second band's rewards and rank 11 matches nothing. A
    /// band whose RankMin is above its RankMax never matches.
    /// </summary>
    public List<CallWarReward> GetCWRewardByRank(int rank)
    {
        for (int i = 0; i < CallWarReward.Count; i++)
        {
            if (CallWarReward[i].RankMin == CallWarReward[i].RankMax)
            {
                if (CallWarReward[i].RankMin == rank)
                {
                    return CallWarReward[i].Reward;
                }
            }
            else
            {
                if (CallWarReward[i].RankMin <= rank && CallWarReward[i].RankMax >= rank)
                {
                    return CallWarReward[i].Reward;
                }
            }
        }
        // A new empty list rather than null, so callers can iterate the result without checking.
        // Changing it leaves the configuration untouched.
        return new List<CallWarReward>();
    }

    /// <summary>
    /// Same banding as GetCWRewardByRank, applied to the skill cost table. With bands (1,5,Cost 10)
    /// and (6,6,Cost 20), num 3 gives 10, num 6 gives 20, and num 7 falls through to 0.
    /// </summary>
    public int GetLeaSkillCostByNum(int num)
    {
        for (int i = 0; i < tradeLeaSkillCost.Count; ++i)
        {
            if (tradeLeaSkillCost[i].Min == tradeLeaSkillCost[i].Max)
            {
                if (tradeLeaSkillCost[i].Min == num)
                {
                    return tradeLeaSkillCost[i].Cost;
                }
            }
            else
            {
                if (tradeLeaSkillCost[i].Min <= num && tradeLeaSkillCost[i].Max >= num)
                {
                    return tradeLeaSkillCost[i].Cost;
                }
            }
        }
        return 0;
    }

    /// <summary>
    /// Returns the first phase whose Phase equals the argument, or null when none does.
    /// </summary>
    public TradeLeaWarPhase GetWarPhaseByPhase(int phase)
    {
        for (int i = 0; i < tradeLeaWarPhase.Count; i++)
        {
            if (tradeLeaWarPhase[i].Phase == phase)
            {
                return tradeLeaWarPhase[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Builds a new list on every read. It flattens the quests in phase order, then in quest order
    /// within each phase. The quest objects themselves are shared with the configuration.
    /// </summary>
    public List<TradeWarPhaseQuest> KFQuestInfoList
    {
        get
        {
            List<TradeWarPhaseQuest> kFQuestInfoList = new List<TradeWarPhaseQuest>();
            for (int i = 0; i < tradeLeaWarPhase.Count; i++)
            {
                for (int j = 0; j < tradeLeaWarPhase[i].tradeWarPhaseQuest.Count; j++)
                {
                    kFQuestInfoList.Add(tradeLeaWarPhase[i].tradeWarPhaseQuest[j]);
                }
            }
            return kFQuestInfoList;
        }
    }

    /// <summary>
    /// Looks for an entry whose OriginalName equals name, using ordinal, case-sensitive comparison.
    /// When checkState is 0, any name match returns true. Otherwise the entry's State must also
    /// equal the current scene region value, and the scan continues past same-name entries that do
    /// not match. With entries (A,1) and (A,2), a region value of 2 and checkState 1, the second
    /// entry matches.
    /// </summary>
    public bool FindMonstNameByName(string name, int checkState = 0)
    {
        // Read once before the loop, even when checkState is 0 and the value is not used.
        int nowState = SceneManager.GetSceneRegionValue("KUAFU_JIEDUAN_1");
        for (int i = 0; i < tradeLeaMonstName.Count; i++)
        {
            if (tradeLeaMonstName[i].OriginalName == name)
            {
                if (checkState != 0)
                {
                    if (nowState == tradeLeaMonstName[i].State)
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
        }
        return false;
    }

    public uint GetTLDeclarationNum(int first)
    {
        // Only first == 1 selects FirstNum. Every other value, including 0 or 2, selects AddNum.
        return first == 1 ? tradeLeagueDeclaration.FirstNum : tradeLeagueDeclaration.AddNum;
    }
}

/// <summary>
/// 交易联赛-活动时间，0：活动未开启 1：报名时间 2：备战阶段 3：对战时间
/// </summary>
[Serializable, XmlRoot("Time")]
public class TradeLeagueTime
{
    /// <summary>
    /// As CurrTimeState compares them, every bound is a weekday digit followed by HHMMSS, packed
    /// into one integer.
    /// </summary>
    [XmlAttribute("FightBegin")]
    public int FightBegin;

    [XmlAttribute("FightEnd")]
    public int FightEnd;

    [XmlAttribute("AskBeginTime")]
    public int AskBeginTime;

    [XmlAttribute("AskEndTime")]
    public int AskEndTime;

    [XmlAttribute("PrepareBeginTime")]
    public int PrepareBeginTime;

    [XmlAttribute("PrepareEndTime")]
    public int PrepareEndTime;

    /// <summary>
    /// Builds the current weekly time code and tests the windows as half-open ranges, from Begin
    /// inclusive to End exclusive. The fight window is checked first, then the sign-up window, then
    /// the preparation window, so the fight window wins where windows overlap. With two-digit
    /// pieces, Wednesday 14:05:09 becomes "3140509", which is 3140509. A window whose Begin is not
    /// below its End never matches, so no window can wrap from Sunday into Monday.
    /// </summary>
    public int CurrTimeState
    {
        get
        {
            DateTime dt = Helper.GetServerUTCTime();
            // DayOfWeek.Sunday is 0. Mapping it to 7 makes the week run from Monday = 1 to Sunday
            // = 7, so the codes increase through the week.
            string week = dt.DayOfWeek == 0 ? "7" : ((int)dt.DayOfWeek).ToString();
            string h = Helper.IntToString(dt.Hour, 2);
            string m = Helper.IntToString(dt.Minute, 2);
            string s = Helper.IntToString(dt.Second, 2);
            string TimeToString = week + h + m + s;
            // The largest code, 7235959, fits easily in an int.
            int CurTime = Convert.ToInt32(TimeToString);
            if (CurTime >= FightBegin && CurTime < FightEnd)
            {
                return (int)ETradeLeagueTimeState.ETLTState_BeginFight;
            }
            else if (CurTime >= AskBeginTime && CurTime < AskEndTime)
            {
                return (int)ETradeLeagueTimeState.ETLTState_AskJoin;
            }
            else if (CurTime >= PrepareBeginTime && CurTime < PrepareEndTime)
            {
                return (int)ETradeLeagueTimeState.ETLTState_Prepare;
            }
            else
            {
                // Reached when the time falls outside all three windows.
                return (int)ETradeLeagueTimeState.ETLTState_None;
            }
        }
    }
}

/// <summary>
/// 交易联赛-决战阶段，战斗时间
/// </summary>
[Serializable, XmlRoot("FightTimeInfo")]
public class KFGHZFightTimeInfo
{
    [XmlAttribute("Grade")]
    public int Grade;

    [XmlAttribute("FightBegin")]
    public int FightBegin;

    [XmlAttribute("FightEnd")]
    public int FightEnd;

    [XmlAttribute("DesID")]
    public int DesID;

    [XmlElement("Reward")]
    public List<CallWarReward> Reward = new List<CallWarReward>();

    /// <summary>
    /// Same idea as CurrTimeState but without the weekday digit, so the window repeats every day.
    /// With FightBegin 200000 and FightEnd 210000, 20:30:00 (203000) is inside and 21:00:00 is not.
    /// Midnight gives 0.
    /// </summary>
    public bool CheckCanJoin()
    {
        DateTime dt = Helper.GetServerUTCTime();
        string h = Helper.IntToString(dt.Hour, 2);
        string m = Helper.IntToString(dt.Minute, 2);
        string s = Helper.IntToString(dt.Second, 2);
        string TimeToString = h + m + s;
        int CurTime = Convert.ToInt32(TimeToString);
        if (CurTime >= FightBegin && CurTime < FightEnd)
        {
            return true;
        }
        return false;
    }
}

/// <summary>
/// A rank band with inclusive bounds, used by GetCWRewardByRank.
/// </summary>
[Serializable, XmlRoot("CallWarReward")]
public class CallWarRewardList
{
    [XmlAttribute("RankMin")]
    public int RankMin;

    [XmlAttribute("RankMax")]
    public int RankMax;

    [XmlElement("Reward")]
    public List<CallWarReward> Reward = new List<CallWarReward>();
}

[Serializable, XmlRoot("Reward")]
public class CallWarReward
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("Count")]
    public int Count;
}
[Serializable, XmlRoot("SkillInfo")]
public class TradeLeaSkillInfo
{
    [XmlAttribute("RangeMax")]
    public float RangeMax;

    [XmlAttribute("CoolTime")]
    public int CoolTime;
}
/// <summary>
/// An inclusive count band and its cost, used by GetLeaSkillCostByNum.
/// </summary>
[Serializable, XmlRoot("SkillCost")]
public class TradeLeaSkillCost
{
    [XmlAttribute("Min")]
    public int Min;

    [XmlAttribute("Max")]
    public int Max;

    [XmlAttribute("Cost")]
    public int Cost;
}
[Serializable, XmlRoot("WarPhase")]
public class TradeLeaWarPhase
{
    [XmlAttribute("Phase")]
    public int Phase;

    [XmlAttribute("FSlabDes")]
    public int FSlabDes;

    [XmlAttribute("JGlabDes")]
    public int JGlabDes;

    /// <summary>
    /// Each &lt;Quest&gt; child of a phase is listed here. KFQuestInfoList merges these lists
    /// across all phases.
    /// </summary>
    [XmlElement("Quest")]
    public List<TradeWarPhaseQuest> tradeWarPhaseQuest = new List<TradeWarPhaseQuest>();
}

[Serializable, XmlRoot("Quest")]
public class TradeWarPhaseQuest
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("FSlabDes")]
    public int FSlabDes;

    [XmlAttribute("JGlabDes")]
    public int JGlabDes;

    /// <summary>
    /// posX, posY and posZ together give a three-dimensional point.
    /// </summary>
    [XmlAttribute("posX")]
    public float posX;

    [XmlAttribute("posY")]
    public float posY;

    [XmlAttribute("posZ")]
    public float posZ;

    [XmlAttribute("UseSkill")]
    public int UseSkill;

    [XmlAttribute("bgName")]
    public string bgName = string.Empty;
}

/// <summary>
/// Entry checked by FindMonstNameByName. State is compared with the scene region value only when a
/// nonzero checkState is passed.
/// </summary>
[Serializable, XmlRoot("MonstName")]
public class TradeLeaMonstName
{
    [XmlAttribute("State")]
    public int State;

    [XmlAttribute("OriginalName")]
    public string OriginalName = string.Empty;
}

[Serializable, XmlRoot("Declaration")]
public class TradeLeagueDeclaration
{
    /// <summary>
    /// GetTLDeclarationNum returns FirstNum when first is 1 and AddNum otherwise.
    /// </summary>
    [XmlAttribute("FirstNum")]
    public uint FirstNum;

    [XmlAttribute("AddNum")]
    public uint AddNum;
}
