/*
 * Plain data classes filled by XmlSerializer from trade-hall XML. XML attributes map onto fields,
 * and child elements map onto lists or nested objects. TradePray groups the prayer panel's tables:
 * goods, prayer levels, guild-level purchase limits, per-purchase costs and two dialogue lists.
 * TradeBaseInfo holds per-level base values, TradeBuildC nests buildings, then levels, then level
 * cost entries, and TradeOwnBoss lists boss rows with their reward goods. Fields with initializers
 * keep those values when the XML omits them. For example, an absent list stays empty rather than
 * null, and an absent OutSideSizeX stays 100.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// 跑商面板 - 祈祷界面
/// </summary>
[Serializable, XmlRoot("Pray")]
public class TradePray
{
    /// <summary>
    /// 所需VIP等级
    /// </summary>
    [XmlAttribute("VipLv")]
    public int VipLv;
    /// <summary>
    /// VIPID
    /// </summary>
    [XmlAttribute("VIPID")]
    public int VipID;
    /// <summary>
    /// 每日可祈愿最大次数
    /// </summary>
    [XmlAttribute("MaxBuyNum")]
    public int MaxBuyNum = 0;
    /// <summary>
    /// 今日免费次数
    /// </summary>
    [XmlAttribute("NumScript")]
    public string NumScript;
    /// <summary>
    /// 祈愿商品列表
    /// </summary>
    [XmlArray("PrayGood"), XmlArrayItem(ElementName = "PGood", IsNullable = true, Type = typeof(TPrayGInfo))]
    public List<TPrayGInfo> myPrayGL = new List<TPrayGInfo>();
    /// <summary>
    /// 祈福次数对应获取的祈福值
    /// </summary>
    [XmlArray("PrayLevelList"), XmlArrayItem(ElementName = "PrayLevel", IsNullable = true, Type = typeof(TradePrayLevel))]
    public List<TradePrayLevel> tradePayLevel = new List<TradePrayLevel>();
    /// <summary>
    /// 不同行会等级对应的可购买次数
    /// </summary>
    [XmlArray("FamilyLevelList"), XmlArrayItem(ElementName = "FamilyLevel", IsNullable = true, Type = typeof(TradePayInfo))]
    public List<TradePayInfo> tradePayInfo = new List<TradePayInfo>();
    /// <summary>
    /// 购买次数对应需要消耗的祈愿值
    /// </summary>
    [XmlArray("CountCostList"), XmlArrayItem(ElementName = "CountCost", IsNullable = true, Type = typeof(TradeJISi))]
    public List<TradeJISi> tradeJisiInfo = new List<TradeJISi>();
    /// <summary>
    /// 不同祈愿等级对话表
    /// </summary>
    [XmlArray("ParyDrinkDiaoXiangTalkToHimSelf"), XmlArrayItem(ElementName = "Talk", IsNullable = true, Type = typeof(TradePayTalk))]
    public List<TradePayTalk> prayTalk = new List<TradePayTalk>();
    /// <summary>
    /// 神像UI打开时对话表
    /// </summary>
    [XmlArray("OpenUITalk"), XmlArrayItem(ElementName = "Talk", IsNullable = true, Type = typeof(TradePayTalk))]
    public List<TradePayTalk> openTalk = new List<TradePayTalk>();
}

/// <summary>
/// 祈愿 - 祈福商品结构
/// </summary>
[Serializable]
public class TPrayGInfo
{
    /// <summary>
    /// 指定商品ID
    /// </summary>
    [XmlAttribute("Index")]
    public int index = 0;
    /// <summary>
    /// 名称索引
    /// </summary>
    [XmlAttribute("NameIndex")]
    public int NameIndex = 0;
    /// <summary>
    /// 商品需购买所需图标
    /// </summary>
    [XmlAttribute("sprIcon")]
    public string sprIcon;
    /// <summary>
    /// 价格下标（生活\战场\黄金）
    /// </summary>
    [XmlAttribute("PriceType")]
    public int PriceType = 0;
    /// <summary>
    /// 指定价格
    /// </summary>
    [XmlAttribute("Price")]
    public int Price;
    /// <summary>
    /// Tip数字
    /// </summary>
    [XmlAttribute("TipIndex")]
    public int TipIndex = 0;
    /// <summary>
    /// Tip文字
    /// </summary>
    [XmlAttribute("LabTip")]
    public int LabTip = 0;
}

/// <summary>
/// 祈福者说的话
/// </summary>
[Serializable, XmlRoot("Talk")]
public class TradePayTalk
{
    /// <summary>
    /// 对话的文字索引
    /// </summary>
    [XmlAttribute("lanID")]
    public int lanID = 0;
}

/// <summary>
/// 购买次数对应需要消耗的祈愿值
/// </summary>
[Serializable, XmlRoot("CountCost")]
public class TradeJISi
{
    /// <summary>
    /// 购买次数
    /// </summary>
    [XmlAttribute("count")]
    public int count = 0;
    /// <summary>
    /// 消耗玩家的金币总量
    /// </summary>
    [XmlAttribute("goldcost")]
    public int goldcost = 0;
    /// <summary>
    /// 消耗玩家的钻石总量
    /// </summary>
    [XmlAttribute("gemcost")]
    public int gemcost = 0;
}

/// <summary>
/// 不同行会等级对应的可购买次数
/// </summary>
[Serializable, XmlRoot("FamilyLevel")]
public class TradePayInfo
{
    /// <summary>
    /// 行会等级
    /// </summary>
    [XmlAttribute("familylevel")]
    public int familylevel = 0;
    /// <summary>
    /// 每日可购买次数（金币）
    /// </summary>
    [XmlAttribute("goldmaxcount")]
    public int goldmaxcount = 0;
    /// <summary>
    /// 每日可购买次数（钻石）
    /// </summary>
    [XmlAttribute("gemmaxcount")]
    public int gemmaxcount = 0;
}

/// <summary>
/// 祈福次数对应获取的祈福值
/// </summary>
[Serializable, XmlRoot("PrayLevel")]
public class TradePrayLevel
{
    /// <summary>
    /// 当前次数
    /// </summary>
    [XmlAttribute("scorelevel")]
    public int scorelevel = 0;
    /// <summary>
    /// 每次需要的祈福值
    /// </summary>
    [XmlAttribute("needscore")]
    public int needscore = 0;
    /// <summary>
    /// 获取临时经验
    /// </summary>
    [XmlAttribute("addexp")]
    public int addexp = 0;
}

/// <summary>
/// 跑商基础信息配置
/// </summary>
[Serializable]
[XmlRoot("FamilyBase")]
public class TradeBaseInfo
{
    /// <summary>
    /// 等级
    /// </summary>
    [XmlAttribute("level")]
    public int level = 0;

    /// <summary>
    /// 最大可容纳成员数
    /// </summary>
    [XmlAttribute("maxMembers")]
    public int maxMembers = 0;

    /// <summary>
    /// 升级需要的资源
    /// </summary>
    [XmlAttribute("UpNeedres")]
    public uint UpNeedres = 0;

    /// <summary>
    /// 每日维护资源
    /// </summary>
    [XmlAttribute("daycostres")]
    public int daycostres = 0;
}

/// <summary>
/// 城市建筑配置
/// </summary>

[Serializable]
[XmlRoot("BuildList")]
public class TradeBuildC
{
    /// <summary>
    /// Because no wrapper element is declared, every &lt;Build&gt; element directly under
    /// &lt;BuildList&gt; becomes one entry, in document order.
    /// </summary>
    [XmlElement("Build")]
    public List<TradeBuildConfig> builds = new List<TradeBuildConfig>();
}

/// <summary>
/// One building entry. Its per-level data sits in tradeBLevels and is read through
/// GetTradeBuildLevelInfo.
/// </summary>
[Serializable]
[XmlRoot("Build")]
public class TradeBuildConfig
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("nameindex")]
    public int nameindex;

    /// <summary>
    /// posX and posY are separate attributes. The order in which they are declared does not affect
    /// reading, because the serializer matches attributes by name.
    /// </summary>
    [XmlAttribute("posX")]
    public int posX;

    /// <summary>
    /// 帮助按钮对应的ID
    /// </summary>
    [XmlAttribute("HelpIndex")]
    public int HelpIndex = 0;

    /// <summary>
    /// 界面内显示
    /// </summary>
    [XmlAttribute("ShowInUI")]
    public byte ShowInUI;

    /// <summary>
    /// 城镇内显示
    /// </summary>
    [XmlAttribute("ShowInUp")]
    public byte ShowInUp;

    [XmlAttribute("posY")]
    public int posY;

    /// <summary>
    /// Each &lt;Level&gt; child is appended in document order. That order matters because
    /// GetTradeBuildLevelInfo returns the first match.
    /// </summary>
    [XmlElement("Level")]
    public List<TradebuildLevelInfo> tradeBLevels = new List<TradebuildLevelInfo>();
    /// <summary>
    /// Scans tradeBLevels from the start and returns the first entry whose level equals the
    /// argument. With levels [1,2,3], asking for 2 returns the second entry. If two entries share a
    /// level, the later one can never be returned.
    /// </summary>
    public TradebuildLevelInfo GetTradeBuildLevelInfo(int level)
    {
        for (int i = 0; i < tradeBLevels.Count; ++i)
        {
            if (tradeBLevels[i].level == level)
            {
                return tradeBLevels[i];
            }
        }
        // Reached when the list is empty or no level matches, for example asking for 4 in [1,2,3].
        // Callers must handle null.
        return null;
    }
}

/// <summary>
/// Data for one level of a building, including its display size outside the city and the costs
/// listed under it.
/// </summary>
[Serializable]
[XmlRoot("Level")]
public class TradebuildLevelInfo
{
    [XmlAttribute("level")]
    public int level = 0;

    [XmlAttribute("needres")]
    public int needres = 0;

    [XmlAttribute("DescID")]
    public int DescID = 0;

    [XmlAttribute("TipX")]
    public int TipX = 0;

    [XmlAttribute("TipY")]
    public int TipY = 0;

    [XmlAttribute("buttonName")]
    public int buttonName = 0;

    /// <summary>
    /// Has no initializer, so goInfo stays null when the level has no &lt;GOWAY&gt; element.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    /// <summary>
    /// 城市外部UI宽度
    /// </summary>
    [XmlAttribute("OutSideSizeX")]
    public int OutSideSizeX = 100;

    /// <summary>
    /// 城市外部UI高度
    /// </summary>
    [XmlAttribute("OutSideSizeY")]
    public int OutSideSizeY = 100;

    /// <summary>
    /// Each &lt;BuildCost&gt; child becomes one entry recording a type, a level and a name index.
    /// </summary>
    [XmlElement("BuildCost")]
    public List<TradeBuildUpInfo> tradeUp = new List<TradeBuildUpInfo>();
}

[Serializable]
[XmlRoot("BuildCost")]
public class TradeBuildUpInfo
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("NameIndex")]
    public int NameIndex;
}

/// <summary>
/// 帮派BOSS表
/// </summary>
[Serializable]
public class TradeOwnBoss
{
    /// <summary>
    /// Boss row. The attributes are read as plain integers, and no conversion or validation happens
    /// here.
    /// </summary>
    [XmlAttribute("id")]
    public int id = 0;

    [XmlAttribute("nameIndex")]
    public int nameIndex = 0;

    [XmlAttribute("costfoodid")]
    public int costfoodid = 0;

    [XmlAttribute("cost")]
    public int cost = 0;

    [XmlAttribute("activeID")]
    public int activeID = 0;

    [XmlAttribute("TimeDesc")]
    public int TimeDesc = 0;

    [XmlAttribute("weekcount")]
    public int weekcount = 0;

    [XmlAttribute("totaltime")]
    public int totaltime = 0;

    /// <summary>
    /// score is kept as the raw attribute string. Nothing in this class parses it.
    /// </summary>
    [XmlAttribute("score")]
    public string score;

    /// <summary>
    /// Each &lt;goods&gt; child element is appended as a Room_goods entry, in document order.
    /// </summary>
    [XmlElement("goods")]
    public List<Room_goods> rewardGoods = new List<Room_goods>();
}
