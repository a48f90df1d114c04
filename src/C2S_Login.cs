/*
 * Builds the client-to-server request objects for recharge orders, miscellaneous rewards, ride
 * buildings, officials, league war, reserved activities, knights, pets, matching, treasures, PvP,
 * monthly sign-in and the MC group. Recharge messages derive from NullUserCmd and are told apart
 * by byCmd 85 plus a byParam of 1 to 4. Each group base class declared here passes a LOGINCMD
 * value to MSGC2LOGIC and keeps a one-byte subtype in its own Member(0) field. A leaf class
 * chooses its subtype by calling its group base with an enum value or a literal, and most then
 * zero their payload fields. Member indices restart at 0 in every class, even though the group
 * base already uses Member(0).
 */
using System; //only this line need to be keep whatever you change file manual or auto
using UnityEngine; //if you don't want to include it, just remove this line


//------------------------------------Recharge Start------------------------------
public class stUserRecharge : NullUserCmd
{
	/// <summary>
	/// Sets byCmd to 85, the value shared by all four recharge messages; a subclass constructor
	/// runs this first and then sets its own byParam.
	/// </summary>
	public stUserRecharge()
	{
		byCmd = 85;
	}
};

/// <summary>
/// Order request with byParam 1; platForm and moneyID stay 0 until the caller sets them.
/// </summary>
public class stUserRechargeAddOrder : stUserRecharge
{
	[Member(0)]
	public byte platForm;	//平台ID 1:USDK 2:APPSTORE 3:移动MM 4:iapppay

	[Member(1)]
	public byte moneyID;		//充值金额ID,对应client_recharge.txt 的charge_id

	public stUserRechargeAddOrder()
	{
		byParam = 1;
		platForm = 0;
		moneyID = 0;
	}
};

/// <summary>
/// byParam 2; it has the same platForm and moneyID fields as the order request plus a UInt32
/// orderID, and the verify and state messages below carry an orderID field too.
/// </summary>
public class stUserRechargeAddOrderResult : stUserRecharge
{
	[Member(0)]
	public byte platForm;	//平台ID 1:USDK 2:APPSTORE
	[Member(1)]
	public byte moneyID;	//充值金额ID,对应client_recharge.txt 的charge_id	
	[Member(2)]
	public UInt32 orderID;	//订单号(服务器用)

	public stUserRechargeAddOrderResult()
	{
		byParam = 2;
		platForm = 0;
		moneyID = 0;
		orderID = 0;
	}
};

//客户端验证
public class stUserRechargeVerify : stUserRecharge
{
	[Member(0)]
	public byte platForm;

	[Member(1)]
	public UInt32 orderID;

	/// <summary>
	/// The attribute names the data field, pairing this count with the byte array at index 3; the
	/// constructor sets num to 0 and leaves data null, so both are set together before sending.
	/// </summary>
	[Member(2, "data")]
	public int num;
	[Member(3)]
	public byte[] data;

	public stUserRechargeVerify()
	{
		byParam = 3;
		platForm = 0;
		orderID = 0;
		num = 0;
	}
};

//客户端验证后返回给客户端。主要是理论上验证是通过。
public class stUserRechargeState : stUserRecharge
{
	/// <summary>
	/// With byParam 4, this message carries only the order number and a one-byte state, both 0
	/// after construction.
	/// </summary>
	[Member(0)]
	public UInt32 orderID;

	[Member(1)]
	public byte state;

	public stUserRechargeState()
	{
		byParam = 4;
		orderID = 0;
		state = 0;
	}
};


//------------------------------------Recharge End------------------------------

//481休闲

public class MSGC2S_MISC_GETFIRSTONLINEREWARD:MSGC2S_MISC{
	[Member(0)]
	public int id;							

	/// <summary>
	/// Subtype comes from MISC.MISC_GETFIRSTONLINEREWARD through MSGC2S_MISC; id is the only
	/// payload field.
	/// </summary>
	public MSGC2S_MISC_GETFIRSTONLINEREWARD():base((byte)MISC.MISC_GETFIRSTONLINEREWARD){
		id = 0;
    }

}

public class MSGC2S_MISC_OFFLINEFOREXP_ADDEXP:MSGC2S_MISC{
	[Member(0)]
	public int nType;							

	/// <summary>
	/// nType is the only payload and starts at 0; its accepted values are not fixed here.
	/// </summary>
	public MSGC2S_MISC_OFFLINEFOREXP_ADDEXP():base((byte)MISC.MISC_OFFLINEFOREXP_ADDEXP){
		nType = 0;
    }

}

public class MSGC2S_MISC_EXPROOMBOXRETURN:MSGC2S_MISC{
	/// <summary>
	/// scriptid and result go at indices 0 and 1, both ints starting at 0.
	/// </summary>
	[Member(0)]
	public int scriptid;							
	[Member(1)]
	public int result;							

	public MSGC2S_MISC_EXPROOMBOXRETURN():base((byte)MISC.MISC_EXPROOMBOXRETURN){
		scriptid = 0;
		result = 0;
    }

}



//-------------------------------------------------------
//【交通工具】 脚本LUA文件：ridetransport_building.xlsx
//【功能】包括载具的上下车、移动、技能等
//【功能分类】
//1-上车 2-下车 3-使用技能 4-移动 6-停止移动

//发送建筑物上的用户的消息
public class MSGC2S_BUILDING : MSGC2LOGIC
{
	/// <summary>
	/// Subtype for every building message; the parameterless constructor leaves it 0, and each
	/// subclass passes its BUILDING value through the second constructor.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;

