/// <summary>
/// 组队操作返回包 指令：LOGICCMD_TEAM  GameConst.GATE_MSGTYPE_TEAM
/// </summary>
public class MSGS2C_TEAM : MSGLOGIC2C
{
	#region Param Define
	
	/// <summary>
	/// Sub-type byte for team replies, named byType here rather than msgtype. Every subclass fills
	/// it from a TalkCmdID value, while the base receives S2CMsg.S2C_TEAM.
	/// </summary>
	[Member(0)]						public byte byType;
	
	#endregion

	#region Construction

	public MSGS2C_TEAM (byte type) : base((byte)S2CMsg.S2C_TEAM)
	{
		byType = type;
	}
    /// <summary>
    /// The parameterless form passes sub-type 0 to the byte constructor.
    /// </summary>
    public MSGS2C_TEAM():this(0)
    {
    }
	#endregion	
}

/// <summary>
/// 队伍成员上线返回 指令：LOGICCMD_USERONLINE  MSGLOGIC2C.GATE_MSGTYPE_USERONLINE 、MSGLOGIC2C.GATE_MSGTYPE_USEROFFLINE
/// </summary>
public class MSGS2C_USERONLINE : MSGS2C_TEAM
{
	#region Param Define

	/// <summary>
	/// 上线队伍成员的ID
	/// </summary>
	[Member(0)]					public uint id;
	
	#endregion

	#region Construction

    /// <summary>
    /// The online and offline notices share the same single-id layout and differ only in the
    /// TalkCmdID passed as sub-type.
    /// </summary>
    public MSGS2C_USERONLINE()
        : base((byte)TalkCmdID.Cmd_UsrOnline)
	{
		id = 0;
	}
	#endregion
}

/// <summary>
/// 队伍成员掉线返回 指令：LOGICCMD_USERONLINE  MSGLOGIC2C.GATE_MSGTYPE_USEROFFLINE
/// </summary>
public class MSGS2C_USEROFFLINE : MSGS2C_TEAM
{
    #region Param Define
	/// <summary>
	/// 掉线队伍成员的ID
	/// </summary>
	[Member(0)]					public uint id;
	
	#endregion

	#region Construction

    public MSGS2C_USEROFFLINE()
        : base((byte)TalkCmdID.Cmd_UsrOffline)
	{
		id = 0;
	}
	#endregion
}

/// <summary>
/// 队伍招募信息查询返回 指令：LOGICCMD_QUERYRECLIST  MSGLOGIC2C.GATE_MSGTYPE_QUERYRECLIST
/// </summary>
public class MSGS2C_TEAMRECLIST : MSGS2C_TEAM
{
	#region Param Define
	/// <summary>
	/// num is tied to data by name and starts at 0; data stays null until it is filled.
	/// </summary>
	[Member(0, "data")]				public int num;
    [Member(1)]						public TeamRecruit[] data;
	#endregion

	#region Construction

    public MSGS2C_TEAMRECLIST()
        : base((byte)TalkCmdID.Cmd_QryTeamRecList)
	{
		num = 0;
	}
	#endregion
}

/// <summary>
/// 组队队伍信息
/// </summary>
public class TeamRecruit
{                          
    /// <summary>
    /// The constructor does not create rec, so it is null until assigned, unlike the other fields,
    /// which get 0 or an empty string.
    /// </summary>
    [Member(0)] public stTeamRecruit rec;
    [Member(1)] public uint dwKnightID;								    //队长ID
    /// <summary>
    /// occ and occstage are single bytes, the same width as byOccupation and byOccStage in the
    /// other team messages.
    /// </summary>
    [Member(2)] public byte occ;								    //队伍队长职业ID
    [Member(3)] public byte occstage;								    //杜伍队长职业分支
    [Member(4)] public byte number;									//队伍人数
    [Member(5)] public byte issamemap;								    //和队长是否是同一地图
	/// <summary>
	/// szLeader starts as string.Empty rather than null and is sized by GameConst.ACTORMAXNAME like
	/// the other player names.
	/// </summary>
	[Member(6, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]	//队长姓名
    public string szLeader;
    public TeamRecruit()
    {
        dwKnightID = 0;
        occ = 0;
        occstage = 0;
        number = 0;
        issamemap = 0;
        szLeader = string.Empty;
    }
}

/// <summary>
/// 队伍招募信息  //和服务器上面的struct不一样，
/// </summary>
public class stTeamRecruit
{
    /// <summary>
    /// All fields are numbers: minlevel and maxlevel are unsigned, while rectype and automatch are
    /// signed ints.
    /// </summary>
    [Member(0)]
	public uint			    leaderid;       //队伍ID
    [Member(1)]
    public int			    rectype;        //招募类型
    [Member(2)]
    public uint				minlevel;       //最低等级
    [Member(3)]
    public uint				maxlevel;       //最高等级
    /// <summary>
    /// automatch is an int rather than a byte flag, and it starts at 0.
    /// </summary>
    [Member(4)]
    public int				automatch;      //是否自动匹配
    public stTeamRecruit()
    {
        leaderid = 0;
        rectype = 0;
        minlevel = 0;
        maxlevel = 0;
        automatch = 0;
    }
}

/// <summary>
/// 同意携带邀请加入队伍 指令：LOGICCMD_QesteTifAgreedOnTp
/// </summary>
public class MSGS2C_QUESTIFAGREED2JOINTEAM : MSGS2C_TEAM
{
	#region Param Define
	
