/*
 * Defines friend relation messages that all share GC2S_MSGID.GC2S_MSGID_RELATION and are told
 * apart by the NRELATIONENUM value stored in Param. They cover adding, removing and updating
 * friends, recommendation and search results, friend lists, invitation codes and rewards, Facebook
 * invite names and intimacy changes. FriendInfo and FriendRecommendInfo are the shared records.
 * Besides their Member fields, both offer OutTime, the time since the stored logout value against
 * Global.ServerTime. FriendInfo can also build a UIChatRoleInfo or a random test record.
 */
using System;

public class MSGS2C_NRELATION : MSGLOGIC2C
{
    [Member(0)]
    public Byte Param;

    /// <summary>
    /// The parameterless form passes subtype 0; derived classes use the byte form through their own
    /// constructors.
    /// </summary>
    public MSGS2C_NRELATION() : this(0) { }
    public MSGS2C_NRELATION(Byte type) : base((Byte)GC2S_MSGID.GC2S_MSGID_RELATION)
    {
        Param = type;
    }
    
}
//好友
public class MSGS2C_NRELATION_ADD_FORWARD : MSGS2C_NRELATION
{
    /// <summary>
    /// This forward notice carries the shorter FriendRecommendInfo, while MSGS2C_NRELATION_ADD
    /// below carries a full FriendInfo.
    /// </summary>
    [Member(0)]
    public Int32 nType;
    [Member(1)]
    public FriendRecommendInfo data;

    public MSGS2C_NRELATION_ADD_FORWARD()
        : base((Byte)NRELATIONENUM.ADDFORWARD)
    {
        nType = 0;
    }
}
public class MSGS2C_NRELATION_ADD : MSGS2C_NRELATION
{
    [Member(0)]
    public Int32 nType;
    [Member(1)]
    public FriendInfo data;

    public MSGS2C_NRELATION_ADD()
        : base((Byte)NRELATIONENUM.ADD)
    {
        nType = 0;
    }
}
/// <summary>
/// Full friend record used by lists and add notices; fields up to intimacy carry Member indices,
/// while OutTime and the helper methods only read values already stored.
/// </summary>
public class FriendInfo
{
    [Member(0)]
    public UInt32 id;			//好友角色id
    [Member(1, CONST.USER_NAME_LENGTH)]
    public String szName;
    [Member(2)]
    public UInt32 level;
    [Member(3)]
    public Byte occupation;				//角色职业类型
    [Member(4)]
    public Byte occStage;
    [Member(5)]
    public UInt32 knight;
    [Member(6)]
    public UInt16 headid;
    [Member(7)]
    public UInt32 addtime;		//添加时间
    [Member(8)]
    public UInt32 applytime;		//申请时间
    [Member(9)]
    public UInt32 hellotime;		//打招呼时间
    [Member(10)]
    public UInt32 behellotime;		//被打招呼时间
    [Member(11)]
    public UInt32 OffLineTime;				//离线时间
    [Member(12)]
    public UInt32 killcount;			//击杀次数
    [Member(13)]
    public UInt32 bekillcount;			//被击杀次数
    [Member(14)]
    public UInt32 mapid;				//地图编号
    [Member(15)]
    public UInt32 switchid;			//地图switch id
    [Member(16)]
    public Int32 intimacy;

    //局部数据
    public FriendInfo()
    {
        id = 0;			//好友角色id
        szName = String.Empty;
        level = 0;
        occupation = 0;				//角色职业类型
        occStage = 0;
        knight = 0;
        headid = 0;
        addtime = 0;		//添加时间
        applytime = 0;		//申请时间
        hellotime = 0;		//打招呼时间
        intimacy = 0;
    }
    /// <summary>
    /// Returns 0 when OffLineTime is 0; otherwise divides Global.ServerTime by 1000 and subtracts
    /// OffLineTime, for example 5,000,000 / 1000 - 4,000 = 1,000.
    /// </summary>
    public uint OutTime
    {
        get
        {
            if (0 == OffLineTime)
            {
                return 0;
            }

            // A logout time after the server time wraps around in the uint cast.
            return (uint)(Global.ServerTime / 1000 - OffLineTime);
        }

    }
    /// <summary>
    /// Builds a new UIChatRoleInfo from name, id, level, knight and intimacy on each call; no other
    /// fields are passed.
    /// </summary>
    public UIChatRoleInfo GetUIRoleInfo()
    {
        UIChatRoleInfo uiChatRoleInfo = new UIChatRoleInfo(szName, id , level , knight,intimacy);
        return uiChatRoleInfo;
    }