    public MSGC2S_BUILDING() : this(0) { }
    /// <summary>
    /// The (byte) casts keep only the low 8 bits, so LOGINCMD and BUILDING values above 255 would
    /// wrap rather than arrive unchanged.
    /// </summary>
    public MSGC2S_BUILDING(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_BUILDINGCMD))) { msgtype = type; }
}

//-------------------------------------------------------
//上车
public class MSGC2S_MOUNTBUILDING:MSGC2S_BUILDING{
	/// <summary>
	/// The mount and dismount messages carry the same pair, an unsigned building ID then a signed
	/// seat ID, in the same index order.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 要上的建筑物ID*/
	[Member(1)]
	public int seatID;							// 要上的建筑物的座位ID

	public MSGC2S_MOUNTBUILDING():base((byte)(BUILDING.BUILDING_MOUNT)){
		buildingID = 0;
		seatID = 0;
    }

}

//-------------------------------------------------------
//下车
public class MSGC2S_DISMOUNTBUILDING:MSGC2S_BUILDING{
	/// <summary>
	/// Payload matches MSGC2S_MOUNTBUILDING field for field; only the BUILDING subtype differs.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 要下车的建筑物ID*/
	[Member(1)]
	public int seatID;							// 要下车的建筑物的座位ID

	public MSGC2S_DISMOUNTBUILDING():base((byte)(BUILDING.BUILDING_DISMOUNT)){
		buildingID = 0;
		seatID = 0;

    }

}

//-------------------------------------------------------
//使用技能
public class MSGC2S_USERIDESKILL:MSGC2S_BUILDING {
	/// <summary>
	/// The constructor zeroes all nine fields, indices 0 to 8, which carry a skill ID and level, a
	/// ground point with a direction, and a target type and ID.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 建筑物ID*/
	[Member(1)]
	public int seatID;								/* 座位ID*/
	[Member(2)]
	public uint skillID;							/*使用的技能ID*/
	[Member(3)]
	public uint skillLevel;							/*使用的技能的等级*/
	/// <summary>
	/// Positions in these messages carry only X and Z; no height value is sent.
	/// </summary>
	[Member(4)]
	public float dest_x;							/*目标点X*/
	[Member(5)]
	public float dest_z;							/*目标点Z*/
	[Member(6)]
	public uint targettype;							/*目标类型*/
	[Member(7)]
	public uint targetid;							/*目标ID，可能是npcid，如果targettype是几个人*/
	[Member(8)]
	public float fdir;							/*目标点方向*/

	public MSGC2S_USERIDESKILL():base((byte)(BUILDING.BUILDING_SKILL)){
		buildingID = 0;
		seatID = 0;
		skillID = 0;
		skillLevel = 0;
		dest_x = 0;
		dest_z = 0;
		targettype = 0;
		targetid = 0;
		fdir = 0;
    }

}
//-------------------------------------------------------
//建筑物移动
public class MSGC2S_RIDEBUILDMOVE:MSGC2S_BUILDING{
	/// <summary>
	/// Sends a start and a destination point plus the map in regionid, subtype BUILDING_MOVE.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 对应建筑物ID*/
	[Member(1)]
	public float fStartX;							/* 起始点位置X*/
	[Member(2)]
	public float fStartZ;							/* 起始点位置Z*/
	[Member(3)]
	public float fDestX;							/* 目的地位置X*/
	[Member(4)]
	public float fDestZ;							/* 目的地位置Z*/
	[Member(5)]
	public uint regionid;							/*地图ID*/

	public MSGC2S_RIDEBUILDMOVE():base((byte)(BUILDING.BUILDING_MOVE)){
		buildingID = 0;
		fStartX = 0;
		fStartZ = 0;
		fDestX = 0;
		fDestZ = 0;
		regionid = 0;
    }

}
//-------------------------------------------------------
//建筑物开始移动
public class MSGC2S_RIDEBUILDINGSTARTMOVE:MSGC2S_BUILDING{
	/// <summary>
	/// Unlike MSGC2S_RIDEBUILDMOVE it sends a face direction and a move direction instead of a
	/// destination point, under BUILDING_MOVESTART.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 对应建筑物ID*/
	[Member(1)]
	public float fStartX;							/* 起始点位置X*/
	[Member(2)]
	public float fStartZ;							/* 起始点位置Z*/
	[Member(3)]
	public float fFaceDir;							/* 朝向*/
	[Member(4)]
	public float fMoveDir;							/* 移动方向*/
	[Member(5)]
	public uint regionid;							/* 该建筑物所处地图*/
	
	public MSGC2S_RIDEBUILDINGSTARTMOVE():base((byte)(BUILDING.BUILDING_MOVESTART)){
		buildingID = 0;
		fStartX = 0;
		fStartZ = 0;
		fFaceDir = 0;
		fMoveDir = 0;
		regionid = 0;
    }

}
//-------------------------------------------------------
//建筑物停止移动
//【客户端上行】
public class MSGC2S_RIDEBUILDINGSTOPMOVE:MSGC2S_BUILDING{
	/// <summary>
	/// Carries only the end point and map, under BUILDING_MOVESTOP.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 对应建筑物ID*/
	[Member(1)]
	public float fEndX;							/* 终点位置X*/
	[Member(2)]
	public float fEndZ;							/* 终点位置Y*/
	[Member(3)]
	public uint regionid;							/* 该建筑物所处地图*/