	[Member(0)]							public uint dwTeamID;						    //邀请请求的队伍ID
	[Member(1)]							public uint dwReqUserID;						//邀请人ID
	/// <summary>
	/// rectype is an int, matching rectype in stTeamRecruit and in the target-info update.
	/// </summary>
	[Member(2)]							public int rectype;						    //邀请请求消息中的主角色类型
	[Member(3)]							public uint dwLevel;								//邀请人等级
	/// <summary>
	/// dwKnightID is an ID separate from dwReqUserID; it also appears in the add-member and
	/// member-update messages.
	/// </summary>
	[Member(4)]							public uint dwKnightID;							//邀请人骑士ID
	[Member(5)]							public byte byOccupation;							//邀请人职业
	[Member(6)]							public byte byOccStage;							//邀请人职业分支
	[Member(7, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]					public string szName;	//邀请人姓名
	#endregion

	#region Construction

	public MSGS2C_QUESTIFAGREED2JOINTEAM () : base((byte)TalkCmdID.Cmd_QesteTifAgreedOnTp)
	{
		dwTeamID = 0;
		dwReqUserID = 0;
		rectype = 0;
		dwLevel = 0;
		dwKnightID = 0;
		byOccupation = 0;
        byOccStage = 0;
		szName = string.Empty;
	}
	#endregion
}

/// <summary>
/// 询问者同意玩家请求加入到队伍 指令：LOGICCMD_QesteTifAgreedLetMeIn
/// </summary>
public class MSGS2C_QUESTIFAGREED2LETMEIN : MSGS2C_TEAM
{
	#region Param Define

	/// <summary>
	/// Holds the same requester fields as the invite message minus dwTeamID and rectype, in the
	/// same relative order, with the name last.
	/// </summary>
	[Member(0)]						public uint dwReqUserID;						//请求者(或称求加入者)的ID
	[Member(1)]						public uint dwLevel;								//请求者的等级
	[Member(2)]						public uint dwKnightID;							//请求者的骑士ID
	[Member(3)]						public byte byOccupation;							//请求者的职业
	[Member(4)]						public byte byOccStage;							//请求者的职业分支
	[Member(5, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]					public string szName;	//请求者的姓名
	#endregion

	#region Construction

    public MSGS2C_QUESTIFAGREED2LETMEIN()
        : base((byte)TalkCmdID.Cmd_QesteTifAgreedLetMeIn)
	{
		dwReqUserID = 0;
		dwLevel = 0;
		dwKnightID = 0;
		byOccupation = 0;
        byOccStage = 0;
		szName = string.Empty;
	}
	#endregion
}

/// <summary>
/// 添加队伍成员 指令：LOGICCMD_ADDTEAMMEMBER
/// </summary>
public class MSGS2C_ADDTEAMMEMBER : MSGS2C_TEAM
{
	#region Param Define
	/// <summary>
	/// Member order here is ID, knight ID and level, then the occupation fields and the online
	/// flag, with the name last. TeamAddTeamInfo holds the same fields but puts szName first, so
	/// the two cannot be copied by position.
	/// </summary>
	[Member(0)]						public uint dwUserID;							//申请加入者的ID
	[Member(1)]						public uint dwKnightID;							//申请加入者的骑士ID
	[Member(2)]						public uint dwLevel;								//申请加入者的等级
	[Member(3)]						public byte byOccupation;							//申请加入者的职业
	[Member(4)]						public byte byOccStage;							//申请加入者的职业分支
    [Member(5)]						public byte byOnline;							//是否在线
	[Member(6, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]					public string szName;	//申请加入者的姓名
	#endregion

	#region Construction
    public MSGS2C_ADDTEAMMEMBER()
        : base((byte)TalkCmdID.Cmd_AddTeamMember)
	{
		dwUserID = 0;
		dwKnightID = 0;
		dwLevel = 0;
		byOccupation = 0;
        byOccStage = 0;
		szName = string.Empty;
        byOnline = 0;
	}
	#endregion
}

/// <summary>
/// 添加队伍成员列表 指令：LOGICCMD_ADDTEAMMEMBERLIST
/// </summary>
public class MSGS2C_ADDTEAMMEMBERLIST : MSGS2C_TEAM
{
	#region Param Define
	/// <summary>
	/// The count is a byte, so it holds at most 255. It is declared ahead of dwLeaderID even though
	/// it is linked to data, which comes after.
	/// </summary>
	[Member(0, "data")]					public byte num;
	[Member(1)]						public uint dwLeaderID;							//队伍队长的ID
	[Member(2)]                     public TeamAddTeamInfo[] data;
	#endregion

