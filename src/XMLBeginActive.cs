/*
 * Event configuration. XMLBeginActive reads one ActiveParty block and one ActiveElder block from
 * <Root>. Each block holds a list searched linearly by id, and the search returns null when
 * nothing matches. ApPartyInfo carries reward rows, whose RewardState is written through
 * UpdateRewardState, and go-to entries. GetRewardList, MySkillID and MyWardList filter by the main
 * player's byOccupation, read from PlayerManager.Instance.MainPlayer, so they need that player to
 * exist. XMLBeginGift is a separate <Root> holding gift data indexed by day.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[XmlRoot("Root")]
public class XMLBeginActive : UnityEngine.ScriptableObject 
{

    /// <summary>
    /// A single object marked XmlElement maps to one &lt;ActiveParty&gt; child. If that child is
    /// missing, the empty instance from the initializer remains.
    /// </summary>
    [XmlElement("ActiveParty")]
    public ActivePartyInfo PartyInfoList = new ActivePartyInfo();


    [XmlElement("ActiveElder")]
    public ActiveElderInfo ElderInfoList = new ActiveElderInfo();
}

/// <summary>
/// XmlRoot on these nested types only takes effect when a type is deserialized as the top element.
/// Inside &lt;Root&gt;, the XmlElement names on the fields decide the element names.
/// </summary>
[Serializable, XmlRoot("ActiveParty")]
public class ActivePartyInfo
{
    [XmlAttribute("id")]
    public int id;

    [XmlElement("PartyInfo")]
    public List<ApPartyInfo> ApPartyInfoList = new List<ApPartyInfo>();


    /// <summary>
    /// Returns the first entry with that id, or null when there is none, so callers must check the
    /// result.
    /// </summary>
    public ApPartyInfo GetApPartyInfoByID(int id)
    {
        for (int i = 0; i < ApPartyInfoList.Count; i++)
        {
            if (ApPartyInfoList[i].id == id)
            {
                return ApPartyInfoList[i];
            }
        }
        return null;
    }
}

[Serializable, XmlRoot("PartyInfo")]
public class ApPartyInfo
{

    [XmlAttribute("id")]
    public int id;


    [XmlAttribute("StringID")]
    public int StringID;


    [XmlAttribute("StartDay")]
    public int StartDay;

    [XmlAttribute("EndDay")]
    public int EndDay;

    [XmlAttribute("RightDes1")]
    public int RightDes1;

    [XmlAttribute("RightDes2")]
    public int RightDes2;

    [XmlAttribute("RightDes3")]
    public int RightDes3;

    [XmlAttribute("bRanking")]
    public int bRanking;

    [XmlAttribute("HelpDesID")]
    public int HelpDesID;

    /// <summary>
    /// 领取奖励
    /// </summary>
    [XmlElement("List")]
    public List<ApPartyReward> ApPartyReward = new List<ApPartyReward>();

    /// <summary>
    /// 前往处理
    /// </summary>
    [XmlElement("GoList")]
    public List<ApPartyGoWay> ApPartyGoWay = new List<ApPartyGoWay>();

    /// <summary>
    /// Returns the first go-to entry with a matching id, or null.
    /// </summary>
    public ApPartyGoWay GetApPartyGoWayByID(int id)
    {
        for (int i = 0; i < this.ApPartyGoWay.Count; i++)
        {
            if (this.ApPartyGoWay[i].id == id)
            {
                return this.ApPartyGoWay[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Only StartDay is compared. With StartDay 3, day 2 gives false, and day 3 and every later day
    /// give true.
    /// </summary>
    public bool GetOpenState(int dayNum)
    {
        return dayNum >= this.StartDay;
    }

    /// <summary>
    /// 根据ID 更新对应的状态
    /// </summary>
    public void UpdateRewardState(int id, int state)
    {
        // Unlike the lookups, this sets RewardState on every reward row with the given id. An
        // unknown id leaves everything unchanged.
        for (int i = 0; i < this.ApPartyReward.Count; i++)
        {
            if (this.ApPartyReward[i].id == id)
            {
                this.ApPartyReward[i].RewardState = state;
            }
        }
    }
}

[Serializable, XmlRoot("List")]
public class ApPartyReward
{
    [XmlAttribute("id")]
    public int id;

    [XmlAttribute("Des")]
    public int Des;

    /// <summary>
    /// With no Xml attribute on it, XmlSerializer treats this field as a &lt;RewardState&gt; child
    /// element. At runtime UpdateRewardState writes it.
    /// </summary>
    public int RewardState;

    [XmlElement("Reward")]
    public List<ApPartyRewardList> ApPartyRewardList = new List<ApPartyRewardList>();


    /// <summary>
    /// Each get builds a new list. A row with Occ 0 is kept for every player; any other Occ must
    /// equal the main player's byOccupation. For example, rows with Occ 0 and Occ 2 and a player
    /// occupation of 1 yield only the Occ 0 row.
    /// </summary>
    public List<ApPartyRewardList> GetRewardList
    {
        get {
            List<ApPartyRewardList> list=new List<ApPartyRewardList>();
            for (int i = 0; i < this.ApPartyRewardList.Count; i++)
            {
                if (this.ApPartyRewardList[i].Occ == 0)
                {
                    list.Add(this.ApPartyRewardList[i]);
                }
                else if (this.ApPartyRewardList[i].Occ == PlayerManager.Instance.MainPlayer.byOccupation)
                {
                    list.Add(this.ApPartyRewardList[i]);
                }
            }
            return list;
        }
    }
}

[Serializable, XmlRoot("Reward")]
public class ApPartyRewardList
{
    [XmlAttribute("Index")]
    public int Index;

    [XmlAttribute("Count")]
    public int Count;

    [XmlAttribute("Occ")]
    public int Occ;
}

[Serializable, XmlRoot("GoList")]
public class ApPartyGoWay
{
    [XmlAttribute("id")]
    public int id;

    [XmlAttribute("name")]
    public int name;


    /// <summary>
    /// goInfo has no initializer, so it stays null when an entry has no &lt;GOWAY&gt; child.
    /// </summary>
    [XmlElement("GOWAY")]
    public GoWayInfo goInfo;

    [XmlAttribute("spIcon")]
    public string spIcon=string.Empty;
}

/// <summary>
/// XMLBeginGift has its own &lt;Root&gt; and holds one BGiftDayInfo for each &lt;Day&gt; element.
/// </summary>
[XmlRoot("Root")]
public class XMLBeginGift : UnityEngine.ScriptableObject
{
    [XmlElement("Day")]
    public List<BGiftDayInfo> DayInfoList = new List<BGiftDayInfo>();
}

[Serializable]
[XmlRoot("Day")]
public class BGiftDayInfo
{
    /// <summary>
    /// 第几天的信息,对应的是 开服天数
    /// </summary>
    [XmlAttribute("DayID")]
    public int DayID;

    /// <summary>
    /// 当天所有职业必送的商品 如元宝
    /// </summary>
    [XmlAttribute("BestGoodsID")]
    public int BestGoodsID;

    /// <summary>
    /// 标记为所有职业所对应的商品能否购买，
    /// 0-所有职业，可以购买，1-对应职业可以购买，不能购买显示未开通,不存的BegainGoodsList值为-1的表示所有职业都全部开放
    /// </summary>
    [XmlAttribute("Bocc")]
    public int Bocc;

    /// <summary>
    /// 按职业对应表格
    /// </summary>
    [XmlElement("GoodsList")]
    public BeginGoodsList GoodsList = new BeginGoodsList();
}


[Serializable, XmlRoot("ActiveElder")]
public class ActiveElderInfo
{
    [XmlAttribute("id")]
    public int id;

    [XmlElement("ElderInfo")]
    public List<AeElderInfo> AeElderInfoList = new List<AeElderInfo>();

    /// <summary>
    /// Returns the first elder entry with that id, or null when none matches.
    /// </summary>
    public AeElderInfo GetAeElderInfoByID(int id)
    {
        for (int i = 0; i < AeElderInfoList.Count; i++)
        {
            if (AeElderInfoList[i].id == id)
            {
                return AeElderInfoList[i];
            }
        }
        return null;
    }
}

[Serializable, XmlRoot("ElderInfo")]
public class AeElderInfo
{
    [XmlAttribute("id")]
    public int id;


    [XmlAttribute("StringID")]
    public int StringID;

    [XmlAttribute("skillid")]
    public int skillid;

    [XmlAttribute("tipid")]
    public int tipid;

    [XmlAttribute("lastid")]
    public int lastid;


    [XmlElement("RewardSill")]
    public List<AeElderSkill> AeElderSkillList = new List<AeElderSkill>();


    /// <summary>
    /// This field is named AeElderInfoList but holds AeElderDist rows read from repeated
    /// &lt;dist&gt; elements.
    /// </summary>
    [XmlElement("dist")]
    public List<AeElderDist> AeElderInfoList = new List<AeElderDist>();



    public int MySkillID
    {
        get
        {
            // Returns the skillid of the first row whose Occ equals the main player's occupation.
            // There is no Occ 0 wildcard here, and the result is 0 when nothing matches.
            for (int i = 0; i < AeElderSkillList.Count; i++)
            {
                if (AeElderSkillList[i].Occ == PlayerManager.Instance.MainPlayer.byOccupation)
                {
                    return AeElderSkillList[i].skillid;
                }
            }
            return 0;
        }
    }
}

[Serializable, XmlRoot("RewardSill")]
public class AeElderSkill
{
    [XmlAttribute("Occ")]
    public int Occ;

    [XmlAttribute("skillid")]
    public int skillid;
}
[Serializable, XmlRoot("dist")]
public class AeElderDist
{
    [XmlAttribute("did")]
    public int did;

    [XmlAttribute("type")]
    public int type;

    [XmlAttribute("value")]
    public int value;

    [XmlAttribute("rewardcointype")]
    public int rewardcointype;

    [XmlAttribute("rewardnum")]
    public int rewardnum;

    [XmlAttribute("StringID")]
    public int StringID;

    /// <summary>
    /// Again named AeElderInfoList, this list holds AeElderDistGoods read from &lt;dreward&gt;
    /// children.
    /// </summary>
    [XmlElement("dreward")]
    public List<AeElderDistGoods> AeElderInfoList = new List<AeElderDistGoods>();


    /// <summary>
    /// 显示奖励
    /// </summary>
    public List<AeElderDistGoods> MyWardList
    {
        get
        {
            // Builds a new list on each get. An occlimit of 0 keeps the entry for every
            // occupation, and any other value must equal the main player's byOccupation. The
            // continue statements add each entry at most once.
            List<AeElderDistGoods> list = new List<AeElderDistGoods>();
            for (int i = 0; i < AeElderInfoList.Count; i++)
            {
                if (AeElderInfoList[i].occlimit == 0)
                {
                    list.Add(AeElderInfoList[i]);
                    continue;
                }
                if (AeElderInfoList[i].occlimit == PlayerManager.Instance.MainPlayer.byOccupation)
                {
                    list.Add(AeElderInfoList[i]);
                    continue;
                }
            }
            return list;
        }
    }
}

[Serializable, XmlRoot("dreward")]
public class AeElderDistGoods
{
    [XmlAttribute("goodsindex")]
    public int goodsindex;

    [XmlAttribute("occlimit")]
    public int occlimit;
}