	public MSGC2S_RIDEBUILDINGSTOPMOVE():base((byte)(BUILDING.BUILDING_MOVESTOP)){
		buildingID = 0;
		fEndX = 0;
		fEndZ = 0;
		regionid = 0;
    }

}
//-------------------------载具-------建筑物点击指令--
//【客户端上行】
//客户端发起某玩家对建筑物的某指令申请(上车/下车/移动/休息等)
//发送协议 [DEF_BuildingClickCommand] 给服务器
public class MSGC2S_BUILDINGCLICKCOMMAND:MSGC2S_BUILDING{
	/// <summary>
	/// Pairs a building with a command ID; both start at 0.
	/// </summary>
	[Member(0)]
	public uint buildingID;							/* 对应建筑物ID*/
	[Member(1)]
	public uint commandid;							/* 对应BuildingClickCommand*/

	public MSGC2S_BUILDINGCLICKCOMMAND():base((byte)(BUILDING.BUILDING_CLICKCMD)){
		commandid = 0;
		buildingID = 0;
    }

}

//-------------------------------------------------------
//新旧服务器大职官相关戏面 更改方式参照代码中范文
public class MSGC2S_FVF : MSGC2LOGIC
{
	/// <summary>
	/// Subtype for the FVF messages, filled from the FVF enum by each subclass.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;

    public MSGC2S_FVF() : this(0) { }
    public MSGC2S_FVF(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_FVF))) { msgtype = type; }
}

public class MSGC2S_FVF_QUERYINFO : MSGC2S_FVF
{
    /// <summary>
    /// This request and the other FVF ones with empty constructors carry no payload; only msgtype
    /// differs between them.
    /// </summary>
    public MSGC2S_FVF_QUERYINFO() : base((byte)FVF.FVF_QUERYINFO) { }
}

public class MSGC2S_FVF_QUERYMEMBERLIST : MSGC2S_FVF
{
    public MSGC2S_FVF_QUERYMEMBERLIST() : base((byte)FVF.FVF_QUERYMEMBERLIST) { }
}

public class MSGC2S_FVF_APPOINT : MSGC2S_FVF
{
    /// <summary>
    /// The player ID is a uint and the position a byte, at indices 0 and 1.
    /// </summary>
    [Member(0)]
    public uint playerID;
    [Member(1)]
    public byte pos;
    public MSGC2S_FVF_APPOINT() : base((byte)FVF.FVF_APPOINT)
    {
        playerID = 0;
        pos = 0;
    }
}

public class MSGC2S_FVF_WORSHIP : MSGC2S_FVF
{
    public MSGC2S_FVF_WORSHIP() : base((byte)FVF.FVF_WORSHIP) { }
}

public class MSGC2S_FVF_REWARDGIFT : MSGC2S_FVF
{
    public MSGC2S_FVF_REWARDGIFT() : base((byte)FVF.FVF_REWARDGIFT) { }
}

public class MSGC2S_FVF_LEAVECOPY : MSGC2S_FVF
{
    public MSGC2S_FVF_LEAVECOPY() : base((byte)FVF.FVF_LEAVECOPY) { }
}

public class MSGC2S_FVF_GOTOKINGCITY : MSGC2S_FVF
{
    public MSGC2S_FVF_GOTOKINGCITY() : base((byte)FVF.FVF_GOTOKINGCITY) { }
}

public class MSGC2S_FVF_LEFTTIME : MSGC2S_FVF
{
    public MSGC2S_FVF_LEFTTIME() : base((byte)FVF.FVF_LEFTTIME) { }
}

//-------------------------------------------------------
//6.0 联盟战分服模式
public class MSGC2S_LEAGUE_WAR : MSGC2LOGIC
{
	/// <summary>
	/// Subtype for the league war messages, sent under LOGIN_LEAGUEWAR.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;
    public MSGC2S_LEAGUE_WAR() : this(0) { }
    public MSGC2S_LEAGUE_WAR(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_LEAGUEWAR))) { msgtype = type; }
}

//请求全服联盟信息
public class MSGC2S_LEAGUE_WAR_SCREEN : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// An int flag, 0 after construction; the values the server accepts are not fixed here.
	/// </summary>
	[Member(0)]
	public int nFirstLogin;

	public MSGC2S_LEAGUE_WAR_SCREEN():base((byte)LEAGUE_WAR.LEAGUE_WAR_SCREEN)
	{
		nFirstLogin = 0;
	}

}

//请求查看联盟详细
public class MSGC2S_LEAGUE_WAR_UNION : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// Here nUnionID comes before nMineID; the operate and cancel messages put nMineID first, so
	/// match these fields by name, not by position.
	/// </summary>
	[Member(0)]
	public UInt32	nUnionID;
	[Member(1)]
	public UInt32	nMineID;
 
	public MSGC2S_LEAGUE_WAR_UNION():base((byte)LEAGUE_WAR.LEAGUE_WAR_UNION)
	{
		nUnionID = 0;
		nMineID = 0;
    }	
}

//执政联盟的操作
public class MSGC2S_LEAGUE_WAR_UNION_OPERATE : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// nType at index 0 selects the operation; the two IDs follow, mine first.
	/// </summary>
	[Member(0)]
	public int		nType;
	[Member(1)]
	public UInt32	nMineID;
	[Member(2)]
	public UInt32	nUnionID;

	public MSGC2S_LEAGUE_WAR_UNION_OPERATE():base((byte)LEAGUE_WAR.LEAGUE_WAR_UNION_OPERATE)
	{
		nType = 0;
		nMineID = 0;
		nUnionID = 0;
    }	
}

