/*
 * Boss-fight settings are read from XML by XmlSerializer. The <Root> element maps to
 * WorldBossConfig: its counts are attributes, and its cost and boss tables are repeated child
 * elements. XWCostInfo and SLCostInfo have the same three attributes, and the GR cost list reuses
 * XWCostInfo. Each MyBossInfo row describes one boss with its entry limits, model placement,
 * script strings and two GoodsItemInfo reward lists. As a ScriptableObject, the same data can also
 * be kept as a Unity asset.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The top element of the XML must be named Root. Attribute text that doesn't parse as the field's
/// type makes XmlSerializer.Deserialize throw an InvalidOperationException.
/// </summary>
[XmlRoot("Root")]
[System.Serializable]
public class WorldBossConfig : ScriptableObject
{
    //挑战首领
    [XmlAttribute("KillLeaderNum")]
    public int KillLeaderNum;
    [XmlAttribute("EnterXWNum")]
    public int EnterXWNum;
    /// <summary>
    /// With XmlElement on a List and no XmlArray wrapper, each entry is a separate &lt;XWCost&gt;
    /// element directly under &lt;Root&gt;. If there are none, the list stays empty.
    /// </summary>
    [XmlElement("XWCost")]
    public List<XWCostInfo> xwCost = new List<XWCostInfo>();
    [XmlElement("GRCost")]
    public List<XWCostInfo> grCost = new List<XWCostInfo>();
    [XmlElement("LeaderWar")]
    public List<MyBossInfo> bossInfo = new List<MyBossInfo>();

    //魔域地图
    [XmlAttribute("MineBossNum")]
    public int MineBossNum;
    [XmlAttribute("EvilMaxBoom")]
    public int EvilMaxBoom;

    //远古神树
    [XmlAttribute("EnterSLNum")]
    public int enterSLNum;
    /// <summary>
    /// The serializer matches the XML attribute name SLbossNum, not the field name, so only the
    /// attribute string has to agree with the data.
    /// </summary>
    [XmlAttribute("SLbossNum")]
    public int slBoosNum;
    [XmlElement("SLCost")]
    public List<SLCostInfo> slCost = new List<SLCostInfo>();
    [XmlAttribute("EvilMaplevel")]
    public int EvilMaplevel;
}

/// <summary>
/// Attribute names such as stuffCout are matched exactly as spelled here, so renaming the string
/// breaks reading of existing XML while renaming the field does not.
/// </summary>
[System.Serializable]
public class SLCostInfo
{
    [XmlAttribute("EnterCount")]
    public int EnterCount;

    [XmlAttribute("stuffID")]
    public int stuffID;

    [XmlAttribute("stuffCout")]
    public int stuffCout;
}
[System.Serializable]
public class XWCostInfo
{
    [XmlAttribute("EnterCount")]
    public int EnterCount;

    [XmlAttribute("stuffID")]
    public int stuffID;

    [XmlAttribute("stuffCout")]
    public int stuffCout;
}

/// <summary>
/// The serializer keeps initializer values for any attribute the XML leaves out. Missing numbers
/// stay 0, BossIconName and OrcName stay null, and the script strings stay empty.
/// </summary>
[System.Serializable]
public class MyBossInfo
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("ServerActivityID")]
    public int ServerActivityID;

    [XmlAttribute("BossIconName")]
    public string BossIconName;

    [XmlAttribute("NeedVipLv")]
    public int NeedVipLv;

    [XmlAttribute("VipForceLv")]
    public int VipForceLv;

    [XmlAttribute("CostGem")]
    public int CostGem;

    /// <summary>
    /// Goods and MustGoods are both repeated child elements of one boss element, and each is read
    /// into its own GoodsItemInfo list.
    /// </summary>
    [XmlElement("Goods")]
    public List<GoodsItemInfo> goodsitem = new List<GoodsItemInfo>();

    [XmlAttribute("MapID")]
    public int MapID;

    [XmlAttribute("NameIndex")]
    public int NameIndex;

    [XmlAttribute("ModelID")]
    public int ModelID;

    [XmlAttribute("PosY")]
    public float PosY;

    [XmlAttribute("fScale")]
    public float fScale;

    [XmlAttribute("BossLv")]
    public int BossLv;
    [XmlAttribute("BossEnterLv")]
    public int BossEnterLv;

    [XmlAttribute("SType")]
    public int SType;

    [XmlAttribute("bCanGZ")]
    public int bCanGZ;

    [XmlAttribute("MaxRewardLv")]
    public int MaxRewardLv;

    /// <summary>
    /// BossType is a byte, so an attribute value outside 0 to 255 fails deserialization.
    /// </summary>
    [XmlAttribute("BossType")]
    public byte BossType;

    [XmlAttribute("OrcName")]
    public string OrcName;

    [XmlAttribute("MineScript")]
    public string MineScript = string.Empty;

    [XmlAttribute("BMineOrElite")]
    public int BMineOrElite;

    [XmlAttribute("MineMaxSJ")]
    public int MineMaxSJ;

    [XmlAttribute("MineCurrSJScript")]
    public string MineCurrSJScript = string.Empty;

    [XmlAttribute("EliteCurrBoScript")]
    public string EliteCurrBoScript = string.Empty;

    [XmlAttribute("SLScript")]
    public string SLScript = string.Empty;

    [XmlElement("MustGoods")]
    public List<GoodsItemInfo> MustGoods = new List<GoodsItemInfo>();

    [XmlAttribute("SpecialTimeActiveID")]
    public int SpecialTimeActiveID;
}
