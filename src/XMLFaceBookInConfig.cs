/*
 * Facebook invite configuration read from XML. A FaceBook root holds an InviteList and an empty
 * Recall block. The InviteList has a keep period in days, a script variable name for the invite
 * count, a one-key batch number and Invite tiers. Each tier has a completion Count, a reward
 * script variable and Reward entries; MyReward picks the entry for the main player, and
 * GetInviteInfoByID finds a tier by id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using UnityEngine;


/// <summary>
/// FB的内部系统配置
/// </summary>
[XmlRoot("FaceBook")]
public class XMLFaceBookInConfig : ScriptableObject
{
    //邀请好友的系统配置
    [XmlElement("InviteList")]
    public FaceBookInviteInfo FbInFrInfoList = new FaceBookInviteInfo();

        //邀请老玩家回归
    [XmlElement("Recall")]
    public FaceBookRecallInfo FbInReInfoList = new FaceBookRecallInfo();

}

/// <summary>
/// 游戏FB内部系统配置
/// </summary>
[Serializable][XmlRoot("InviteList")]
public class FaceBookInviteInfo
{

    //邀请好友的时间
    [XmlAttribute("InviteSaveDay")]
    public int InviteSaveDay;

    //邀请人数量-关联脚本参数
    [XmlAttribute("CountScriptVar")]
    public string CountScriptVar;

    //一键批量回归的数值
    [XmlAttribute("OneKeyInviteNum")]
    public int OneKeyInviteNum;

    [XmlElement("Invite")]
    public List<FBInviteInfo> InviteList = new List<FBInviteInfo>();

    /// <summary>
    /// Returns the first tier with a matching id, or null.
    /// </summary>
    public FBInviteInfo GetInviteInfoByID(int id)
    {
        for (int i = 0; i < InviteList.Count;i++ )
        {
            if (InviteList[i].id == id)
            {
                return InviteList[i];
            }
        }
        return null;
    }
}

/// <summary>
/// 每个人邀请数量对应的领取信息
/// </summary>
[Serializable][XmlRoot("Invite")]
public class FBInviteInfo
{
    [XmlAttribute("id")]
    public int id;

    //邀请完成数量
    [XmlAttribute("Count")]
    public int Count;

    //邀请完成后，领取脚本关联参数
    [XmlAttribute("RewardScriptVar")]
    public string RewardScriptVar;

    [XmlElement("Reward")]
    public List<FBInviteInfoReward> Reward = new List<FBInviteInfoReward>();

    /// <summary>
    /// 返回自己的奖品
    /// </summary>
    public FBInviteInfoReward MyReward
    {
        get
        {
            if (Reward == null)
            {
                return null;
            }
            // A single reward is shared by all occupations and returned without checking Occ or
            // the main player. With several rewards, the entry whose Occ equals the main player's
            // byOccupation is chosen: rewards with Occ 1, 2 and 3 and byOccupation 2 yield the
            // second. The result is null when there is no main player, when no Occ matches, or
            // when the list is empty.
            if (Reward.Count == 1)
            {
                return Reward[0];
            }
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer == null)
            {
                return null;
            }
            for (int i = 0; i < Reward.Count; i++)
            {
                if (Reward[i].Occ == UnitySingleton<PlayerManager>.Instance.MainPlayer.byOccupation)
                {
                    return Reward[i];
                }
            }
            return null;
        }
    }


}

/// <summary>
/// 邀请奖励配置
/// </summary>
[Serializable][XmlRoot("Reward")]
public class FBInviteInfoReward
{
    [XmlAttribute("Index")]
    public int Index;

    //奖励数量
    [XmlAttribute("Count")]
    public int Count;

    [XmlAttribute("Occ")]
    public int Occ;
}

//老玩家
[Serializable][XmlRoot("InviteList")]
public class FaceBookRecallInfo
{

}