//取消关注
public class MSGC2S_LEAGUE_WAR_UNION_CANCEL : MSGC2S_LEAGUE_WAR
{
	[Member(0)]
	public UInt32	nMineID;
	[Member(1)]
	public UInt32	nUnionID;

	public MSGC2S_LEAGUE_WAR_UNION_CANCEL():base((byte)LEAGUE_WAR.LEAGUE_WAR_UNION_CANCEL)
	{
		nMineID = 0;
		nUnionID = 0;
    }	
}

public class MSGC2S_LEAGUE_WAR_MESSAGE : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// Sender and destination IDs, then a text field.
	/// </summary>
	[Member(0)]
	public UInt32	nMineID;
	[Member(1)]
	public UInt32	nDestID;

	/// <summary>
	/// The second Member argument is 256 here against 32 for the other strings in this document;
	/// the constructor leaves cMessage null, so the sender sets it.
	/// </summary>
	[Member(2, 256)]
	public string	cMessage;
	
	public MSGC2S_LEAGUE_WAR_MESSAGE():base((byte)LEAGUE_WAR.LEAGUE_WAR_MESSAGE)
	{
		nMineID = 0;
		nDestID = 0;
    }	
}

public class MSGC2S_LEAGUE_WAR_DELETE_MESSAGE : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// The message ID comes first and the sender's ID second.
	/// </summary>
	[Member(0)]
	public UInt32	nMessageID;
	[Member(1)]
	public UInt32	nMineID;
	
	public MSGC2S_LEAGUE_WAR_DELETE_MESSAGE():base((byte)LEAGUE_WAR.LEAGUE_WAR_DELETE_MESSAGE)
	{
		nMessageID = 0;
		nMineID = 0;
    }
}

public class MSGC2S_LEAGUE_WAR_DECLARATION : MSGC2S_LEAGUE_WAR
{
	[Member(0)]
	public UInt32	nMineID;
	[Member(1)]
	public UInt32	nDestID;
	
	/// <summary>
	/// nBet is unsigned and starts at 0 like the two IDs before it.
	/// </summary>
	[Member(2)]
	public UInt32	nBet;
	
	public MSGC2S_LEAGUE_WAR_DECLARATION():base((byte)LEAGUE_WAR.LEAGUE_WAR_DECLARATION)
	{
		nMineID = 0;
		nDestID = 0;
		nBet = 0;
    }
}

public class MSGC2S_LEAGUE_WAR_ENTER : MSGC2S_LEAGUE_WAR
{
	[Member(0)]
	public UInt32	nMineID;
	
	public MSGC2S_LEAGUE_WAR_ENTER():base((byte)LEAGUE_WAR.LEAGUE_WAR_ENTER)
	{
		nMineID = 0;
    }
}

public class MSGC2S_LEAGUE_WAR_MOVE_TO_NPC : MSGC2S_LEAGUE_WAR
{
	/// <summary>
	/// This and MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL have the same single NPC ID payload; only the
	/// subtype tells them apart.
	/// </summary>
	[Member(0)]
	public UInt32	nNPCID;		//NPC的ID
	
	public MSGC2S_LEAGUE_WAR_MOVE_TO_NPC():base((byte)LEAGUE_WAR.LEAGUE_WAR_MOVE_TO_NPC)
	{
		nNPCID = 0;
    }
}

public class MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL : MSGC2S_LEAGUE_WAR
{
	[Member(0)]
	public UInt32	nNPCID;		//NPC的ID
	
	public MSGC2S_LEAGUE_WAR_MOVE_USE_SKILL():base((byte)LEAGUE_WAR.LEAGUE_WAR_MOVE_USE_SKILL)
	{
		nNPCID = 0;
    }
}
//-------------------------------------------------------
//预留功能
public class MSGC2S_PRE : MSGC2LOGIC
{
	/// <summary>
	/// Subtype for the reserved group, sent under LOGIN_PRE.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;
    public MSGC2S_PRE() : this(0) { }
    public MSGC2S_PRE(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_PRE))) { msgtype = type; }
}

//gmcommand
public class MSGC2S_CFG_QUESTCUMURECHARGEINFO : MSGC2S_PRE
{
    /// <summary>
    /// No payload; it uses PRE_QUESTCUMURECHARGEINFO, a different enum member from the one
    /// MSGC2S_PRE_QUESTCUMURECHARGEINFO uses.
    /// </summary>
    public MSGC2S_CFG_QUESTCUMURECHARGEINFO() : base((byte)PRE.PRE_QUESTCUMURECHARGEINFO) { }
}

public class MSGC2S_CFG_GETCUMURECHARGEREWARD : MSGC2S_PRE
{
    [Member(0)]
    public int nID;

    /// <summary>
    /// Uses PRE_GETCUMURECHARGEREWARD, while MSGC2S_PRE_GETCUMURECHARGEREWARD below uses
    /// PRE_CUMURECHARGE_GETREWARD, so the two classes send different subtypes with the same int
    /// payload.
    /// </summary>
    public MSGC2S_CFG_GETCUMURECHARGEREWARD() : base((byte)PRE.PRE_GETCUMURECHARGEREWARD) { nID = 0; }
}


//预留版本：累计充值
//【客户端上行】
//协议名称	协议	描述
//CMD_PRE_QUESTCUMURECHARGEINFO	msgtype=14	请求累计充值信息
public class MSGC2S_PRE_QUESTCUMURECHARGEINFO : MSGC2S_PRE
{
    [Member(0)]
    public int nType;								// 活动类型

