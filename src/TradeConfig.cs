/*
 * Family configuration read by XmlSerializer from a "TradeCon" root into one ScriptableObject. The
 * root holds creation costs and limits, plus nested sections for buildings, activities, prayer,
 * skills, boss events, dice, social costs, vitality and family battles. Most nested sections start
 * as empty objects or lists, so a missing element leaves them empty rather than null. The
 * exceptions are tradeBuild, and the goods and goInfo fields of TradeActiveInfo, which stay null
 * when their element is absent. Lookup methods on the battle and skill sections scan lists in
 * order, return the first match, and fall back to an empty list, "0%" or 0.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// 家族的配置文件
/// </summary>
[Serializable]
[XmlRoot("TradeCon")]
public class XMLTradeConfig : ScriptableObject
{
    //创建所需要的等级限制
    [XmlAttribute("CreateLimitLv")]
    public int CreateLimitLv;

    //创建家族所消费的钱
    [XmlAttribute("CreatGold")]
    public int CreatGold;

    //家族召唤消耗
    [XmlAttribute("RecallGem")]
    public int RecallGem;

    //家族标车地图ID
    [XmlAttribute("BiaoCheMapID")]
    public string strBiaoCheMapID;

    //离线召唤需要的离线时间（分钟）
    [XmlAttribute("RecallOfflineTime")]
    public int RecallOfflineTime;
    //家族领取任务的数量
    [XmlAttribute("QuestCount")]
    public int QuestCount;

    [XmlAttribute("QuestScript")]
    public string QuestScript;

    //建筑列表
    [XmlElement("BuildList")]
    public TradeBuildC tradeBuild;

    //家族活动列表加载
    [XmlArray("ActiveList")]
    [XmlArrayItem("ActiveInfo", IsNullable = true, Type = typeof(TradeActiveInfo))]
    public List<TradeActiveInfo> activeList = new List<TradeActiveInfo>();

    //加载族长权限列表
    [XmlElement("FamilyBase")]
    public List<TradeBaseInfo> tradeBase = new List<TradeBaseInfo>();

    //家族的祈福配置
    [XmlElement("Pray")]
    public TradePray pray = new TradePray();

    //家族技能表
    [XmlElement("FamilySkill")]
    public TradeSkill tradeSkillList = new TradeSkill();

    //家族Boss活动配置
    [XmlElement("FamilyBoss")]
    public TradeBossCon tradeBossC = new TradeBossCon();

    //家族投掷配置
    [XmlElement("DiceList")]
    public DiceConfig diceConfig = new DiceConfig();

    //家族保卫商队boss
    [XmlElement("HuntBoss")]
    public TradeOwnBoss ownBoss = new TradeOwnBoss();

    /// <summary>
    /// The element name is matched exactly as written, "TradeSoicalChangeCost", so the data must
    /// use the same spelling.
    /// </summary>
    [XmlElement("TradeSoicalChangeCost")]
    public TradeSocialCost tradesocialC = new TradeSocialCost();//社交选项

    [XmlAttribute("NameLengthLimit")]
    public int NameLengthLimit = 0; //家族名称长度限制

    [XmlElement("Vitality")]
    public TradeMTarget tradeTarV = new TradeMTarget();


    /// <summary>
    /// Read from the element "TardeBattle", spelled as written here.
    /// </summary>
    [XmlElement("TardeBattle")]
    public TradeBattleInfo tbi = new TradeBattleInfo();
}

/// <summary>
/// Family battle rewards: tbso maps a count of times to a buff text and a reward type, and
/// rewardDetails maps a reward type to reward lists for each world-level band.
/// </summary>
[Serializable]
public class TradeBattleInfo
{
    [XmlAttribute("FirAct")]
    public int FirAct;

    [XmlAttribute("SecAct")]
    public int SecAct;
    [XmlElement("WinnerReward")]
    public List<TradeBattleReward> rewards = new List<TradeBattleReward>();//获胜者奖励

    [XmlElement("SuccessiveOccupation")]
    public List<TradeBattleSuccessiveOccupation> tbso = new List<TradeBattleSuccessiveOccupation>();//连败描述

    [XmlElement("Rewards")]
    public List<TradeBattleRInfo> rewardDetails = new List<TradeBattleRInfo>();//奖励明细

    //通过类型来获取奖励列表
    public List<TradeBattleReward> GetRewardInfo(int type, int worldLV)
    {
        // The first entry of this type wins; its own band lookup decides the final list.
        for (int i = 0; i < rewardDetails.Count; i++)
        {
            if (rewardDetails[i].Type == type)
            {
                return rewardDetails[i].GetRewardInfo(worldLV);
            }
        }
        // An unknown type gives a new empty list rather than null.
        return new List<TradeBattleReward>();
    }

    //通过击杀族长的连败描述来获取奖励列表
    public List<TradeBattleReward> GetKillOwenrRewardInfo(int times, int worldLV)
    {
        // If no tbso entry has this Times value, type stays 0, so the rewards for type 0 are
        // returned, or an empty list if there are none.
        int type = 0;
        for (int i = 0; i < tbso.Count; i++)
        {
            if (tbso[i].Times == times)
            {
                type = tbso[i].RewardType;
                break;
            }
        }

        return GetRewardInfo(type, worldLV);
    }

    //通过连败描述获取buff描述字符
    public string GetBuffString(int Times)
    {
        for (int i = 0; i < tbso.Count; i++)
        {
            if (tbso[i].Times == Times)
            {
                // DescStr is split on the full-width comma and the pieces fill {0}, {1}, … of the
                // localized BuffDesc template in order; "a，b" gives {0}=a and {1}=b.
                return string.Format(UnitySingleton<DataManager>.Instance.GetString(tbso[i].BuffDesc), tbso[i].DescStr.Split('，'));
            }
        }
        // A missing Times value yields an empty string, not null.
        return "";
    }
}
[Serializable]
public class TradeBattleRInfo
{
    [XmlAttribute("Type")]
    public int Type;
    [XmlElement("World")]
    public List<TradeBattleLReward> tbr = new List<TradeBattleLReward>();

    //通过世界等级来获取不同阶段的基础奖励
    public List<TradeBattleReward> GetRewardInfo(int WorldLv)
    {
        for (int i = 0; i < tbr.Count; i++)
        {
            // Bands are inclusive and checked in order, so with overlapping bands the earlier one
            // wins. This returns the configured list itself, so changing it changes the loaded
            // config.
            if (WorldLv >= tbr[i].MinLv && WorldLv <= tbr[i].MaxLv)
                return tbr[i].rewards;
        }
        // A world level outside every band gets a new empty list.
        return new List<TradeBattleReward>();
    }
}

[Serializable]
public class TradeBattleSuccessiveOccupation//获胜连败注解
{
    [XmlAttribute("Times")]
    public int Times;
    [XmlAttribute("BuffDesc")]
    public int BuffDesc;
    [XmlAttribute("DescStr")]
    public string DescStr;

    /// <summary>
    /// Looked up by rewardDetails type in GetKillOwenrRewardInfo.
    /// </summary>
    [XmlAttribute("RewardType")]
    public int RewardType;

}

[Serializable]
public class TradeBattleLReward//世界等级奖励
{
    [XmlAttribute("MinLv")]
    public int MinLv;
    [XmlAttribute("MaxLv")]
    public int MaxLv;
    [XmlElement("Reward")]
    public List<TradeBattleReward> rewards = new List<TradeBattleReward>();
}

[Serializable]
public class TradeBattleReward//商队Boss参与奖
{
    [XmlAttribute("type")]
    public int type;
    [XmlAttribute("goodIndex")]
    public int goodIndex;
    [XmlAttribute("goodNum")]
    public int goodNum;
}

[Serializable]
public class TradeMTarget//家族活跃度
{
    [XmlElement("VitalityStage")]
    public VitalityStages vstage = new VitalityStages();//家族活跃度进度阶段

    /// <summary>
    /// XmlArray wraps the items in one "VitalityList" element whose children are named "List".
    /// </summary>
    [XmlArray("VitalityList")]
    [XmlArrayItem("List", IsNullable = true, Type = typeof(VitalityInfo))]
    public List<VitalityInfo> tradeVI = new List<VitalityInfo>();//家族活跃度项
}
[Serializable]
public class TradeSocialCost
{
    [XmlElement("Alliance")]
    public List<TradeSocialCostInfo> allianceCost = new List<TradeSocialCostInfo>();

    [XmlElement("Enemy")]
    public List<TradeSocialCostInfo> EnemyCost = new List<TradeSocialCostInfo>();
}

[Serializable]
public class TradeSocialCostInfo
{
    [XmlAttribute("Count")]
    public int Count;

    [XmlAttribute("PriceType")]
    public int PriceType;

    [XmlAttribute("Price")]
    public int Price;
}

/// <summary>
/// 家族活动项
/// </summary>
[Serializable]
[XmlRoot("ActiveInfo")]
public class TradeActiveInfo
{
    //活动的index
    [XmlAttribute("ActIndex")]
    public int ActIndex;

    //活动的类型
    [XmlAttribute("ActiveID")]
    public int ActiveID;

    //活动的姓名
    [XmlAttribute("NameIndex")]
    public int NameIndex;

    //活动的时间
    [XmlAttribute("TimeDesc")]
    public int TimeDesc;

    //活动的说明
    [XmlAttribute("AceitveDesc")]
    public int AceitveDesc;

    //活动最大的参加次数
    [XmlAttribute("MaxNum")]
    public int MaxNum;
    //活动参加次数描述的脚本路径
    [XmlAttribute("JoinNumScript")]
    public string JoinNumScript;

    //参加活动的VIP等级
    [XmlAttribute("VIPID")]
    public int VIPID = 0;

    //参加活动的基础等级
    [XmlAttribute("JoinLvLimit")]
    public int JoinLvLimit = 1;

    /// <summary>
    /// No initializer: this stays null when the entry has no Goods element, unlike most lists in
    /// this file.
    /// </summary>
    [XmlElement("Goods")]
    public List<GoodsItemInfo> goods;

    //打开前往界面
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    //职业限制
    [XmlAttribute("JobLimit")]
    public int JobLimit;
}

[Serializable]
[XmlRoot("DiceList")]
public class DiceConfig
{
    /// <summary>
    /// Rules sit inside a "List" wrapper as "Info" children; the rank and score reward lists below
    /// use the same item name under their own wrappers.
    /// </summary>
    [XmlArray("List")]
    [XmlArrayItem("Info", IsNullable = true, Type = typeof(TradeDiceRule))]
    public List<TradeDiceRule> ruLeInfos = new List<TradeDiceRule>();

    /// <summary>
    /// Read from the "Misc" element, not "DiceCost".
    /// </summary>
    [XmlElement("Misc")]
    public DiceCost reDiceCost = new DiceCost();

    [XmlElement("CostInfo")]
    public DiceCostInfo CostInfo = new DiceCostInfo();

    [XmlArray("RankReward")]
    [XmlArrayItem("Info", IsNullable = true, Type = typeof(TradeDiceRankInfo))]
    public List<TradeDiceRankInfo> rankInfo = new List<TradeDiceRankInfo>();

    [XmlArray("ScoreReward")]
    [XmlArrayItem("Info", IsNullable = true, Type = typeof(TradeDiceScoreReward))]
    public List<TradeDiceScoreReward> scoreRInfos = new List<TradeDiceScoreReward>();
}

[Serializable]
[XmlRoot("Misc")]
public class DiceCost
{
    [XmlAttribute("daiylycount")]
    public int daiylycount;

    [XmlElement("Replay")]
    public List<DiceReplayInfo> infos = new List<DiceReplayInfo>();
}

[Serializable]
[XmlRoot("Replay")]
public class DiceReplayInfo
{
    [XmlAttribute("index")]
    public int index;

    /// <summary>
    /// Mapped from the "gem" attribute.
    /// </summary>
    [XmlAttribute("gem")]
    public int costGem;
}

[Serializable]
[XmlRoot("CostInfo")]
public class DiceCostInfo
{
    [XmlElement("Cost")]
    public List<DiceCostInfoCost> infos = new List<DiceCostInfoCost>();
}

[Serializable]
[XmlRoot("Cost")]
public class DiceCostInfoCost
{
    [XmlAttribute("count")]
    public int count;

    [XmlAttribute("costbindgem")]
    public int costbindgem;
}

[Serializable]
[XmlRoot("Info")]
public class TradeDiceRule
{
    [XmlAttribute("type")]
    public int type = 0;

    [XmlAttribute("gold")]
    public int gold;

    [XmlAttribute("score")]
    public int score;

    [XmlAttribute("titleID")]
    public int titleID;

    [XmlAttribute("textID")]
    public int textID;
}

[Serializable]
[XmlRoot("Info")]
public class TradeDiceRankInfo
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("gold")]
    public int gold;
}

[Serializable]
[XmlRoot("Info")]
public class TradeDiceScoreReward
{
    [XmlAttribute("index")]
    public int index;

    /// <summary>
    /// Mapped from the "score" attribute.
    /// </summary>
    [XmlAttribute("score")]
    public int tradeScore;

    [XmlAttribute("ItemPosX")]
    public float ItemPosX;

    [XmlAttribute("gold")]
    public int gold;

    [XmlAttribute("strGold")]
    public string strGold;

    [XmlAttribute("RewardScrip")]
    public string  RewardScrip;

}

[Serializable]
[XmlRoot("FamilyBoss")]
public class TradeBossCon
{
    /// <summary>
    /// Mapped from "maxentercount"; the fields below come from their own attributes and the
    /// repeated child elements EnterCount, ScoringInfo and BossStageReward.
    /// </summary>
    [XmlAttribute("maxentercount")]
    public int  maxentercount ;//新夺城命最大次数
    [XmlAttribute("Hour")]
    public int Hour;

    [XmlAttribute("Minite")]
    public int Minite =0;

    [XmlAttribute("LastTime")]
    public int LastTime;

    [XmlAttribute("JoinScript")]
    public string JoinScript;

    [XmlElement("EnterCount")]
    public List<TrandeBECInfo> tbEnter = new List<TrandeBECInfo>();

    [XmlElement("ScoringInfo")]
    public List<TradeBossScroeInfo> tbScroeInfo = new List<TradeBossScroeInfo>();

    [XmlElement("BossStageReward")]
    public List<TradeBossStageReward> tbStageInfo = new List<TradeBossStageReward>();

}

[Serializable]
[XmlRoot("BossStageReward")]
public class TradeBossStageReward
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("stage")]
    public int stage;

    [XmlAttribute("Score")]
    public int Score;

    [XmlAttribute("SprIcon")]
    public string SprIcon;

    [XmlAttribute("RewardName")]
    public int RewardName;

    [XmlAttribute("goodIndex")]
    public int goodIndex;

    [XmlElement("Goods")]
    public List<GoodsItemInfo> rewardGoods = new List<GoodsItemInfo>();
}

[Serializable]
[XmlRoot("ScoringInfo")]
public class TradeBossScroeInfo //多少积分对应什么等级
{
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("minscore")]
    public int minscore;

    [XmlAttribute("maxscore")]
    public int maxscore;

    [XmlAttribute("goodsindex")]
    public int goodsindex;

    /// <summary>
    /// Defaults to an empty string, whereas LevelShow below stays null when its attribute is
    /// absent.
    /// </summary>
    [XmlAttribute("LevelIcon")]
    public string LevelIcon = string.Empty;

    [XmlAttribute("LevelShow")]
    public string LevelShow ;

    [XmlAttribute("RewardTipIndex")]
    public int RewardTipIndex;

    [XmlAttribute("IsMax")]
    public byte IsMax;

    [XmlAttribute("NotShowHelp")]
    public int NotShowHelp;

    [XmlElement("Goods")]
    public List<GoodsItemInfo> rewardGoods = new List<GoodsItemInfo>();
}

[Serializable]
[XmlRoot("TrandeBECInfo")]
public class TrandeBECInfo
{
    [XmlAttribute("costtype")]
    public int costtype;

    [XmlAttribute("costvalue")]
    public int costvalue;

    /// <summary>
    /// Mapped from the "count" attribute.
    /// </summary>
    [XmlAttribute("count")]
    public int enterCount;
}

[Serializable]
public class TradeSkill
{
    [XmlElement("Skill")]
    public List<TradeSkillInfo> SkillList = new List<TradeSkillInfo>();

    /// <summary>
    /// A missing skill id gives "0%"; a known skill with no matching level also gives "0%" from
    /// GetSkillProValue.
    /// </summary>
    public string GetSkillPro(int sID, int sLv)
    {
        for (int i = 0; i < SkillList.Count; i++)
        {
            if (SkillList[i].Skillid == sID)
            {
                return SkillList[i].GetSkillProValue(sLv);
            }
        }
        return "0%";
    }

    public uint GetSkillCost(int sID, int lv)
    {
        for (int i = 0; i < SkillList.Count; i++)
        {
            // A skill is used only if its level list has at least lv entries; otherwise the scan
            // goes on to later entries with the same id. The level itself is then matched by LV
            // value, not by position.
            if (SkillList[i].Skillid == sID && SkillList[i].SkillLvs.Count >= lv)
            {
                return SkillList[i].GetSkillCost(lv);
            }
        }
        // 0 means neither the skill nor a matching level was found.
        return 0;
    }
}

[Serializable]
public class TradeSkillInfo
{
    [XmlAttribute("Skillid")]
    public int Skillid;

    [XmlAttribute("MinLevel")]
    public int MinLevel;

    [XmlAttribute("ProType")]
    public int ProType;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("SkillNameIndex")]
    public int SkillNameIndex;

    [XmlAttribute("MaxLevel")]
    public int MaxLevel;

    [XmlAttribute("LearnLv")]
    public int LearnLv;

    [XmlAttribute("DescID")]
    public int DescID;

    [XmlAttribute("IconName")]
    public string IconName;


    /// <summary>
    /// Each "Level" child holds the cost and display value for one LV; lookups match on LV, not
    /// list position.
    /// </summary>
    [XmlElement("Level")]
    public List<TradeSkillLevelInfo> SkillLvs = new List<TradeSkillLevelInfo>();

    public uint GetSkillCost(int sLv)
    {
        for (int i = 0; i < SkillLvs.Count; i++)
        {
            if (SkillLvs[i].LV == sLv)
            {
                return SkillLvs[i].UpExp;
            }
        }
        // An LV with no entry costs 0.
        return 0;
    }

    public string GetSkillProValue(int sLv)
    {
        for (int i = 0; i < SkillLvs.Count; i++)
        {
            if (SkillLvs[i].LV == sLv)
            {
                return SkillLvs[i].ProShow;
            }
        }
        // Same fallback text as TradeSkill.GetSkillPro, so callers cannot tell a missing skill
        // from a missing level.
        return "0%";
    }
}

[Serializable]
public class TradeSkillLevelInfo
{
    [XmlAttribute("LV")]
    public int LV;

    [XmlAttribute("UpExp")]
    public uint UpExp;

    [XmlAttribute("ProShow")]
    public string ProShow;
}
