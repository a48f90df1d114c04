/*
 * Maps game configuration XML onto plain field classes for System.Xml.Serialization. In each
 * class, an attribute-tagged field takes its value from an XML attribute, and each repeated child
 * element becomes one item in a list field. Several types derive from ScriptableObject and serve
 * as document roots; the other classes describe nested sections. The small lookup methods scan a
 * list from the start and return the first entry whose key matches. When nothing matches, they
 * return null or a new empty list, and callers must handle that case. List fields are created at
 * declaration, so a section with no children deserializes to an empty list, not null.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Property children sit directly under this element with no wrapper element, and each one becomes
/// a PropertyBase in proList in document order.
/// </summary>
[Serializable]
public class LegendEPos
{
	[XmlAttribute("Pos")]
	public int Pos;
	
	[XmlAttribute("stage")]
	public int stage;
	
	[XmlElement("Property")]
	public List<PropertyBase> proList = new List<PropertyBase>();
}

/// <summary>
/// A missing attribute leaves its int field at 0, so a config entry can't be told apart from one
/// that explicitly writes 0.
/// </summary>
[Serializable]
public class JuebanProperty
{
	[XmlAttribute("Type")]
	public int Type;
	
	[XmlAttribute("MaxValue")]
	public int MaxValue;
	
	[XmlAttribute("DesLab")]
	public int DesLab;
}

/// <summary>
/// Builds a three-level tree: OrnamentLegend holds entries keyed by Pos, and each of those holds
/// rank entries keyed by RankID. A full lookup calls GetOrLegend(pos) here and then
/// GetOrLegend(rank) on the result, checking each step for null.
/// </summary>
[Serializable]
public class OrnamentLegend
{
	[XmlAttribute("EquipQuality")]
	public int EquipQuality;

	[XmlElement("List")]
	public List<OrnamentLegendPos> ornamentLegendPos = new List<OrnamentLegendPos>();

    /// <summary>
    /// Returns the first entry whose Pos equals the argument, or null for an empty list or no
    /// match. If two entries share a Pos, the later one can never be reached: with Pos values 1, 2,
    /// 2, the call GetOrLegend(2) always returns the entry at index 1.
    /// </summary>
    public OrnamentLegendPos GetOrLegend(int Pos)
    {
        for (int i = 0; i < ornamentLegendPos.Count; i++)
        {
            if(ornamentLegendPos[i].Pos == Pos)
            {
                return ornamentLegendPos[i];
            }
        }
        return null;
    }
}

[Serializable]
public class OrnamentLegendPos
{
	[XmlAttribute("Pos")]
	public int Pos;
	
	[XmlElement("RankUp")]
	public List<OrnamentLegendRankUp> ornamentLegend = new List<OrnamentLegendRankUp>();


    /// <summary>
    /// Matches RankID against myStep rather than comparing by position in the list. With RankIDs 0,
    /// 1, 2, the call GetOrLegend(3) returns null, so the caller must handle the step past the last
    /// rank.
    /// </summary>
    public OrnamentLegendRankUp GetOrLegend(int myStep)
    {
        for (int i = 0; i < ornamentLegend.Count; i++)
        {
            if (ornamentLegend[i].RankID == myStep)
            {
                return ornamentLegend[i];
            }
        }
        return null;
    }
}

[Serializable]
public class OrnamentLegendRankUp
{
	[XmlAttribute("RankID")]
	public int RankID;
	
	[XmlElement("Property")]
	public List<PropertyBase> proList = new List<PropertyBase>();
}

/// <summary>
/// The root element name "root" is lowercase here, and XML names are case-sensitive.
/// totemRepository is not initialized, so it stays null when the document has no TotemRepository
/// element.
/// </summary>
[XmlRoot("root")]
public class LotteryConfig : ScriptableObject
{
    [XmlElement("TotemRepository")]
    public TotemRepository totemRepository;
    [XmlElement("NewBase")]
    public List<Lottery_NewBase> newBaseList = new List<Lottery_NewBase>();
}

/// <summary>
/// XmlRoot only takes effect when this type is deserialized as a document on its own. When nested,
/// the element name comes from the XmlElement("NewBase") on LotteryConfig.
/// </summary>
[Serializable]
[XmlRoot("NewBase")]
public class Lottery_NewBase
{
    /// <summary>
    /// Parsed as a byte, so an attribute value outside 0–255, or one that is not a number, makes
    /// deserialization throw.
    /// </summary>
    [XmlAttribute("Type")]
    public byte type;

    [XmlAttribute("CostGoodsIndex")]
    public int costGoodsIndex;

    [XmlAttribute("CostGoodsNum")]
    public int costGoodsNum;

    [XmlAttribute("CostGoodsTenNum")]
    public int costGoodsTenNum;

    [XmlAttribute("OneGoodsEqualGem")]
    public int oneGoodsEqualGem;

    [XmlElement("List")]
    public List<LotteryItem> list = new List<LotteryItem>();
}

[Serializable]
[XmlRoot("List")]
public class LotteryItem
{
    [XmlAttribute("Position")]
    public int position;
		
    /// <summary>
    /// The XML must spell the attribute exactly as "GoodIndex". Renaming the field doesn't change
    /// the XML format, but changing the attribute string breaks existing documents.
    /// </summary>
    [XmlAttribute("GoodIndex")]
    public int goodsIndex;
    [XmlAttribute("Count")]
    public int count;

    [XmlAttribute("ICon")]
    public string icon;
	
	[XmlAttribute("QualityID")]
	public int qualityId;
	
	[XmlAttribute("NameIndex")]
	public int nameIndex;
	
    [XmlAttribute("Tag")]
    public int tag;

    [XmlAttribute("EffectID")]
    public int effectID;

    [XmlAttribute("Repository")]
    public int repository;
}

/// <summary>
/// Repository elements appear directly under TotemRepository, and each one groups its List items
/// under an integer index.
/// </summary>
[Serializable]
[XmlRoot("TotemRepository")]
public class TotemRepository
{
    [XmlElement("Repository")]
    public List<Repository> repositoryList = new List<Repository>();

}
[Serializable]
[XmlRoot("Repository")]
public class Repository
{
    [XmlAttribute("Index")]
    public int index;
    [XmlElement("List")]
    public List<TotemRepositoryItem> list = new List<TotemRepositoryItem>();
}
[Serializable]
[XmlRoot("List")]
public class TotemRepositoryItem
{
    [XmlAttribute("UnLockLayer")]
    public int unLockLayer;
    [XmlAttribute("NameIndex")]
    public int nameIndex;
    [XmlAttribute("GoodIndex")]
    public int goodsIndex;
}

/// <summary>
/// The root element is "Root", and its Table children each hold ExChange entries. The nesting is
/// Table, then ExChange, with no wrapper elements.
/// </summary>
[XmlRoot("Root")]
public class MExConfig : ScriptableObject
{
    [XmlElement("Table")]
    public List<MexMaterials> ExMaterials= new List<MexMaterials>();
}

[Serializable]
[XmlRoot("Table")]
public class MexMaterials
{
    [XmlAttribute("textnameid")]
    public int textnameid;

    [XmlElement("ExChange")]
    public List<MaterialExInfo> exList = new List<MaterialExInfo>();
}
[Serializable]
[XmlRoot("ExChange")]
public class MaterialExInfo
{
    [XmlAttribute("id")]
    public int id;
    [XmlAttribute("srcindex")]
    public int srcindex;
    [XmlAttribute("costtype")]
    public int costtype;
    [XmlAttribute("costvalue")]
    public int costvalue;

    [XmlAttribute("dstindex")]
    public int dstindex;
}

/// <summary>
/// The root element is "MallList", and each MallType child contributes one type/StringID pair in
/// document order.
/// </summary>
[XmlRoot("MallList")]
public class MallConfig : ScriptableObject
{
    [XmlElement("MallType")]
    public List<MallType> list=new List<MallType>();
}
[Serializable]
[XmlRoot("MallType")]
public class MallType
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("StringID")]
    public int StringID;
}

[Serializable]
[XmlRoot("Root")]
public class MineConfig : ScriptableObject
{
    [XmlElement("List")]
    public List<BKActiveList> bkList = new List<BKActiveList>();
}
[Serializable]
public class BKActiveList
{
    [XmlAttribute("IconName")]
    public string iconName;

    /// <summary>
    /// The XML attribute is named "ScriptEnum", but its value is stored in the field id.
    /// </summary>
    [XmlAttribute("ScriptEnum")]
    public int id;
    [XmlAttribute("FinalValue")]
    public int finalValue;
    [XmlAttribute("TotalPoint")]
    public int totalPoint;
    [XmlAttribute("PerCount")]
    public int count;
    [XmlAttribute("NameID")]
    public int nameID;

    [XmlAttribute("ActiveStateID")]
    public int aStateID;

    /// <summary>
    /// Not initialized, so goWay is null whenever the entry has no GOWAY child. This differs from
    /// MiscConfig's section fields, which are created in advance and survive a missing element.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goWay;

    [XmlAttribute("ActiveTimeID")]
    public int timeLanID;
    [XmlAttribute("StateID")]
    public int sLanID;
    [XmlAttribute("StateNameID")]
    public int stateNameID;

}

/// <summary>
/// Carries no Serializable or Xml attributes, unlike the surrounding types, and its int fields
/// start at 0.
/// </summary>
public class MineServerActiveList
{
    public int nActID;
    public int nFinalVal;
    public int nTotalPoint;
    public int nPerCount;
    public int nCurVal;
    public int curShowVal;
    public int curSWVal;
}
/// <summary>
/// mineSeverGoods is created at construction, so code can add to it without a null check.
/// </summary>
public class MineServerAwardList
{
    public int goodsCount;
    public int nNeedCount;
    public int nState;
    public List<ServerShowGood> mineSeverGoods = new List<ServerShowGood>();
}

/// <summary>
/// The MiscConfig root element carries both attributes, such as SelectPetAIndex, and many child
/// sections. Section fields are initialized with new instances, so an absent section leaves a
/// default object rather than null.
/// </summary>
[Serializable]
[XmlRoot("MiscConfig")]
public class MiscConfig : ScriptableObject
{
	[XmlElement("ActShowList")]
	public List<ActShowList> actLists= new List<ActShowList>();

    [XmlElement("BloodBtnScriptInfo")]
    public List<BloodBtnScriptInfo> bloodBtnScrList = new List<BloodBtnScriptInfo>();

    /// <summary>
    /// Linear scan that returns the first entry whose Index matches, or null. Duplicate Index
    /// values resolve to the earliest entry in the document.
    /// </summary>
    public BloodBtnScriptInfo FindBBSInfoByIndex(int index)
    {
        for (int i=0; i < bloodBtnScrList.Count; i++)
        {
            if(bloodBtnScrList[i].Index == index)
            {
                return bloodBtnScrList[i];
            }
        }
        return null;
    }

    /// <summary>
    /// These are attributes on the MiscConfig root element itself, not child elements.
    /// </summary>
    [XmlAttribute("SelectPetAIndex")]
    public int SelectPetAIndex;
    [XmlAttribute("SelectPetAY")]
    public float SelectPetAY;

    [XmlAttribute("SelectPetBIndex")]
    public int SelectPetBIndex;
    /// <summary>
    /// The attribute is named "SelectPetY", but its value lands in SelectPetBY, so the XML must
    /// keep that attribute string.
    /// </summary>
    [XmlAttribute("SelectPetY")]
    public float SelectPetBY;
    //转入该钻石
    [XmlAttribute("conveyGem")]
    public uint conveyGem;
    //消耗该绑钻
    [XmlAttribute("conveyBindGem")]
    public uint conveyBindGem;

    /// <summary>
    /// XmlArray expects a wrapper element, MiJingConfig, that contains MJInfo items. An XmlElement
    /// list instead takes repeated children with no wrapper. IsNullable lets an item marked xsi:nil
    /// deserialize as a null entry in the list.
    /// </summary>
    [XmlArray("MiJingConfig")]
    [XmlArrayItem(ElementName = "MJInfo", Type = typeof(MiJingInfo), IsNullable = true)]
    public List<MiJingInfo> mjInfos = new List<MiJingInfo>();

    [XmlArray("OccDescription")]
    [XmlArrayItem(ElementName = "OccInfo", Type = typeof(CreateRInfo), IsNullable =true)]
    public List<CreateRInfo> crInfo = new List<CreateRInfo>();

    [XmlElement("RevelryActivList")]
    public List<RevelryActiv> revelryA = new List<RevelryActiv>();

    /// <summary>
    /// Created in advance so that a document without FriendConfig still leaves a usable object
    /// whose fields hold their defaults. When the element is present, its contents are deserialized
    /// into this field.
    /// </summary>
    [XmlElement("FriendConfig")]
    public FriendConfig friendsInfo = new FriendConfig();

    [XmlElement("BloodyBattleConfig")]
    public BloodyBattleConfig bloodyBattleInfo = new BloodyBattleConfig();

    [XmlElement("GoldIslandConfig")]
    public GoldIslandConfig goldIslandInfo = new GoldIslandConfig();

    [XmlElement("MagicConfig")]
    public MagicConfig magicInfo = new MagicConfig();

    [XmlElement("RankTitle")]
    public RankTitleConfig rankInfo = new RankTitleConfig();

    [XmlElement("PVPActiveConfig")]
    public PVPConfig PActiveConfig = new PVPConfig();

    [XmlElement("CrystalDial")]
    public CrystalDialConfig cdc = new CrystalDialConfig();

    [XmlElement("LevelFund")]
    public LevelFundConfig LvFund = new LevelFundConfig();

    [XmlElement("PackgeInfo")]
    public PackageConfig packageC = new PackageConfig();

    /// <summary>
    /// The health reserve's refill potions, one a slot of the reserve window (UIHPPool).
    /// </summary>
    [XmlElement("HPGoods")]
    public List<HPGoods> hpGoods = new List<HPGoods>();

    [XmlElement("TradeWar")]
    public TradeWarConfig TradeWarInfo = new TradeWarConfig();

    [XmlElement("GoldRoomCost")]
    public GoldRoomCostConfig goldRoomC = new GoldRoomCostConfig();

    /// <summary>
    /// Each BuffID element becomes one MyBaseInt inside the NoWarBuffList wrapper.
    /// </summary>
    [XmlArray("NoWarBuffList")]
    [XmlArrayItem(ElementName = "BuffID", Type = typeof(MyBaseInt), IsNullable = true)]
    public List<MyBaseInt> NoWarBuffList = new List<MyBaseInt>();

    [XmlElement("GameShopTag")]
    public MyShopTagM myShopT = new MyShopTagM();

    [XmlArray("GameCanDoList")]
    [XmlArrayItem(ElementName = "CDL", Type = typeof(GameCanDoInfo), IsNullable = true)]
    public List<GameCanDoInfo> candoList = new List<GameCanDoInfo>();

    [XmlArray("QuestGSocial")]
    [XmlArrayItem(ElementName = "QusetInfo", Type = typeof(QuestGroupIDInfo), IsNullable = true)]
    public List<QuestGroupIDInfo> questSInfo = new List<QuestGroupIDInfo>();

    [XmlArray("PropertyAddAffect")]
    [XmlArrayItem(ElementName = "ProAI", Type = typeof(PropertyAI), IsNullable = true)]
    public List<PropertyAI> proAList = new List<PropertyAI>();

    [XmlArray("MonsterInMap")]
    [XmlArrayItem(ElementName = "MDBInfo", Type = typeof(MonsterMInfo), IsNullable = true)]
    public List<MonsterMInfo> monsterMIList = new List<MonsterMInfo>();

    [XmlElement("WelPray")]
    public WelfarePrayInfo WPI = new WelfarePrayInfo();

    [XmlArray("LevelRecharge")]
    [XmlArrayItem(ElementName = "RechargeInfo", Type = typeof(GrandFundInfo), IsNullable = true)]
    public List<GrandFundInfo> levelRecharge = new List<GrandFundInfo>();
    [XmlArray("VIPInvest")]
    [XmlArrayItem(ElementName = "Invest", Type = typeof(VipInvestInfo), IsNullable = true)]
    public List<VipInvestInfo> vipInvestRecharge = new List<VipInvestInfo>();

    /// <summary>
    /// Returns the day list of the first entry whose inclusive range minLevel..MaxLevel contains
    /// buyLevel. With ranges [1,50] and [40,80], level 45 returns the first entry's list. The
    /// caller gets the config's own list, not a copy. When nothing matches, the caller gets a fresh
    /// empty list.
    /// </summary>
    public List<VipInvestDay> GetVipInvestListBuyLevel(int buyLevel)
    {
        for(int i = 0; i< vipInvestRecharge.Count; i++)
        {
            if(vipInvestRecharge[i].minLevel <= buyLevel && buyLevel<= vipInvestRecharge[i].MaxLevel)
            {
                return vipInvestRecharge[i].dayInfo;
            }
        }
        return new List<VipInvestDay>();
    }

    /// <summary>
    /// Uses the same inclusive range test and first-match order as GetVipInvestListBuyLevel, so
    /// both methods pick the same entry. This one returns null rather than an empty list when no
    /// range contains buyLevel.
    /// </summary>
    public VipInvestInfo GetVipInvestInfoBuyLevel(int buyLevel)
    {
        for (int i = 0; i < vipInvestRecharge.Count; i++)
        {
            if (vipInvestRecharge[i].minLevel <= buyLevel && buyLevel <= vipInvestRecharge[i].MaxLevel)
            {
                return vipInvestRecharge[i];
            }
        }
        return null;
    }
}
/// <summary>
/// An investment tier that applies to buy levels minLevel through MaxLevel, inclusive at both ends,
/// with its rewards listed per day in dayInfo.
/// </summary>
[Serializable]
public class VipInvestInfo
{
    [XmlAttribute("minLevel")]
    public int minLevel;
    [XmlAttribute("MaxLevel")]
    public int MaxLevel;

    [XmlAttribute("GemCost")]
    public int GemCost;

    [XmlAttribute("NeedVip")]
    public int NeedVip;

    [XmlAttribute("MaxDay")]
    public int MaxDay;

    [XmlElement("RewardDay")]
    public List<VipInvestDay> dayInfo = new List<VipInvestDay>();

    /// <summary>
    /// Finds the first RewardDay whose day equals the argument and returns its goods list. A day
    /// with no entry, such as a gap in the numbering, yields an empty list rather than null.
    /// </summary>
    public List<InvestReward> GetRewardsBuyDay(int day)
    {
        for(int i = 0; i< dayInfo.Count; i++)
        {
            if(dayInfo[i].day ==  day)
            {
                return dayInfo[i].goods;
            }
        }
        return new List<InvestReward>();
    }
}

[Serializable]
public class VipInvestDay
{
    [XmlAttribute("day")]
    public int day;
    [XmlElement("InvestReward")]
    public List<InvestReward> goods =new List<InvestReward>();
}

[Serializable]
public class InvestReward
{
    [XmlAttribute("GoodsIndex")]
    public int GoodsIndex;

    [XmlAttribute("GoodsNum")]
    public int GoodsNum;
}

/// <summary>
/// goWay stays null when an entry has no GOWAY child.
/// </summary>
[Serializable]
public class RevelryActiv
{
    [XmlAttribute("Type")]
    public int type;

    [XmlAttribute("IconName")]
    public string iconName;

    [XmlAttribute("NameLanID")]
    public int nameID;

    [XmlElement("GOWAY")]
    public GoWayInfo goWay;
}

[Serializable]
public class BloodBtnScriptInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("BuyType")]
    public int BuyType;
    [XmlAttribute("BuyValue")]
    public int BuyValue;

    /// <summary>
    /// Defaults to string.Empty, so a missing attribute leaves an empty string here. The same
    /// attribute on TradeWarBlwarkC stays null.
    /// </summary>
    [XmlAttribute("RegionScript")]
    public string RegionScript = string.Empty;
}

[Serializable]
public class ActShowList
{
	
	[XmlAttribute("SortIndex")]
	public int sortIndex;

    [XmlAttribute("StrTime")]
    public string strTime;

    [XmlElement("ActTime")]
	public List<ActTime> actInfos = new List<ActTime>();

    /// <summary>
    /// Compares day with dayID and returns the first match or null. Entries don't need to be
    /// ordered by day.
    /// </summary>
    public ActTime GetActiTimeByDay(int day)
    {
        for(int i = 0; i< actInfos.Count; i++)
        {
            if(day == actInfos[i].dayID)
            {
                return actInfos[i];
            }
        }
        return null;
    }
}

[Serializable]
public class ActTime
{
	[XmlAttribute("DayID")]
    public int dayID;
	[XmlAttribute("ActiveName")]
    public int activeName;

    [XmlAttribute("HelpIndex")]
    public int helpIndex;

}
[Serializable]
public class GrandFundInfo
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("gemcost")]
    public int gemcost;

    [XmlElement("RInfo")]
    public List<GrandFund> gfList = new List<GrandFund>();
}

[Serializable]
public class GrandFund
{
    [XmlAttribute("ID")]
    public int ID;

    [XmlAttribute("DescID")]
    public int DescID;
    [XmlAttribute("level")]
    public int level;

    [XmlAttribute("RewardGem")]
    public int RewardGem;
	
	[XmlAttribute("TipIndex")]
	public int TipIndex;
	
    [XmlAttribute("DescStr")]
    public string DescStr;
    [XmlAttribute("TipStr")]
    public string TipStr;

}


/// <summary>
/// Mixes field widths, and each parse fails on out-of-range text.
/// </summary>
[Serializable]
public class MonsterMInfo
{

    [XmlAttribute("CommandMinLevel")]
    public int CommandMinLevel;
    [XmlAttribute("OrgName")]
    public string OrgName;

    [XmlAttribute("CommandMaxLevel")]
    public int CommandMaxLevel;

    [XmlAttribute("CommandDefense")]
    public int CommandDefense;
	
	[XmlAttribute("EquipStepLv")]
	public int EquipStepLv;

	[XmlAttribute("EquipStepLvPurple")]
	public int EquipStepLvPurple;
	
	[XmlAttribute("BlueCount")]
	public int BlueCount;
	
	[XmlAttribute("MapID")]
	public int MapID;



    /// <summary>
    /// bNormalMap and IsBoss are bytes, so their attribute values must lie between 0 and 255.
    /// </summary>
    [XmlAttribute("bNormalMap")]
    public byte bNormalMap;
	
	[XmlAttribute("PurpleCount")]
	public int PurpleCount;

    /// <summary>
    /// Parsed as ulong, so a negative or fractional value makes deserialization throw.
    /// </summary>
    [XmlAttribute("OneMiniteExp")]
    public ulong OneMiniteExp;
	
	[XmlAttribute("SuitCount")]
	public int SuitCount;
	
	[XmlAttribute("IsBoss")]
	public byte IsBoss;

}

/// <summary>
/// Builds a three-level nesting: PropertyAI by ProID, then ProAIOcc by Occ, then a list of
/// ProAddFormula. None of these levels uses a wrapper element.
/// </summary>
[Serializable]
public class PropertyAI
{
    [XmlAttribute("ProID")]
    public int ProID;


    [XmlElement("ProOC")]
    public List<ProAIOcc> proOcc = new List<ProAIOcc>();

}
[Serializable]
public class ProAIOcc
{
    [XmlAttribute("Occ")]
    public int Occ;

    [XmlElement("Pro")]
    public List<ProAddFormula> ProAddFormulas = new List<ProAddFormula>();
}
[Serializable]
public class ProAddFormula
{
    [XmlAttribute("proSID")]
    public int proSID;
    /// <summary>
    /// XmlSerializer reads floats culture-invariantly, so the XML must use '.' as the decimal
    /// separator.
    /// </summary>
    [XmlAttribute("ProRadio")]
    public float ProRadio;
}

[Serializable]
[XmlRoot("TradeWar")]
public class TradeWarConfig
{
    /// <summary>
    /// The attribute string "RewradIndex" differs from the field name RewardIndex, and the XML must
    /// use that exact string. The same holds for "RewradTitelIndex".
    /// </summary>
    [XmlAttribute("RewradIndex")]
    public uint RewardIndex;

    [XmlAttribute("RewradTitelIndex")]
    public uint RewardTitelIndex;

    [XmlAttribute("ActiveLastTime")]
    public int ActiveLastTime;

    [XmlElement("GOWAY_QUEST")]
    public GoWayInfo questGo;

    [XmlElement("GOWAY_SHOP")]
    public GoWayInfo shopGo;

    /// <summary>
    /// blwarks and blwarksOther share both the item type and the item element name "Blwark". Only
    /// their wrapper elements, BlwarkInfo and BlwarkOtherInfo, tell them apart.
    /// </summary>
    [XmlArray("BlwarkInfo")]
    [XmlArrayItem(ElementName = "Blwark", Type = typeof(TradeWarBlwarkC), IsNullable = true)]
    public List<TradeWarBlwarkC> blwarks = new List<TradeWarBlwarkC>();

    [XmlArray("BlwarkOtherInfo")]
    [XmlArrayItem(ElementName = "Blwark", Type = typeof(TradeWarBlwarkC), IsNullable = true)]
    public List<TradeWarBlwarkC> blwarksOther = new List<TradeWarBlwarkC>();

    [XmlArray("TokenInfo")]
    [XmlArrayItem(ElementName = "Seg", Type = typeof(TradeWarTokenInfo), IsNullable = true)]
    public List<TradeWarTokenInfo> tokenInfo = new List<TradeWarTokenInfo>();

    [XmlArray("CampBuffInfo")]
    [XmlArrayItem(ElementName = "CampB", Type = typeof(TradeWarCampBuffInfo), IsNullable = true)]
    public List<TradeWarCampBuffInfo> campBuff = new List<TradeWarCampBuffInfo>();
}

[Serializable]
public class TradeWarCampBuffInfo
{
    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("DescID")]
    public int DescID;

    [XmlAttribute("DescStr")]
    public string DescStr;
}

[Serializable]
public class TradeWarBlwarkC
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("NameIndex")]
    public int NameIndex;
    [XmlAttribute("OrgName")]
    public string OrgName;

    /// <summary>
    /// Has no default value, so RegionScript is null when the attribute is absent.
    /// </summary>
    [XmlAttribute("RegionScript")]
    public string RegionScript;

    [XmlAttribute("NowHaveNameIndex")]
    public int NowHaveNameIndex;

    [XmlAttribute("NotHaveNameIndex")]
    public int NotHaveNameIndex;

}

[Serializable]
public class TradeWarTokenInfo
{
    /// <summary>
    /// Mincount and Maxcount are unsigned, so a negative value in the XML fails to parse.
    /// </summary>
    [XmlAttribute("Mincount")]
    public uint Mincount;

    [XmlAttribute("Maxcount")]
    public uint Maxcount;

    [XmlAttribute("DescID")]
    public int DescID;

    [XmlAttribute("DescStr")]
    public string DescStr;
}

[Serializable]
public class QuestGroupIDInfo
{
    /// <summary>
    /// The XML must use the attribute name "GruopID" exactly as written.
    /// </summary>
    [XmlAttribute("GruopID")]
    public int GruopID;

    [XmlAttribute("QuestType")]
    public int QuestType;
}

[Serializable]
public class GameCanDoInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("ThingType")]
    public int ThingType;

    [XmlAttribute("ShowLanID")]
    public int ShowLanID;

    [XmlAttribute("ActiveID")]
    public int ActiveID;

    [XmlAttribute("SpecialDisposeID")]
    public int SpecialDisposeID;

    [XmlAttribute("RedDisposeID")]
    public int RedDisposeID;

    /// <summary>
    /// Null when the attribute is absent, since it has no default value.
    /// </summary>
    [XmlAttribute("EnterScrip")]
    public string EnterScrip;

    [XmlAttribute("tipNameIndex")]
    public int tipNameIndex;

    [XmlElement("GOWAY")]
    public GoWayInfo goWay;

    [XmlAttribute("FLimitID")]
    public int FLimitID;
}

/// <summary>
/// ShopTB elements repeat directly under GameShopTag, and each holds its own ShopTS children, again
/// with no wrapper element.
/// </summary>
[Serializable]
public class MyShopTagM
{
    [XmlElement("ShopTB")]
    public List<MyShopTagF> mShopTF = new List<MyShopTagF>();

}

[Serializable]
public class MyShopTagF
{
    [XmlAttribute("index")]
    public int index;

    [XmlAttribute("ShopID")]
    public int shopID;
    [XmlAttribute("TagNameIndex")]
    public int TagNameIndex;

    [XmlElement("ShopTS")]
    public List<MyShopTagS> mShopTagS = new List<MyShopTagS>();

}