    /// <summary>
    /// Differs from MSGC2S_CFG_QUESTCUMURECHARGEINFO both in subtype and in carrying nType.
    /// </summary>
    public MSGC2S_PRE_QUESTCUMURECHARGEINFO() : base((byte)PRE.PRE_CUMURECHARGE_QUESTINFO) { nType = 0; }
}

//CMD_PRE_GETCUMURECHARGEREWARD	msgtype=11	请求领取累计充值奖励
public class MSGC2S_PRE_GETCUMURECHARGEREWARD : MSGC2S_PRE
{
    [Member(0)]
    public int nID;								//活动ID	

    public MSGC2S_PRE_GETCUMURECHARGEREWARD() : base((byte)PRE.PRE_CUMURECHARGE_GETREWARD) { nID = 0; }
}


//预留版本：累计消费
//【客户端上行】
//协议名称	协议	描述
//CMD_PRE_QUESTCUMUCOSTINFO	msgtype=15	请求累计消费信息
public class MSGC2S_PRE_QUESTCUMUCOSTINFO : MSGC2S_PRE
{
    [Member(0)]
    public int nType;								// 活动类型

    /// <summary>
    /// Same shape as the cumulative recharge query: one int, 0 after construction.
    /// </summary>
    public MSGC2S_PRE_QUESTCUMUCOSTINFO() : base((byte)PRE.PRE_QUESTCUMUCOSTINFO) { nType = 0; }
}

//CMD_PRE_GETCUMUCOSTREWARD	msgtype=16	请求领取累计消费奖励
public class MSGC2S_PRE_GETCUMUCOSTREWARD : MSGC2S_PRE
{
    [Member(0)]
    public int nID;								//活动ID	

    public MSGC2S_PRE_GETCUMUCOSTREWARD() : base((byte)PRE.PRE_GETCUMUCOSTREWARD) { nID = 0; }
}


//预留版本：特权礼包
//【客户端上行】
//协议名称	协议	描述
//CMD_PRE_BUYPRIVILEGEGOODS	msgtype=13	请求购买礼包
public class MSGC2S_PRE_BUYPRIVILEGEGOODS : MSGC2S_PRE
{
    [Member(0)]
    public int nID;								// pre_cumurecharge_reward的ID

    /// <summary>
    /// One int ID under PRE_BUYPRIVILEGEGOODS.
    /// </summary>
    public MSGC2S_PRE_BUYPRIVILEGEGOODS() : base((byte)PRE.PRE_BUYPRIVILEGEGOODS) { nID = 0; }
}

//-------Knight------

public class MSGC2S_KNIGHT : MSGC2LOGIC
{
	/// <summary>
	/// Subtype for the knight messages, sent under LOGIN_KNIGHTPRIVILEGE.
	/// </summary>
	[Member(0)]
	public byte msgtype = 0;
    public MSGC2S_KNIGHT() : this(0) { }
    public MSGC2S_KNIGHT(byte type) : base(((byte)(Marshal.LOGINCMD.LOGIN_KNIGHTPRIVILEGE))) { msgtype = type; }
}

public class MSGC2S_KNIGHT_ACTIVATION : MSGC2S_KNIGHT
{
    /// <summary>
    /// No payload beyond the KNIGHT_ACTIVATION subtype.
    /// </summary>
    public MSGC2S_KNIGHT_ACTIVATION() : base((byte)KNIGHT.KNIGHT_ACTIVATION) { }
}
//481休闲
public class MSGC2S_MISC_TIPSUCCESS:MSGC2S_MISC{
	/// <summary>
	/// A single byte, unlike the int payloads of the other misc messages here.
	/// </summary>
	[Member(0)]
	public byte type;							

	public MSGC2S_MISC_TIPSUCCESS():base((byte)MISC.MISC_TIPSUCCESS){
		type = 0;
    }

}

//481任务系统

//版本：每日一刷，节日活动
//【客户端上行】
public class MSGC2S_PRE_SPECIALQUEST_GETREWARD : MSGC2S_PRE
{
    /// <summary>
    /// Two ints at indices 0 and 1, both 0 after construction.
    /// </summary>
    [Member(0)]
    public int nID;								// 活动奖励的ID
    [Member(1)]
    public int nQuestID;						// 任务第几个位置
    public MSGC2S_PRE_SPECIALQUEST_GETREWARD() : base((byte)PRE.PRE_SPECIALQUEST_GETREWARD) { nID = 0; nQuestID = 0; }
}

//【客户端上行】
public class MSGC2S_PRE_SPECIALQUEST_GETTOTALREWARD : MSGC2S_PRE
{
    [Member(0)]
    public int nID;								// 活动奖励的ID
    /// <summary>
    /// Carries only the reward ID, without the quest position of the message above.
    /// </summary>
    public MSGC2S_PRE_SPECIALQUEST_GETTOTALREWARD() : base((byte)PRE.PRE_SPECIALQUEST_GETTOTALREWARD) { nID = 0; }

}

//---------10.22月卡活动-----------------

//【客户端上行】
//协议名称	协议	描述
//CMD_MONTHCARD_REWARD	msgtypt=30	请求领取月卡奖励
public class MSGC2S_REWARDMONTHCARD : MSGC2S_MISC
{
    /// <summary>
    /// Uses MISC_REWARDMONTHCARDTAG, a different subtype from MSGC2S_MISC_REWARDMCARD below;
    /// neither carries a payload.
    /// </summary>
    public MSGC2S_REWARDMONTHCARD() : base((byte)MISC.MISC_REWARDMONTHCARDTAG) { }
}

