#region Header
/** 
 *  描述：RechargeConfig配置文件
 *  版本：2013年10月15日
*/

#region Using Directives


using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

#endregion
#endregion
/// <summary>
/// RechargeItem配置
/// </summary>
[XmlRoot("root")]
public class RechargeConfig : ScriptableObject
{
    /// <summary>
    /// Read from the root element's ShowRedTipID attribute; showRedTip below falls back to an empty
    /// string when its attribute is absent.
    /// </summary>
    [XmlAttribute("ShowRedTipID")]
    public int showRedTipID;

	[XmlAttribute("ShowRedTip")]
	public string showRedTip = string.Empty;
	
	/// <summary>
	/// Holds one entry per repeated Channel element. Every lookup below only searches entries whose
	/// reType equals BaseData.PlatformRechargeType, so products of other channels are invisible to
	/// them.
	/// </summary>
	[XmlElement("Channel")]
    public List<ChannelRechargeInfo> RechargeList = new List<ChannelRechargeInfo>();

    [XmlElement("MonthCard")]
    public MonthCardInfo monthCard = new MonthCardInfo();

    [XmlElement("FirstRecharge")]
    public FirstRechargeInfo firstRecharge = new FirstRechargeInfo();

	/// <summary>
	/// Builds the list shown to the player. It walks the current platform's products in config
	/// order and keeps one only if three checks pass: the main player's level reaches its
	/// LevelLimit, its RechargeType passes the module check, and it is either flagged AlwaysShow or
	/// marked bShowInList by SetGameZGRechargeInfo.
	/// </summary>
	public List<RechargeInfo> GetRechargeList()
    {
        List<RechargeInfo> rechargeList = new List<RechargeInfo>();
        // Read once before the loop. Level 20 against a LevelLimit of 30 skips the product; level
        // 30 keeps it, because the test is strictly less-than.
        int mLevel = UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel;
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (mLevel < RechargeList[i].rechargeList[j].LevelLimit)
                        continue;

                    // Types numbered above RechargeType.ZhenggPoint are dropped while the
                    // ModuleZhengGangMoney function is unavailable; ZhenggPoint itself and lower
                    // types pass either way.
                    if (RechargeList[i].rechargeList[j].RechargeType > (int)RechargeType.ZhenggPoint &&
                        !DataManager.AppConfig.FunctionCanUse((int)ModuleID.ModuleZhengGangMoney))
                        continue;

                    // Only the byte value 1 counts as AlwaysShow here; any other value falls back
                    // to bShowInList.
                    if (RechargeList[i].rechargeList[j].bAlwaysShow == 1 || RechargeList[i].rechargeList[j].bShowInList)
                        rechargeList.Add(RechargeList[i].rechargeList[j]);
                }
            }
        }
        return rechargeList;
    }
    /// <summary>
    /// 根据后台SDKType进行全配置读取
    /// </summary>
    /// <returns></returns>
    public List<RechargeInfo> GetAllRechargeList()
    {
        // Unlike GetRechargeList, applies no level, module or visibility filter, and returns every
        // current-platform product in config order.
        List<RechargeInfo> rechargeList = new List<RechargeInfo>();
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    rechargeList.Add(RechargeList[i].rechargeList[j]);
                }
            }
        }
        return rechargeList;
    }

    /// <summary>
    /// Compares the argument with productName, not ProductID, using an ordinal, case-sensitive
    /// string match. Returns the first match in config order, or null.
    /// </summary>
    public RechargeInfo GetGameRechargeInfo(string productID)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                        return RechargeList[i].rechargeList[j];

                }
            }
        }
        return null;
    }

    /// <summary>
    /// Matches the numeric ProductID instead of the name, returning the first match or null.
    /// </summary>
    public RechargeInfo GetGameRechargeInfoByID(int reID)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].ProductID == reID)
                        return RechargeList[i].rechargeList[j];
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Returns the productName of the first current-platform product whose GemNum equals gem, or an
    /// empty string when none does. Two products with the same GemNum resolve to whichever comes
    /// first.
    /// </summary>
    public string GetProductNameByGem(int gem)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].GemNum == gem)
                        return RechargeList[i].rechargeList[j].productName;
                }
            }
        }
        return string.Empty;
    }

    /// <summary>
    /// Returns -1 when no product matches. That is also the value of a matched product whose
    /// SDKBuyTag was never assigned, so the result alone does not tell the two cases apart.
    /// </summary>
    public int GetGameRechargeSDKBuyTag(string productID)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                        return RechargeList[i].rechargeList[j].SDKBuyTag;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Updates only the first product whose name matches; an unknown productID changes nothing.
    /// </summary>
    public void SetGameRechargeSDKBuyTag(string productID, int Tag)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        RechargeList[i].rechargeList[j].SDKBuyTag = Tag;
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Stores the currency symbol and price on the first product whose name matches. Once a price
    /// of at least Mathf.Epsilon is set, showPrice returns it instead of the configured price.
    /// </summary>
    public void SetGameRechargeCurrency(string productID, string CurrencySymbol, float CurrencyPrice)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].productName.Equals(productID))
                    {
                        RechargeList[i].rechargeList[j].currencytype = CurrencySymbol;
                        RechargeList[i].rechargeList[j].showPrice = CurrencyPrice;
                        return;
                    }
                }
            }
        }
    }
    //清理非永久显示的当前展示信息
    public void ClearGameZGRechargeInfo()
    {
        // Hides every current-platform product whose bAlwaysShow is 0 and empties its reward
        // goods. GetRechargeList then offers such a product again only after SetGameZGRechargeInfo
        // names it. AlwaysShow products keep their state.
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if(RechargeList[i].rechargeList[j].bAlwaysShow == 0)
                    {
                        RechargeList[i].rechargeList[j].bShowInList = false;
                        RechargeList[i].rechargeList[j].rgi.Clear();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Applies one server message to the first current-platform product whose ProductID equals
    /// zgMsg.productId. It marks that product listable, replaces DayMaxBuyNum with maxcount and
    /// rebuilds its reward goods; a message for an unknown ID changes nothing.
    /// </summary>
    public void SetGameZGRechargeInfo(MSGS2C_MC_REALMONEYBUY_INFO zgMsg)
    {
        for (int i = 0; i < RechargeList.Count; ++i)
        {
            if (RechargeList[i].reType == BaseData.PlatformRechargeType)
            {
                for (int j = 0; j < RechargeList[i].rechargeList.Count; j++)
                {
                    if (RechargeList[i].rechargeList[j].ProductID == zgMsg.productId)
                    {
                        RechargeList[i].rechargeList[j].bShowInList = true;
                        RechargeList[i].rechargeList[j].DayMaxBuyNum = zgMsg.maxcount;
                        // Cleared first, so rewards from an earlier message are replaced rather
                        // than appended to.
                        RechargeList[i].rechargeList[j].rgi.Clear();
                        for( int k = 0; k < zgMsg.rewardgood.Length; k++ )
                        {
                            // Keeps only rewards with both gIndex and num above 0. For entries
                            // {gIndex 0, num 5} and {gIndex 12, num 3}, only the second is added.
                            if( zgMsg.rewardgood[k].gIndex > 0 && zgMsg.rewardgood[k].num > 0 )
                                RechargeList[i].rechargeList[j].rgi.Add(zgMsg.rewardgood[k]);
                        }
                        return;
                    }
                }
            }
        }
    }
    //计算月卡多少天返回优惠券
    public int MonthCardReward(int day)
    {
        // Delegates to MonthCardInfo.MonthCardReward, which returns the coupon count for an exact
        // day match, or 0.
        return monthCard.MonthCardReward(day);
    }
}

/// <summary>
/// Maps one Channel element: its reType attribute selects the platform, and its repeated recharge
/// elements become the product list.
/// </summary>
[Serializable]
public class ChannelRechargeInfo
{
    [XmlAttribute("reType")]
    public int reType;

    [XmlElement("recharge")]
    public List<RechargeInfo> rechargeList = new List<RechargeInfo>();

}
/// <summary>
/// One recharge product. Most fields come from XML attributes, while bShowInList, SDKBuyTag and the
/// displayed currency and price are changed at runtime by RechargeConfig.
/// </summary>
[Serializable]
[XmlRoot("recharge")]
public class RechargeInfo
{
    [XmlAttribute("bShowRed")]
    public byte bShowRed;

    [XmlAttribute("productName")]
    public string productName;

    [XmlAttribute("productDesc")]
    public int productDesc;

    [XmlAttribute("productShowName")]
    public string productShowName;

    [XmlAttribute("productShowDesc")]
    public string productShowDesc;

    [XmlAttribute("tipStringID1")]
    public int tipStringID1;

    [XmlAttribute("tipStringID2")]
    public int tipStringID2;

    [XmlAttribute("tipStringID3")]
    public int tipStringID3;

    [XmlAttribute("productWandM")]
    public int productWandM;

    [XmlAttribute("firstgem")]
    public int firstgem;

    [XmlAttribute("price")]
    public float price;

    [XmlAttribute("GoToThirdRechargeWeb")]
    public byte GoToThirdRechargeWeb = 0;

    /// <summary>
    /// Display price override. It stays 0 until SetGameRechargeCurrency stores a value, and while
    /// it is 0 showPrice falls back to price.
    /// </summary>
    private float _ShowPrice = 0;

    [XmlAttribute("gemNum")]
    public int GemNum;

    [XmlAttribute("currencytype")]
    public string currencytype;

    [XmlAttribute("RechargeType")]
    public int RechargeType = 1;

    [XmlAttribute("cardID")]
    public int cardID;

    [XmlAttribute("icon")]
    public string icon;

    [XmlAttribute("productId")]
    public int ProductID;//编号

    [XmlAttribute("iconScale")]
    public int iconScale;

    [XmlAttribute("cardicon")]
    public string cardicon;

    [XmlAttribute("FirstDoubleScript")]
    public string FirstDoubleScript;

    [XmlAttribute("DayMaxBuyNum")]
    public int DayMaxBuyNum;

    [XmlAttribute("BuyScript")]
    public string BuyScript;

    [XmlAttribute("free")]
    public int free;

    [XmlAttribute("excoupons")]
    public int excoupons;

    /// <summary>
    /// In GetRechargeList only 1 makes the product show regardless of bShowInList.
    /// ClearGameZGRechargeInfo resets only entries where this is 0.
    /// </summary>
    [XmlAttribute("AlwaysShow")]
    public byte bAlwaysShow = 0;

    /// <summary>
    /// Set to true by SetGameZGRechargeInfo, and set back to false by ClearGameZGRechargeInfo for
    /// entries whose bAlwaysShow is 0.
    /// </summary>
    public bool bShowInList = false;

    [XmlAttribute("LevelLimit")]
    public int LevelLimit;

    /// <summary>
    /// Reward goods from recGood elements. For products whose bAlwaysShow is 0,
    /// SetGameZGRechargeInfo replaces this list and ClearGameZGRechargeInfo empties it.
    /// </summary>
    [XmlElement("recGood")]
    public List<RechargeGoodI> rgi = new List<RechargeGoodI>();

    /// <summary>
    /// Stays -1 until SetGameRechargeSDKBuyTag assigns a tag.
    /// </summary>
    public int SDKBuyTag = -1;

    [XmlAttribute("LogoIconName")]
    public string LogoIconName;

    /// <summary>
    /// Treats an override below Mathf.Epsilon as unset. With price 6 and no override it returns 6;
    /// after showPrice = 0.99 it returns 0.99; assigning 0 makes it return 6 again.
    /// </summary>
    public float showPrice
    {
        get
        {
            if (_ShowPrice < Mathf.Epsilon)
                return price;
            return _ShowPrice;
        }
        set
        {
            _ShowPrice = value;
        }
    }
}

///月卡每日赠送优惠券
[Serializable]
[XmlRoot("MonthCard")]
public class MonthCardInfo
{
    [XmlAttribute("weekScript")]
    public string weekScript;

    [XmlAttribute("monthScript")]
    public string monthScript;

    [XmlAttribute("GemCost")]
    public int GemCost;  //购买30天花费这么多钻石
    [XmlElement("MonthCI")]
    public List<MonthCardReward> mcr = new List<MonthCardReward>();

    /// <summary>
    /// Linear search for the entry whose day equals the argument. With one entry {day 7, Coupon
    /// 10}, day 7 gives 10 and day 8 gives 0, so days that are not listed earn nothing.
    /// </summary>
    public int MonthCardReward(int day)
    {
        for (int i = 0; i < mcr.Count; i++)
        {
            if (mcr[i].day == day)
                return mcr[i].Coupon;
        }
        return 0;
    }
}

[Serializable]
public class MonthCardReward
{
    [XmlAttribute("day")]
    public int day;

    [XmlAttribute("Coupon")]
    public int Coupon;
}

/// <summary>
/// One reward good. SetGameZGRechargeInfo stores an entry only when both gIndex and num are above
/// 0.
/// </summary>
[Serializable]
public class RechargeGoodI
{
    [Member(0)]
    [XmlAttribute("gIndex")]
    public int gIndex;

    [Member(1)]
    [XmlAttribute("num")]
    public int num;
}
