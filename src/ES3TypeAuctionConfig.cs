/*
 * Defines the XML-bound data for an auction config. The root ScriptableObject splits into buy-side
 * filter groups (types, quality, level ranges, occupations) and sell-side limits. Each filter
 * group is a list of entries pairing an Index and a StringID with a value. AuctionBuyType also
 * exposes myList, which filters its sub-type entries by the main player's level each time it is
 * read.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class AuctionConfig : ScriptableObject
{
    [XmlElement("BuyConfig")]public AuctionBuyInfo BuyInfo = new AuctionBuyInfo();
    [XmlElement("SellConfig")]public AuctionSellInfo SellInfo = new AuctionSellInfo();
}

[Serializable()]
[XmlRoot("SellConfig")]
public class AuctionSellInfo
{
    [XmlAttribute("MaxSellGroup")]public int MaxSell;
    [XmlAttribute("SellGroupScript")] public string MaxSellScript;
    [XmlAttribute("MaxPrice")]public int MaxPrice;
}


[Serializable()]
[XmlRoot("BuyConfig")]
public class AuctionBuyInfo
{
    /// <summary>
    /// XmlElement on a list means each BuyType element sits directly under BuyConfig, with no
    /// wrapper element.
    /// </summary>
    [XmlElement("BuyType")]public List<AuctionBuyType> buyType = new List<AuctionBuyType>();
    [XmlElement("BuyQuality")]public AuctionQualityInfo qualityInfo = new AuctionQualityInfo();
    [XmlElement("BuyLevel")]public AuctionLevelInfo levelInfo = new AuctionLevelInfo();
    [XmlElement("BuyOcc")] public AuctionOccInfo OccInfo = new AuctionOccInfo();
}


[Serializable()]
[XmlRoot("BuyType")]
public class AuctionBuyType
{
    [XmlAttribute("Type")]public int Type;
    [XmlAttribute("StringID")]public int StringID;
    [XmlElement("List")] public List<AuctionBuyTypeList> list = new List<AuctionBuyTypeList>();

    /// <summary>
    /// Builds a new list on every read, keeping in their configured order only the entries whose
    /// Level is at or below the main player's level. The serialized list is never changed. For
    /// example, entries with Level 1, 20 and 40 and a level-25 player give the first two.
    /// </summary>
    public List<AuctionBuyTypeList> myList
    {
        get
        {
            // This local shadows the field, so the serialized entries are reached through
            // this.list.
            List<AuctionBuyTypeList> list = new List<AuctionBuyTypeList>();
            // With no main player, an empty list is returned rather than every entry.
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
                return list;
            int level = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
            for (int i = 0; i < this.list.Count; i++)
            {
                if(level >= this.list[i].Level)
                {
                    list.Add(this.list[i]);
                }
            }
            return list;
        }
    }
}

[Serializable()]
[XmlRoot("List")]
public class AuctionBuyTypeList
{
    [XmlAttribute("Index")]public int Index;
    [XmlAttribute("StringID")]public int StringID;
    [XmlAttribute("Type")]public int Type;
    [XmlAttribute("ValueType")]public int ValueType;
    [XmlAttribute("Level")]public int Level;
}

[Serializable()]
[XmlRoot("BuyQuality")]
public class AuctionQualityInfo
{
    [XmlElement("List")]public List<AuctionQualityList> list = new List<AuctionQualityList>();
}
[Serializable()]
[XmlRoot("List")]
public class AuctionQualityList
{
    [XmlAttribute("Index")]public int Index;
    [XmlAttribute("StringID")]public int StringID;
    [XmlAttribute("value")]public int value;
}

[Serializable()]
[XmlRoot("BuyLevel")]
public class AuctionLevelInfo
{
    [XmlElement("List")]public List<AuctionLevelList> list = new List<AuctionLevelList>();
}
[Serializable()]
[XmlRoot("List")]
public class AuctionLevelList
{
    [XmlAttribute("Index")]public int Index;
    [XmlAttribute("StringID")]public int StringID;
    [XmlAttribute("value")]public int value;
    [XmlAttribute("min")]public int min;
    [XmlAttribute("max")]public int max;

}

[Serializable]
[XmlRoot("BuyOcc")]
public class AuctionOccInfo
{
    [XmlElement("List")] public List<AuctionOccList> list = new List<AuctionOccList>();
}
[Serializable()]
[XmlRoot("List")]
public class AuctionOccList
{
    [XmlAttribute("Index")] public int Index;
    [XmlAttribute("StringID")] public int StringID;
    [XmlAttribute("value")] public int value;

}