//----通知客户端是否可摄了战场----
//【客户端上行】
public class MSGC2S_MISC_GETZONEINFO:MSGC2S_MISC{
	/// <summary>
	/// The constructor body is empty; only the subtype is set.
	/// </summary>
	public MSGC2S_MISC_GETZONEINFO():base((byte)MISC.MISC_GETZONEINFO){
		
    }

}

//----438月卡购买 活动----
//【客户端上行】
public class MSGC2S_MISC_INVESTMCARD : MSGC2S_MISC
{
    /// <summary>
    /// This and the next three misc messages carry no payload and differ only in subtype.
    /// </summary>
    public MSGC2S_MISC_INVESTMCARD() : base((byte)MISC.MISC_INVESTMCARD) { }
}


//【客户端上行】
//月卡返利 客户端申请领取奖励
public class MSGC2S_MISC_REWARDMCARD : MSGC2S_MISC
{
    public MSGC2S_MISC_REWARDMCARD() : base((byte)MISC.MISC_REWARDMCARD) { }
}


//----503版投资 活动----
//【客户端上行】

//版本：购买VIP投资计划
public class MSGC2S_MISC_BUYVIPINVEST : MSGC2S_MISC
{
    public MSGC2S_MISC_BUYVIPINVEST() : base((byte)MISC.MISC_BUYVIPINVEST) { }
}

//版本：领取VIP投资的奖励
public class MSGC2S_MISC_REWARDVIPINVEST : MSGC2S_MISC
{
    public MSGC2S_MISC_REWARDVIPINVEST() : base((byte)MISC.MISC_REWARDVIPINVEST) { }
}

//宠物系统
//宠物
public class MSGC2S_NEWPET : MSGC2LOGIC
{
    /// <summary>
    /// The pet group names its subtype field PET_MSGTYPE and its constructor parameter utype; it
    /// plays the same role as msgtype in the other groups.
    /// </summary>
    [Member(0)]
    public byte PET_MSGTYPE = 0;
	public MSGC2S_NEWPET() : this(0) { }
    public MSGC2S_NEWPET(byte utype) : base((byte)(Marshal.LOGINCMD.LOGIN_PETCMD)) { PET_MSGTYPE = utype; }
}

//CG_NEWPET_REQ_INFO
public class MSGC2S_QUESTNEWPETINFO : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;

    /// <summary>
    /// One pet ID under NEWPET_REQ_INFO; delete and put-out have the same shape with their own
    /// subtypes.
    /// </summary>
    public MSGC2S_QUESTNEWPETINFO() : base((byte)NEWPET.NEWPET_REQ_INFO) { nPetID = 0; }
}
//CG_NEWPET_DELPET
public class MSGC2S_NEWDELPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;

    public MSGC2S_NEWDELPET() : base((byte)NEWPET.NEWPET_DELPET) { nPetID = 0; }
}
//CG_NEWPET_PUTOUT
public class MSGC2S_PUTOUTNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;

    public MSGC2S_PUTOUTNEWPET() : base((byte)NEWPET.NEWPET_PUTOUT) { nPetID = 0; }
}
//CG_NEWPET_TALENT_UP
public class MSGC2S_TALENTUPNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    [Member(1)]
    public uint nTalentID;
    /// <summary>
    /// Pet ID then talent ID, both uint and 0 after construction.
    /// </summary>
    public MSGC2S_TALENTUPNEWPET() : base((byte)NEWPET.NEWPET_TALENT_UP) { nPetID = 0; nTalentID = 0; }
}
//CG_NEWPET_REVOKETALENTPOINT
public class MSGC2S_REVOKETALENTPOINTNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    public MSGC2S_REVOKETALENTPOINTNEWPET()
        : base((byte)NEWPET.NEWPET_REVOKETALENTPOINT)
    {
        nPetID = 0;
    }
}
//CG_NEWPET_EQUIP
public class MSGC2S_EQUIPNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    [Member(1)]
    public uint nEquipID;
    /// <summary>
    /// Equip and unequip share the pet ID, equip ID layout.
    /// </summary>
    public MSGC2S_EQUIPNEWPET() 
        : base((byte)NEWPET.NEWPET_EQUIP)
    {
        nPetID = 0;
        nEquipID = 0;
    }
}
//CG_NEWPET_EUNQUIP
public class MSGC2S_EUNQUIPNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    [Member(1)]
    public uint nEquipID;
    public MSGC2S_EUNQUIPNEWPET()
        : base((byte)NEWPET.NEWPET_EUNQUIP)
    {
        nPetID = 0;
        nEquipID = 0;
    }
}
//CG_NEWPET_EQUIP_UPGRADE
public class MSGC2S_EQUIPUPGRADENEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nEquipID;
    [Member(1)]
    public uint upCount;
    /// <summary>
    /// upCount is not assigned here and so keeps the C# default of 0.
    /// </summary>
    public MSGC2S_EQUIPUPGRADENEWPET()
        : base((byte)NEWPET.NEWPET_EQUIP_UPGRADE)
    {
        nEquipID = 0;
    }
}
//CG_NEWPET_EQUIP_SELL
public class MSGC2S_EQUIPSELLNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nEquipID;
    public MSGC2S_EQUIPSELLNEWPET()
        : base((byte)NEWPET.NEWPET_EQUIP_SELL)
    {
        nEquipID = 0;
    }
}