    /// <summary>
    /// Fills a record for testing: the name is the id in decimal, and UnityEngine.Random.Range with
    /// int bounds excludes the upper bound, so level is 1 to 299 and occupation and headid are 1 to
    /// 3.
    /// </summary>
    public static FriendInfo CreateTest(UInt32 id)
    {
        FriendInfo temp = new FriendInfo();
        temp.id = id;
        temp.szName = id.ToString();
        temp.level = (UInt32)UnityEngine.Random.Range(1,300);
        temp.occupation = (byte)UnityEngine.Random.Range(1, 4);  
        temp.headid = (UInt16)UnityEngine.Random.Range(1, 4);
        temp.addtime = 0;
        temp.applytime = 0;
        temp.hellotime = 0;
        temp.intimacy = 0;
        return temp;
    }
}
public class MSGS2C_NRELATION_REMOVE : MSGS2C_NRELATION
{
    [Member(0)]
    public Int32 nType;
    [Member(1)]
    public UInt32 id;

    public MSGS2C_NRELATION_REMOVE()
        : base((Byte)NRELATIONENUM.REMOVE)
    {
        nType = 0;
        id = 0;
    }
}
/// <summary>
/// Carries most FriendInfo values but no name, occupation or head id, and names the logout time
/// offtime rather than OffLineTime.
/// </summary>
public class MSGS2C_NRELATION_UPDATE : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 id;			//好友角色id
    [Member(1)]
    public UInt32 level;
    [Member(2)]
    public UInt32 addtime;		//添加时间
    [Member(3)]
    public UInt32 applytime;		//申请时间
    [Member(4)]
    public UInt32 hellotime;		//打招呼时间
    [Member(5)]
    public UInt32 behellotime;		//被打招呼时间
    [Member(6)]
    public UInt32 offtime;				//离线时间
    [Member(7)]
    public UInt32 killcount;			//击杀次数
    [Member(8)]
    public UInt32 bekillcount;			//被击杀次数
    [Member(9)]
    public UInt32 mapid;				//地图编号
    [Member(10)]
    public UInt32 switchid;			//地图switch id
    [Member(11)]
    public UInt32 knight;
    [Member(12)]
    public Int32 intimacy;

    public MSGS2C_NRELATION_UPDATE() : base((Byte)NRELATIONENUM.UPDATE) { }
}
public class MSGS2C_NRELATION_RECOMMENDLIST : MSGS2C_NRELATION
{
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public FriendRecommendInfo[] data;

    public MSGS2C_NRELATION_RECOMMENDLIST() : base((Byte)NRELATIONENUM.RECOMMENDLIST) { }
}
/// <summary>
/// Short player record used for recommendations, search results and forward add notices; only the
/// first seven fields carry Member indices.
/// </summary>
public class FriendRecommendInfo//推荐列表
{
    [Member(0)]
    public UInt32 charid;		//好友角色id
    [Member(1)]
    public UInt32 level;
    [Member(2)]
    public Byte occ;				//角色职业类型
    [Member(3)]
    public Byte occStage;
    [Member(4)]
    public UInt32 faceid;			//角色头像ID
    [Member(5, CONST.USER_NAME_LENGTH)]
    public String szCharName;
    [Member(6)]
    public UInt32 OfflineTime;
    //常驻数据
    public Boolean bSend;