    #region Construction
    public MSGS2C_ADDTEAMMEMBERLIST()
        : base((byte)TalkCmdID.Cmd_AddTeamMemberList)
	{
		num = 0;
		dwLeaderID = 0;
	}
	#endregion
}

/// <summary>
/// 添加队伍数据对象
/// </summary>
public class TeamAddTeamInfo
{
    [Member(0, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]		public string szName;	//申请加入者的姓名
    [Member(1)]					public uint dwUserID;							//申请加入者的ID
    [Member(2)]					public uint dwKnightID;							//申请加入者的骑士ID
    [Member(3)]					public uint dwLevel;								//申请加入者的等级
    [Member(4)]					public byte byOccupation;							//申请加入者的职业
    [Member(5)]					public byte byOccStage;							//申请加入者的职业分支
    [Member(6)]					public byte byOnline;							    //是否在线
    /// <summary>
    /// Every field is reset, including szName to string.Empty, so a newly built entry has an empty
    /// name rather than a null one.
    /// </summary>
    public TeamAddTeamInfo()
    {
        szName = string.Empty;
        dwUserID = 0;
        dwKnightID = 0;
        dwLevel = 0;
        byOccupation = 0;
        byOccStage = 0;
        byOnline = 0;
    }
}


/// <summary>
/// 删除队伍成员 指令：LOGICCMD_DELETETEAMMEMBER
/// </summary>
public class MSGS2C_DELETETEAMMEMBER : MSGS2C_TEAM
{
	#region Param Define
	/// <summary>
	/// id is not assigned in the constructor and keeps the default 0.
	/// </summary>
	[Member(0)]						public uint id;                                 //离开队伍成员的ID
	#endregion

    #region Construction
    public MSGS2C_DELETETEAMMEMBER()
        : base((byte)TalkCmdID.Cmd_DeleteTeamMember)
	{
	}
	#endregion
}

/// <summary>
/// 通知成员队伍解散 指令：LOGICCMD_DELETETEAM
/// </summary>
public class MSGS2C_DELETETEAM : MSGS2C_TEAM
{
	#region Param Define

	#endregion

    #region Construction
    /// <summary>
    /// Carries no body fields; the TalkCmdID.Cmd_DeleteTeam sub-type alone is the whole notice.
    /// </summary>
    public MSGS2C_DELETETEAM()
        : base((byte)TalkCmdID.Cmd_DeleteTeam)
	{
	}
	#endregion
}

/// <summary>
/// 通知队伍更换队长 指令：LOGICCMD_CHANGETEAMLEADER
/// </summary>
public class MSGS2C_CHANGETEAMLEADER : MSGS2C_TEAM
{
	#region Param Define

	/// <summary>
	/// Not assigned by the constructor, so it starts at the default 0.
	/// </summary>
	[Member(0)]						public uint nNewLeaderID;						//新队长的ID
	#endregion