//CG_NEWPET_FRAGMENT_COMPOSE
public class MSGC2S_FRAGMENTCOMPOSENEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetIndex;

    /// <summary>
    /// Sends an index, not a pet ID.
    /// </summary>
    public MSGC2S_FRAGMENTCOMPOSENEWPET()
        : base((byte)NEWPET.NEWPET_FRAGMENT_COMPOSE)
    {
        nPetIndex = 0;
    }
}
//CG_NEWPET_RANK_UP
public class MSGC2S_RANKUPNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    [Member(1)]
    public uint nConsumePetID;
    /// <summary>
    /// nPetID is the pet being raised and nConsumePetID a second pet ID at index 1.
    /// </summary>
    public MSGC2S_RANKUPNEWPET() : base((byte)NEWPET.NEWPET_RANK_UP) { nPetID = 0; nConsumePetID = 0; }
}
//CG_NEWPET_QUALITY_UP
public class MSGC2S_QUALITYUPNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    uint nPetID;
    [Member(1)]
    uint nConsumePetID;
    public MSGC2S_QUALITYUPNEWPET() : base((byte)NEWPET.NEWPET_QUALITY_UP) { nPetID = 0; nConsumePetID = 0; }
}
//CG_NEWPET_DECOMPOSE
public class MSGC2S_DECOMPOSENEWPET : MSGC2S_NEWPET
{
    /// <summary>
    /// The Member second argument is 10; the constructor does not create the array, so nPetID is
    /// null until the caller assigns one.
    /// </summary>
    [Member(0, 10)]
    public uint[] nPetID;

    public MSGC2S_DECOMPOSENEWPET() : base((byte)NEWPET.NEWPET_DECOMPOSE)
    {
    }
}
//CG_NEWPET_FEED
public class MSGC2S_FEEDNEWPET : MSGC2S_NEWPET
{
    [Member(0)]
    public uint nPetID;
    [Member(1)]
    public uint nFeedID;
    [Member(2)]
    public uint nFeedCount;
    /// <summary>
    /// Pet, feed item and count, all uint and 0 after construction.
    /// </summary>
    public MSGC2S_FEEDNEWPET() : base((byte)NEWPET.NEWPET_FEED)
    {
        nPetID = 0;
        nFeedID = 0;
        nFeedCount = 0;
    }
}




//------481竞技
//------指定匹配--------

//【客户端上行】
public class MSGC2S_BATTLE : MSGC2LOGIC
{
    /// <summary>
    /// No initializer; the constructor assigns it, so the parameterless form leaves it 0.
    /// </summary>
    [Member(0)]
    public byte msgtype;
    public MSGC2S_BATTLE() : this(0) { }
    public MSGC2S_BATTLE(byte type) : base((byte)Marshal.LOGINCMD.LOGIN_BATTLE) { msgtype = type; }
}

public class MSGC2S_BATTLE_BEGINMATCH : MSGC2S_BATTLE
{
	[Member(0)]
	public int mapid;
    /// <summary>
    /// The map ID is the only payload for beginning and cancelling a match.
    /// </summary>
    public MSGC2S_BATTLE_BEGINMATCH() : base((byte)BATTLE.BATTLE_BEGINMATCH) { mapid = 0; }
}

public class MSGC2S_BATTLE_CANCELMATCH : MSGC2S_BATTLE
{
    [Member(0)]
    public int mapid;
    public MSGC2S_BATTLE_CANCELMATCH() : base((byte)BATTLE.BATTLE_CANCELMATCH) { mapid = 0; }
}

public class MSGC2S_BATTLE_ENTERSELECT : MSGC2S_BATTLE
{
    [Member(0)]
    public int mapid;
    [Member(1)]
    public byte result;
    /// <summary>
    /// Adds a one-byte result to the map ID; the subtype is BATTLE_ENTERSTART.
    /// </summary>
    public MSGC2S_BATTLE_ENTERSELECT() : base((byte)BATTLE.BATTLE_ENTERSTART) { mapid = 0; result = 0; }
}

//角斗场
//【客户端上行】
public class MSGC2S_PVP_BEGINMATCH : MSGC2S_BATTLE
{
    /// <summary>
    /// Despite the PVP prefix these three derive from MSGC2S_BATTLE, so they go under LOGIN_BATTLE
    /// with BATTLE subtypes, not under LOGIN_PVP.
    /// </summary>
    [Member(0)]
    public int mapid;
    public MSGC2S_PVP_BEGINMATCH() : base((byte)BATTLE.BATTLE_PVP_BEGINMATCH) { mapid = 0; }
}

public class MSGC2S_PVP_CANCELMATCH : MSGC2S_BATTLE
{
    [Member(0)]
    public int mapid;
    public MSGC2S_PVP_CANCELMATCH() : base((byte)BATTLE.BATTLE_PVP_CANCELMATCH) { mapid = 0; }
}

public class MSGC2S_PVP_ENTERSELECT : MSGC2S_BATTLE
{
    [Member(0)]
    public int mapid;
    [Member(1)]
    public byte result;
    public MSGC2S_PVP_ENTERSELECT() : base((byte)BATTLE.BATTLE_PVP_ENTERSTART) { mapid = 0; result = 0; }
}

//--------------------萨利安等宝藏系统------------

//【客户端上行】


//CG_COLLECT_GETREWARD  
public class MSGC2S_COLLECT : MSGC2LOGIC
{
    /// <summary>
    /// Subtype for the collect group; the constructor parameter is named utype here.
    /// </summary>
    [Member(0)]
    public byte msgtype = 0;
    public MSGC2S_COLLECT() : this(0) { }
    public MSGC2S_COLLECT(byte utype) : base((byte)(Marshal.LOGINCMD.LOGIN_COLLECT)) { msgtype = utype; }
}