    /// <summary>
    /// Same rule as FriendInfo.OutTime, but the division is done in float and the uint cast
    /// truncates: 5,000,500 / 1000 = 5000.5, minus 4000 gives 1000.5, returned as 1000.
    /// </summary>
    public uint OutTime
    {
        get
        {
            if (0 == OfflineTime)
            {
                return 0;
            }

            return (uint)((float)Global.ServerTime / 1000 - OfflineTime);
        }

    }
}

//管理好友
public class MSGS2C_NRELATION_FRIENDS_SEARCH : MSGS2C_NRELATION
{
    [Member(0)]
    public FriendRecommendInfo serchData;				//查询角色数据

    /// <summary>
    /// Private constructor: code outside this class cannot create the search result with new.
    /// </summary>
    private MSGS2C_NRELATION_FRIENDS_SEARCH()
        : base((byte)NRELATIONENUM.SEARCH)
    {
        
    }
}
public class MSGS2C_NRELATION_FRIENDS_HELLO : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 id;

    public MSGS2C_NRELATION_FRIENDS_HELLO()
        : base((Byte)NRELATIONENUM.HELLO)
    {
        id = 0;
    }
}

//获取关系列表
public class MSGS2C_NRELATION_LIST : MSGS2C_NRELATION
{
    [Member(0)]
    public Int32 nType;					//关系群组
    /// <summary>
    /// num names the FriendInfo array that follows it at index 2.
    /// </summary>
    [Member(1, "data")]
    public Int32 num;
    [Member(2)]
    public FriendInfo[] data;

    public MSGS2C_NRELATION_LIST()
        : base((Byte)NRELATIONENUM.LIST)
    {
        nType = 0;
        num = 0;
    }

}

//是否允许被加好友
public class MSGS2C_NRELATION_FRIEND_APPLYALLOWED : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 allowedflag;

    public MSGS2C_NRELATION_FRIEND_APPLYALLOWED()
        : base((byte)NRELATIONENUM.APPLYALLOWED)
    {
        allowedflag = 0;
    }
}

//被动移除申请通告
public class MSGS2C_NRELATION_FRIENDAPPLYREMOVE : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 id;			//好友角色id

    public MSGS2C_NRELATION_FRIENDAPPLYREMOVE()
        : base((Byte)NRELATIONENUM.APPLYREMOVE)
    {
        id = 0;
    }
}

//邀请信息数据更新
public class MSGS2C_NRELATION_INVITEVALUPDATE : MSGS2C_NRELATION
{
    [Member(0)]
    public Int32 nInviteType;					//邀请类型：绑定类型,推荐类型,邀请类型
    [Member(1)]
    public Int32 nInviteIdx;					//邀请索引
    [Member(2)]
    public Int32 nInviteVal;				    //邀请数值
    public MSGS2C_NRELATION_INVITEVALUPDATE()
        : base((Byte)NRELATIONENUM.INVITEVALUPDATE)
    {
        nInviteType = 0;
        nInviteIdx = 0;
        nInviteVal = 0;
    }
}

public class MSGS2C_NRELATION_INVITEINFO : MSGS2C_NRELATION
{
    /// <summary>
    /// num comes first but names data, which sits after the two invite codes at index 3.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;			    		//邀请信息数量
    [Member(1)]
    public UInt32 nSelfInviteCode;				//自己的邀请ID
    [Member(2)]
    public UInt32 nBindInviteCode;				//绑定邀请ID
    [Member(3)]
    public InvitationInfo[] data;