	#region Construction
    public MSGS2C_CHANGETEAMLEADER()
        : base((byte)TalkCmdID.Cmd_ChangeTeamLeader)
	{
	}
	#endregion
}

/// <summary>
/// 更新队伍成员信息 指令：LOGICCMD_UPDATETEAMMEMBERNEWINFO
/// </summary>
public class MSGS2C_UPDATETEAMMEMBERINFO : MSGS2C_TEAM
{
	#region Param Define

	/// <summary>
	/// This update puts level and occupation before dwKnightID, unlike the add-member messages, and
	/// adds fields for map, room, entry switch and X/Z position.
	/// </summary>
	[Member(0)]						public uint dwMemberID;							//成员ID
	[Member(1)]						public uint dwLevel;								//成员等级
	[Member(2)]						public byte byOccupation;							//成员职业
	[Member(3)]						public byte byOccStage;							//成员职业分支
	[Member(4)]						public uint dwKnightID;							//成员骑士ID
	/// <summary>
	/// MapResID, RoomID and switchid start at 0 along with the coordinates, so an update left
	/// unfilled names map 0 at position 0,0.
	/// </summary>
	[Member(5)]						public uint MapResID;							//成员当前地图ID
	[Member(6)]                     public uint RoomID;                             //所在房间
    [Member(7)]						public uint switchid;							//成员当前地图从哪里进入
    /// <summary>
    /// X and Z are unsigned, so they cannot hold negative coordinates.
    /// </summary>
    [Member(8)]						public uint X;                                  //成员在当前地图中的x坐标和
    [Member(9)]						public uint Z;                                  //成员在当前地图中的Y坐标
	#endregion

	#region Construction
    public MSGS2C_UPDATETEAMMEMBERINFO()
        : base((byte)TalkCmdID.Cmd_UpdateTeamMemberInfo)
	{
		dwMemberID = 0;
		dwLevel = 0;
		byOccupation = 0;
        byOccStage = 0;
		dwKnightID = 0;
		MapResID = 0;
        RoomID = 0;
		switchid = 0;
		X = 0;
		Z = 0;
	}
	#endregion
}

/// <summary>
/// 队伍公开信息返回消息：LOGICCMD_TEAMRECPUBLIC
/// </summary>
public class MSGS2C_TEAMRECPUBLIC : MSGS2C_TEAM
{
	#region Param Define
	/// <summary>
	/// A single byte flag; the reply has no other body.
	/// </summary>
	[Member(0)]					public byte cIsIn;
	#endregion

    #region Construction
    public MSGS2C_TEAMRECPUBLIC()
        : base((byte)TalkCmdID.Cmd_TeamRecPublic)
	{
		cIsIn = 0;
	}
	#endregion
}

public class MSGS2C_UPDATEAUTOAGREEJOIN : MSGS2C_TEAM
{
	#region Param Define

	/// <summary>
	/// Reports the auto-agree-join setting as one byte, starting at 0.
	/// </summary>
	[Member(0)]						public byte cIsAgree;
	#endregion

	#region Construction
    public MSGS2C_UPDATEAUTOAGREEJOIN()
        : base((byte)TalkCmdID.Cmd_UpdateAutoAgreeJoin)
	{
		cIsAgree = 0;
	}
	#endregion
}

public class MSGS2C_UPDATETARGETINFO : MSGS2C_TEAM
{
    #region Param Define
    /// <summary>
    /// Has the same rectype, minlevel and maxlevel types as stTeamRecruit, without leaderid or
    /// automatch.
    /// </summary>
    [Member(0)]					public int rectype;
    [Member(1)]					public uint minlevel;
    [Member(2)]					public uint maxlevel;
    #endregion

    #region Construction
    public MSGS2C_UPDATETARGETINFO()
        : base((byte)TalkCmdID.Cmd_UpdateTargetInfo)
    {
        rectype = 0;
        minlevel = 0;
        maxlevel = 0;
    }
    #endregion
}

/// <summary>
/// 队伍成员在线类型改变返回消息：
/// </summary>
public class MSGS2C_CHANGEONLINETYPE : MSGS2C_TEAM
{
	#region Param Define
	[Member(0)]					public uint id;
	[Member(1)]					public byte nOnlineType;
	#endregion

    #region Construction
    /// <summary>
    /// Names the member by id, as the online and offline notices do, and adds one byte for the new
    /// online type.
    /// </summary>
    public MSGS2C_CHANGEONLINETYPE()
        : base((byte)TalkCmdID.Cmd_ChangeOnlineType)
	{
		id = 0;
		nOnlineType = 0;
	}
	#endregion
}