public class MSGC2S_COLLECT_GETREWARD : MSGC2S_COLLECT
{
    [Member(0)]
    public int id;									// 宝藏ID
    /// <summary>
    /// One treasure ID, 0 after construction.
    /// </summary>
    public MSGC2S_COLLECT_GETREWARD() : base((byte)COLLECT.COLLECT_GETREWARD) { id = 0; }
}

//-------------跨服角斗场模式 活动---------

//【客户端上行】
public class MSGC2S_PVP : MSGC2LOGIC
{
    /// <summary>
    /// Subtype for the LOGIN_PVP group; its two requests below carry no payload.
    /// </summary>
    [Member(0)]
    public byte msgtype = 0;
    public MSGC2S_PVP() : this(0) { }
    public MSGC2S_PVP(byte type) : base((byte)Marshal.LOGINCMD.LOGIN_PVP) { msgtype = type; }
}

public class MSGC2S_PVP_GETMAININFO : MSGC2S_PVP
{
    public MSGC2S_PVP_GETMAININFO() : base((byte)PVP.PVP_GETMAININFO) { }

}

public class MSGC2S_PVP_GETREWARD : MSGC2S_PVP
{
    public MSGC2S_PVP_GETREWARD() : base((byte)PVP.PVP_GETREWARD) { }

}

//-------------------------------------------------------
//435月签到

//【客户端上行】
//协议名称	协议	描述
public class MSGC2S_SIGN : MSGC2LOGIC
{
    /// <summary>
    /// Subtype for the sign-in group, sent under LOGIN_SIGN.
    /// </summary>
    [Member(0)]
    public byte msgtype = 0;
    public MSGC2S_SIGN() : this(0) { }
    public MSGC2S_SIGN(byte type) : base((byte)Marshal.LOGINCMD.LOGIN_SIGN) { msgtype = type; }
}

public class MSGC2S_MONTHSIGH_GETINFO : MSGC2S_SIGN
{
    public MSGC2S_MONTHSIGH_GETINFO() : base((byte)SIGN.SIGN_GETINFO) { }

}



public class MSGC2S_MONTHSIGN_DO : MSGC2S_SIGN
{
    /// <summary>
    /// One byte, 0 after construction, under SIGN_DOSIGN.
    /// </summary>
    [Member(0)]
    public byte ucType;

    public MSGC2S_MONTHSIGN_DO() : base((byte)SIGN.SIGN_DOSIGN) 
    {
        ucType = 0;
    }
}

public class MSGC2S_MONTHSIGN_GETEXTRAREWARD : MSGC2S_SIGN
{
    /// <summary>
    /// One byte count under SIGN_GETEXTRAREWARD.
    /// </summary>
    [Member(0)]
    public byte ucCount;

    public MSGC2S_MONTHSIGN_GETEXTRAREWARD() : base((byte)SIGN.SIGN_GETEXTRAREWARD) 
    {
        ucCount = 0;
    }
}

//----------423-----------------

//【客户端上行】
//	协议名称	协议	描述
//	CMD_MISC_GETONLINEREWARD	msgtype=22	领取在线奖励

public class MSGC2S_MISC_GETONLINEREWARD : MSGC2S_MISC
{
    /// <summary>
    /// An unsigned online time, 0 after construction.
    /// </summary>
    [Member(0)]
    public UInt32 time;					//	在线时间
    public MSGC2S_MISC_GETONLINEREWARD() : base((byte)MISC.MISC_GETONLINEREWARD) { time = 0; }

}

/// <summary>
/// Unlike the other group bases there is no parameterless constructor, and subclasses pass literal
/// subtypes 1 to 6 instead of enum values; for example, new MSGC2S_MC_LEVEL_REWARD() goes under
/// LOGIN_MC with msgtype 2 and nLevel 0.
/// </summary>
public class MSGC2S_MC : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype = 0;
    public MSGC2S_MC(byte type) : base((byte)Marshal.LOGINCMD.LOGIN_MC) { msgtype = type; }
}

public class MSGC2S_MC_LEVEL_QUERY : MSGC2S_MC
{
    public MSGC2S_MC_LEVEL_QUERY() : base(1) { }
}

public class MSGC2S_MC_LEVEL_REWARD : MSGC2S_MC
{
    [Member(0)]
    public int nLevel;

    /// <summary>
    /// Subtype 2; subtype 6 below has the same int nLevel payload.
    /// </summary>
    public MSGC2S_MC_LEVEL_REWARD() : base(2) 
    {
        nLevel = 0; 
    }
}

public class MSGC2S_MC_FSTCHARGE_QUERY : MSGC2S_MC
{
    /// <summary>
    /// Subtypes 3, 4 and 5 carry no payload.
    /// </summary>
    public MSGC2S_MC_FSTCHARGE_QUERY() : base(3) { }
}



public class MSGC2S_MC_FSTCHARGE_REWARD : MSGC2S_MC
{
    public MSGC2S_MC_FSTCHARGE_REWARD() : base(4) { }
}

public class MSGC2S_MC_LEVELFUND_PURCHASE : MSGC2S_MC
{
    public MSGC2S_MC_LEVELFUND_PURCHASE() : base(5) { }
}

public class MSGC2S_MC_LEVELFUND_REWARD : MSGC2S_MC
{
    [Member(0)]
    public int nLevel;

    public MSGC2S_MC_LEVELFUND_REWARD() : base(6) 
    {
        nLevel = 0; 
    }
}