    public MSGS2C_NRELATION_INVITEINFO()
        : base((Byte)NRELATIONENUM.INVITEINFO)
    {
        num = 0;
        nSelfInviteCode = 0;
        nBindInviteCode = 0;
    }
}
/// <summary>
/// One invitation entry; its type, index and value fields match those of
/// MSGS2C_NRELATION_INVITEVALUPDATE, and nReward adds a flag.
/// </summary>
public class InvitationInfo
{
    [Member(0)]
    public Int32 nInviteType;					//邀请类型：绑定类型,推荐类型,邀请类型
    [Member(1)]
    public Int32 nInviteIdx;					//邀请索引
    [Member(2)]
    public Int32 nInviteVal;				    //邀请数值
    [Member(3)]
    public Int32 nReward;					    //是否已经发放了奖励	
}
//领取奖励
public class MSGS2C_NRELATION_INVITEREWARD : MSGS2C_NRELATION
{
    [Member(0)]
    public Int32 nInviteType;					//邀请类型：绑定类型,推荐类型,邀请类型
    [Member(1)]
    public Int32 nInviteIdx;					//邀请索引
    public MSGS2C_NRELATION_INVITEREWARD()
        : base((Byte)NRELATIONENUM.INVITEREWARD)
    {
        nInviteType = 0;
        nInviteIdx = 0;
    }
}

//填写邀请ID
public class MSGS2C_NRELATION_BEINVITEREWARD : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 nInviteCode;				    //邀请码
    public MSGS2C_NRELATION_BEINVITEREWARD()
        : base((Byte)NRELATIONENUM.BEINVITEREWARD)
    {
        nInviteCode = 0;
    }
}

//领取FACEBOOK的邀请列表信息
public class MSGS2C_NRELATION_FACEBOOK_INVITELIST : MSGS2C_NRELATION
{
    /// <summary>
    /// num names the data array of FacebookInviteName entries.
    /// </summary>
    [Member(0, "data")]
    public Int32 num;			    //邀请信息数量
    [Member(2)]
    public FacebookInviteName[] data;			//facebook的ID姓名列表

    public MSGS2C_NRELATION_FACEBOOK_INVITELIST()
        : base((Byte)NRELATIONENUM.FACEBOOK_INVITELIST)
    {
        num = 0;
    }
}
public class FacebookInviteName
{
    [Member(0, 128)]
    public String nameID;			//Facebook的ID姓名
}

//合并的FACEBOOK的奖励信息
public class MSGS2C_NRELATION_FACEBOOK_INVITEREWARD : MSGS2C_NRELATION
{
    [Member(0, 128)]
    public String nameID;           //facebook的邀请人的ID

    public MSGS2C_NRELATION_FACEBOOK_INVITEREWARD()
        : base((Byte)NRELATIONENUM.FACEBOOK_INVITEREWARD)
    {
    }
}

//绑定IDPLAY账号的信息结果
public class MSGS2C_NRELATION_IDPLAY_BINDRESULT : MSGS2C_NRELATION
{
    /// <summary>
    /// Has no fields of its own, so the subtype in Param is all it carries.
    /// </summary>
    public MSGS2C_NRELATION_IDPLAY_BINDRESULT()
        : base((Byte)NRELATIONENUM.IDPLAY_BINDRESULT)
    {
    }
}

//--------亲密度相关
//亲密度属性
public class MSGS2C_NRELATION_INTIMACY : MSGS2C_NRELATION
{
    /// <summary>
    /// Carries one friend id and its intimacy value, while MSGS2C_NRELATION_UPDATE_INTIMACY below
    /// also carries an add type and a flower index.
    /// </summary>
    [Member(0)]
    public UInt32 nID;
    [Member(1)]
    public Int32 nIntimacyValue;

    public MSGS2C_NRELATION_INTIMACY()
        : base((Byte)NRELATIONENUM.INTIMACY)
    {
        nID = 0;
        nIntimacyValue = 0;
    }
}
//亲密度属性值更新
public class MSGS2C_NRELATION_UPDATE_INTIMACY : MSGS2C_NRELATION
{
    [Member(0)]
    public UInt32 nFriendID;
    [Member(1)]
    public Int32 nValue;
    [Member(2)]
    public Int32 nAddType;
    [Member(3)]
    public Int32 nFlowerIndex;

    public MSGS2C_NRELATION_UPDATE_INTIMACY()
        : base((Byte)NRELATIONENUM.UPDATE_INTIMACY)
    {
        nFriendID = 0;
        nValue = 0;
        nAddType = 0;
        nFlowerIndex = 0;
    }
}
