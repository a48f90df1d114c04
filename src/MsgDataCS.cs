/*
 * Defines the client-to-server request messages as plain classes whose fields carry Member
 * attributes numbered from 0 within each class. Most features use two levels: a category class
 * derived from MSGC2LOGIC passes its EClientMsgTypeLogic value to the base constructor and keeps a
 * one-byte sub-command in its own Member(0) field. Each concrete request then passes its
 * sub-command enum value, cast to byte, up through that category constructor. Requests without a
 * sub-command derive from MSGC2S_BASEMSG or MSGC2S_MISC and pass a ClientMsgType value directly.
 * Movement and map-switch requests share the MSGC2S_NEWMOVE category, which also stamps the server
 * time when the object is built. Numeric payload fields start at zero and variable-length arrays
 * start null, so the caller fills them in after construction.
 */
using System;

//移动
public class MSGC2S_NEWMOVE : MSGC2LOGIC
{
    /// <summary>
    /// Filled from Global.ServerTime in the constructor, so unless the caller overwrites it, it
    /// holds the time the message object was created, not the time it leaves the client.
    /// </summary>
    [Member(0)]
    public UInt64 gametime;
    //客户端移动包，类型
    [Member(1)]
    public byte byType;

    /// <summary>
    /// Chains to the byte overload with sub-command 0, so even a default-built move message still
    /// gets its category id and timestamp.
    /// </summary>
    public MSGC2S_NEWMOVE() : this(0)
    {

    }
    /// <summary>
    /// Subclasses call this with a C2S_NEWMOVE value cast to byte. The category id goes to the base
    /// class and the sub-command is kept in byType, and that pair names the concrete move request.
    /// </summary>
    public MSGC2S_NEWMOVE(byte type)
        : base((byte)EClientMsgTypeLogic.client_msgtype_newmove)
    {
        gametime = Global.ServerTime;
        byType = type;
    }
};

//玩家移动包
public class MSGC2S_C2LOGIC_SHAPEMOVE : MSGC2S_NEWMOVE
{
    /// <summary>
    /// The start position is sent as X and Z only; this message has no Y field.
    /// </summary>
    [Member(0)]
    public float fStartX;
    [Member(1)]
    public float fStartZ;
    [Member(2)]
    public float fFaceDir;
    [Member(3)]
    public float fMoveDir;
    [Member(4)]
    public UInt32 regionid;
    [Member(5)]
    public int nMoveType;

    
    /// <summary>
    /// Passes the shape-move sub-command up to MSGC2S_NEWMOVE, which also sets gametime. Every
    /// payload field starts at 0 here and has to be filled in before the message is useful.
    /// </summary>
    public MSGC2S_C2LOGIC_SHAPEMOVE()
        : base((byte)C2S_NEWMOVE.C2S_NEWMOVE_SHAPEMOVE)
    {
        fStartX = 0f;
        fStartZ = 0f;
        fFaceDir = 0f;
        fMoveDir = 0f;
        regionid = 0;
        nMoveType = 0;
    }
};
//move：停止包
public class MSGC2S_C2LOGIC_SHAPEMOVE_STOP :MSGC2S_NEWMOVE
{
    /// <summary>
    /// The stop request carries only an end position and a region id, with none of the direction
    /// fields the shape-move request sends.
    /// </summary>
    [Member(0)]
    public float fEndX;
    [Member(1)]
    public float fEndZ;
    [Member(2)]
    public UInt32 regionid;

    


    /// <summary>
    /// Uses the shape-stop sub-command; the rest of the header, including gametime, comes from
    /// MSGC2S_NEWMOVE.
    /// </summary>
    public MSGC2S_C2LOGIC_SHAPEMOVE_STOP()
        : base((byte)C2S_NEWMOVE.C2S_NEWMOVE_SHAPESTOP)
    {
        fEndX = 0f;
        fEndZ = 0f;
        regionid = 0;
    }
};

//2010.9.15 newmove
public class MSGC2S_MOVESTEP : MSGC2S_NEWMOVE
{
    [Member(0)]
    public byte cRun;//走跑模式
    [Member(1)]
    public Int32 nDir;//方向值
    [Member(2)]
    public float fStartX;//起点X
    [Member(3)]
    public float fStartZ;//起点Z
    /// <summary>
    /// Together with fStartX and fStartZ this describes one step from (fStartX, fStartZ) to
    /// (fDestX, fDestZ). nDir is sent as an integer alongside it and is not derived from the two
    /// points.
    /// </summary>
    [Member(4)]
    public float fDestX;
    [Member(5)]
    public float fDestZ;
    [Member(6)]
    public UInt32 regionid;

    

    /// <summary>
    /// regionid is not assigned here and keeps the C# default of 0, the same value the assigned
    /// fields receive.
    /// </summary>
    public MSGC2S_MOVESTEP()
        : base((byte)C2S_NEWMOVE.C2S_NEWMOVE_MOVESTEP)
    {
        cRun = 0;
        nDir = 0;
        fStartX = 0.0f;
        fStartZ = 0.0f;
        fDestX = 0.0f;
        fDestZ = 0.0f;
    }
}


public class MSGC2S_CHANGESHAPEDIR : MSGC2S_NEWMOVE
{
    /// <summary>
    /// The target type and id are not reset in the constructor, so they stay 0 until the caller
    /// sets them. Only fDir is assigned explicitly.
    /// </summary>
    [Member(0)]
    public Int32 nTargType;
    [Member(1)]
    public UInt32 nTargetID;
    [Member(2)]
    public float fDir;

    public MSGC2S_CHANGESHAPEDIR()
        : base((byte)C2S_NEWMOVE.C2S_NEWMOVE_CHANGEDIR)
    {
        fDir = 0;
    }
}


/// <summary>
/// 玩家客户端加载完成地图
/// </summary>
public class MSGC2S_LOADRESCOMPLETE : MSGC2S_BASEMSG
{
    /// <summary>
    /// Carries no payload. The ClientMsgType value alone identifies the request, so it derives
    /// straight from MSGC2S_BASEMSG with no sub-command byte.
    /// </summary>
    public MSGC2S_LOADRESCOMPLETE()
        : base((byte)ClientMsgType.client_msgtype_loadres_complete)
    {
    }
}


#region 跨服王城战（未使用）

public class MSGC2S_ENTERLEADERWAR_TEST : MSGC2S_BASEMSG
{
    /// <summary>
    /// Like the load-complete message, only its ClientMsgType value is sent.
    /// </summary>
    public MSGC2S_ENTERLEADERWAR_TEST()
        : base((byte)ClientMsgType.client_msgtype_enter_leaderwar_test)
    {
    }
}

#endregion

#region 勇者之塔

public class MSGC2S_NEWARENA : MSGC2LOGIC
{
    /// <summary>
    /// Holds the tower sub-command. Derived requests set it through the byte constructor with an
    /// eNewArenaTowerParam value.
    /// </summary>
    [Member(0)]
    public byte msgtype;
    public MSGC2S_NEWARENA(Byte type)
        : base((Byte)(EClientMsgTypeLogic.client_msgtype_newarena))
    {
        msgtype = type;
    }
    /// <summary>
    /// The default constructor uses sub-command 0, which no request in this region passes itself.
    /// </summary>
    public MSGC2S_NEWARENA()
        : this(0)
    {

    }
}

//开始匹配
public class MSGC2S_NEWARENA_BEGINMATCH : MSGC2S_NEWARENA
{
    /// <summary>
    /// Most requests in this region declare no fields of their own, so the category id and this
    /// sub-command byte are their entire content.
    /// </summary>
    public MSGC2S_NEWARENA_BEGINMATCH()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Begin_Match))
    {
    }
}
//查看信息
public class MSGC2S_NEWARENA_QUERYINFO : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_QUERYINFO()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Query_Info))
    {
    }
}
//来袭查询
public class MSGC2S_NEWARENA_QUERYSUFFERINFO : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_QUERYSUFFERINFO()
        : base((Byte)(eNewArenaTowerParam.eNewARenaTowerParam_Suffer_Info))
    {
    }
}

//查询挑战记录
public class MSGC2S_NEWARENA_QUERYRECORD : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_QUERYRECORD()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Query_Record))
    {
    }
}
//领取周奖励
public class MSGC2S_NEWARENA_GETWEEKREEWARD : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_GETWEEKREEWARD()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Get_WeekReward))
    {
    }
}
//抢夺次数
public class MSGC2S_NEWARENA_BUGCOUNT : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_BUGCOUNT()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Buy_Count))
    {
    }
}
//获取快照数据
public class MSGC2S_NEWARENA_GETSNAPDATA : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_GETSNAPDATA()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Snap_Info))
    {
    }
}

//挑战
public class MSGC2S_NEWARENA_BEGIN : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_BEGIN()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Challenge))
    {

    }
}

//清除冷却
public class MSGC2S_NEWARENA_CLEARCD : MSGC2S_NEWARENA
{
    public MSGC2S_NEWARENA_CLEARCD()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Clear_CD))
    {

    }
}
// 勇者之塔每日奖励
public class MSGC2S_NEWARENA_DAILYREWARD : MSGC2S_NEWARENA
{
    /// <summary>
    /// type and count are the only payload fields in this region apart from the sub-command byte.
    /// The constructor sets both to 0.
    /// </summary>
    [Member(0)]
    public Int32 type;
    [Member(1)]
    public Int32 count;

    public MSGC2S_NEWARENA_DAILYREWARD()
        : base((Byte)(eNewArenaTowerParam.eNewArenaTowerParam_Daily_Reward))
    {
        type = 0;
        count = 0;
    }
}

#endregion

#region 客户端脚本
//请求服务器发送某条客户端脚本
public class MSGC2S_RUNCLIENTSCRIPT : MSGC2S_BASEMSG
{
    /// <summary>
    /// A direct ClientMsgType request with two Int32 values. Both start at 0, so the caller must
    /// set the script id before sending.
    /// </summary>
    [Member(0)]
    public Int32 scriptid;
    [Member(1)]
    public Int32 clientid;

    public MSGC2S_RUNCLIENTSCRIPT()
        : base((byte)ClientMsgType.client_msgtype_runclientscript)
    {
        scriptid = 0;
        clientid = 0;
    }
}

#endregion

#region 五行
//五行
public class MSGC2S_PROPERTY : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for the property category, set from an ePropertyCmd value by the derived
    /// request.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_PROPERTY()
        : this(0)
    {

    }
    public MSGC2S_PROPERTY(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_property)))
    {
        msgtype = type;
    }
};

//装备分配属性点
public class MSGC2S_PROPERTY_ASSIGNPOINT : MSGC2S_PROPERTY
{
    [Member(0)]
    public UInt32 EquipID;//装备ID
    /// <summary>
    /// num is set by hand; the attribute names mInfo alongside it. Set it to the number of entries
    /// in mInfo before sending.
    /// </summary>
    [Member(1, "mInfo")]
    public UInt32 num;
    /// <summary>
    /// The constructor leaves this array null. With num at 0, a freshly built request therefore
    /// lists no entries. For example, assigning three MsgAddPiointInfo objects means num should
    /// become 3.
    /// </summary>
    [Member(2)]
    public MsgAddPiointInfo[] mInfo;

    public MSGC2S_PROPERTY_ASSIGNPOINT()
        : base(((Byte)(ePropertyCmd.ePropertyCmd_AssginPoint)))
    {
        EquipID = 0;
        num = 0;
    }
};

/// <summary>
/// One element of the point-assignment list. Both values are unsigned, so a negative amount cannot
/// be encoded in an entry.
/// </summary>
public class MsgAddPiointInfo
{
    [Member(0)]
    public UInt32 nProp;
    [Member(1)]
    public UInt32 nPoint;
    public MsgAddPiointInfo()
    { }
}
#endregion

#region 装备研磨
//装备研磨
public class MSGC2S_POLISH : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_POLISH()
        : this(0)
    {

    }
    /// <summary>
    /// Same layout as the other category classes: the polish category id goes to MSGC2LOGIC and the
    /// ePolish_Opt_Type value is stored in msgtype.
    /// </summary>
    public MSGC2S_POLISH(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_polish)))
    {
        msgtype = type;
    }
};

//钻孔
public class MSGC2S_POLISH_DRILL : MSGC2S_POLISH
{
    [Member(0)]
    public UInt32 goodid;//装备ID

    /// <summary>
    /// The drill request needs only the equipment id. goodid starts at 0 and has to be set before
    /// sending.
    /// </summary>
    public MSGC2S_POLISH_DRILL() : base((Byte)(ePolish_Opt_Type.eDrill))
    {
        goodid = 0;
    }
};

//研磨生成
public class MSGC2S_POLISH_POS : MSGC2S_POLISH
{
    [Member(0)]
    public UInt32 goodid;//装备ID
    /// <summary>
    /// The three lock slots are separate Int32 fields rather than an array, so their count is fixed
    /// at three. All of them start at 0.
    /// </summary>
    [Member(1)]
    public Int32 lockindex1;//锁孔1
    [Member(2)]
    public Int32 lockindex2;//锁孔2
    [Member(3)]
    public Int32 lockindex3;//锁孔3
    [Member(4)]
    public Byte usegem;//是否使用研磨石代替幸运值 0不使用 1使用

    public MSGC2S_POLISH_POS() : base((Byte)(ePolish_Opt_Type.ePolish))
    {
        goodid = 0;
        lockindex1 = 0;
        lockindex2 = 0;
        lockindex3 = 0;
        usegem = 0;
    }
};

#endregion

//设置离线挂机
public class MSGC2S_SETOFFLINEAF : MSGC2S_BASEMSG
{
    /// <summary>
    /// Six Int32 settings come before the pick-up list in Member order. The constructor resets each
    /// of them to 0.
    /// </summary>
    [Member(0)]
    public Int32 _autohp_prop;
    [Member(1)]
    public Int32 _automp_prop;
    [Member(2)]
    public Int32 _autobuy;
    [Member(3)]
    public Int32 _autosell;
    [Member(4)]
    public Int32 _autodevour;
    [Member(5)]
    public Int32 _autorelive;
    /// <summary>
    /// The second attribute argument, 8, matches the length of the array created for this field.
    /// </summary>
    [Member(6, 8)]
    public Int32[] _autopickuplist = new Int32[8];

    public MSGC2S_SETOFFLINEAF()
        : base((Byte)(ClientMsgType.client_msgtype_setoffline_af))
    {
        _autohp_prop = 0;
        _automp_prop = 0;
        _autobuy = 0;
        _autosell = 0;
        _autodevour = 0;
        _autorelive = 0;
        // After the constructor runs, each instance holds its own zeroed eight-element array,
        // matching the size given in Member(6, 8).
        _autopickuplist = new Int32[8];
    }
}




//物品属性重新鉴定
public class MSGC2S_SUIT : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_SUIT()
        : this(0)
    {

    }
    public MSGC2S_SUIT(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_suit)))
    {
        msgtype = type;
    }
};

//物品属性重新鉴定
public class MSGC2S_SUIT_RECAST : MSGC2S_SUIT
{
    /// <summary>
    /// nType is not reset here and stays at the C# default of 0; only nGoodID is assigned.
    /// </summary>
    [Member(0)]
    public UInt32 nGoodID;
    [Member(1)]
    public Int32 nType;

    public MSGC2S_SUIT_RECAST()
        : base((Byte)(eSuit_Opt_Type.eSuit_Opt_Type_Recast))
    {
        nGoodID = 0;
    }
};

#region 万魔塔

public class MSGC2S_THOUSAAND : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for this tower category; the derived requests fill it with
    /// eThousaand_Opt_Type values.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_THOUSAAND()
        : this(0)
    {

    }
    public MSGC2S_THOUSAAND(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_thousaand)))
    {
        msgtype = type;
    }
};

//请求进入
public class MSGC2S_THOUSAND_ENTER : MSGC2S_THOUSAAND
{
    /// <summary>
    /// None of the tower requests below has fields of its own; they differ only in the
    /// eThousaand_Opt_Type value they pass.
    /// </summary>
    public MSGC2S_THOUSAND_ENTER()
        : base(((Byte)(eThousaand_Opt_Type.eThousaand_Request_Enter)))
    {
    }
}

//请求开始
public class MSGC2S_THOUSAND_BEGINFIGHT : MSGC2S_THOUSAAND
{
    public MSGC2S_THOUSAND_BEGINFIGHT()
        : base(((Byte)(eThousaand_Opt_Type.eThousaand_Request_BeginFight)))
    {
    }
}
//请求进入下一层
public class MSGC2S_THOUSAND_NEXTLAYER : MSGC2S_THOUSAAND
{

    public MSGC2S_THOUSAND_NEXTLAYER() :
        base(((Byte)(eThousaand_Opt_Type.eThousaand_NextLayer)))
    {

    }
}
//请求重置
public class MSGC2S_THOUSAND_RESET : MSGC2S_THOUSAAND
{

    public MSGC2S_THOUSAND_RESET()
        : base(((Byte)(eThousaand_Opt_Type.eThousaand_Reset)))
    {
    }
}
//请求扫荡
public class MSGC2S_THOUSAND_RAIDS : MSGC2S_THOUSAAND
{

    public MSGC2S_THOUSAND_RAIDS()
        : base(((Byte)(eThousaand_Opt_Type.eThousaand_Raids)))
    {
    }
}
//请求获取扫荡奖励
public class MSGC2S_THOUSAND_GETRAIDSREWARDS : MSGC2S_THOUSAAND
{

    public MSGC2S_THOUSAND_GETRAIDSREWARDS()
        : base(((Byte)(eThousaand_Opt_Type.eThousaand_Get_Raids_Reward)))
    {
    }
}

#endregion

#region 新乱天峰

public class MSGC2S_NEWFVF : MSGC2LOGIC
{
    /// <summary>
    /// Holds the eNewFvf_opt_type sub-command chosen by the derived request.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_NEWFVF()
        : this(0)
    {

    }
    public MSGC2S_NEWFVF(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_newfvf)))
    {
        msgtype = type;
    }
};



//功能:乱天峰任命消息
public class MSGC2S_NEWFVF_APPOINT : MSGC2S_NEWFVF
{
    /// <summary>
    /// The fields mix widths: a byte, a 32-bit role id and another byte, in Member order 0, 1, 2.
    /// The constructor sets all three to 0.
    /// </summary>
    [Member(0)]
    public Byte ucPos;
    [Member(1)]
    public UInt32 nRoleID;
    [Member(2)]
    public Byte ucType;
    public MSGC2S_NEWFVF_APPOINT()
        : base(((Byte)(eNewFvf_opt_type.eNewFvf_Appoint)))
    {
        ucPos = 0;
        nRoleID = 0;
        ucType = 0;
    }
}

//功能:微策略消息
public class MSGC2S_NEWFVF_SELECTCAMP : MSGC2S_NEWFVF
{
    /// <summary>
    /// A single byte carries the chosen camp, so only values up to 255 fit.
    /// </summary>
    [Member(0)]
    public Byte ucSelectCamp;
    public MSGC2S_NEWFVF_SELECTCAMP()
        : base(((Byte)(eNewFvf_opt_type.eNewFvf_SelectCamp)))
    {
        ucSelectCamp = 0;
    }
}

//功能:微策略消息,进入副本
public class MSGC2S_NEWFVF_ENTERQUESTMAP : MSGC2S_NEWFVF
{
    /// <summary>
    /// Entering the quest map and entering the battle map use different sub-commands, with no
    /// payload beyond them.
    /// </summary>
    public MSGC2S_NEWFVF_ENTERQUESTMAP()
        : base(((Byte)(eNewFvf_opt_type.eNewFvf_QuestFvfMap)))
    {
    }
}

//功能:微策略消息,进入战场
public class MSGC2S_NEWFVF_ENTERBATTLEMAP : MSGC2S_NEWFVF
{
    public MSGC2S_NEWFVF_ENTERBATTLEMAP()
        : base(((Byte)(eNewFvf_opt_type.eNewFvf_BattleFvfMap)))
    {
    }
}

//功能:微策略消息,获取乱天峰副本信息
public class MSGC2S_NEWFVF_QUESTFVFINFO : MSGC2S_NEWFVF
{
    public MSGC2S_NEWFVF_QUESTFVFINFO()
        :
        base(((Byte)(eNewFvf_opt_type.eNewFvf_GetQuestFvfInfo)))
    {
    }
}

//功能:乱天奉:据此临瀛领取
public class MSGC2S_NEWFVF_REWARD : MSGC2S_NEWFVF
{
    /// <summary>
    /// A reward-type byte plus a 32-bit target id. Both start at 0.
    /// </summary>
    [Member(0)]
    public Byte nRewardType;
    [Member(1)]
    public UInt32 nTargetID;

    public MSGC2S_NEWFVF_REWARD()
        : base(((Byte)(eNewFvf_opt_type.eNewFvf_NowReward)))
    {
        nRewardType = 0;
        nTargetID = 0;
    }
}


#endregion

#region Vip相关

public class MSGC2S_VIP : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_VIP()
        : this(0)
    {

    }
    public MSGC2S_VIP(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_vip)))
    {
        msgtype = type;
    }
};

//购买
public class MSGC2S_VIP_PURCHASE : MSGC2S_VIP
{
    [Member(0)]
    public Int32 nType; // 0领取礼包 1微端领取vip经验

    /// <summary>
    /// Because nType starts at 0, a request sent without changes selects the option the field note
    /// lists for 0.
    /// </summary>
    public MSGC2S_VIP_PURCHASE()
        : base(((Byte)(eVip_Type.eVip_Type_Purchase)))
    {
        nType = 0;
    }
}

#endregion

#region 穹苍之塔
public class MSGC2S_NG : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for this tower category, taken from eNewGodTowerCmd by the derived
    /// requests.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_NG()
        : this(0)
    {

    }
    public MSGC2S_NG(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_ng)))
    {
        msgtype = type;
    }
};

public class MSGC2S_NG_ADD_POINT : MSGC2S_NG
{
    /// <summary>
    /// Both ids are unsigned 32-bit values, and the constructor sets them to 0.
    /// </summary>
    [Member(0)]
    public uint nBranchID;
    [Member(1)]
    public uint nID;

    public MSGC2S_NG_ADD_POINT()
        : base(((Byte)(eNewGodTowerCmd.eNewGodTowerCmd_Point)))
    {
        nBranchID = 0;
        nID = 0;
    }
};

//穹苍之塔重置
public class MSGC2S_NG_RESET : MSGC2S_NG
{
    /// <summary>
    /// nCostFlag is an Int32 flag sent with the reset request, starting at 0.
    /// </summary>
    [Member(0)]
    public int nCostFlag;
    public MSGC2S_NG_RESET()
        : base(((Byte)(eNewGodTowerCmd.eNewGodTowerReset)))
    {
        nCostFlag = 0;
    }
}
#endregion
#region 长老
//长老
public class MSGC2S_ELDER : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_ELDER()
        : this(0)
    {

    }
    public MSGC2S_ELDER(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_elder)))
    {
        msgtype = type;
    }
}
//增长长老技能点
public class MSGC2S_ELDER_POTENLEVELUP : MSGC2S_ELDER
{
    [Member(0)]
    public Int32 nElderID;
    [Member(1)]
    public Int32 nPotenID;
    /// <summary>
    /// nStuffID is not reset in the constructor, unlike nElderID and nPotenID, so it keeps the C#
    /// default of 0.
    /// </summary>
    [Member(2)]
    public Int32 nStuffID;

    public MSGC2S_ELDER_POTENLEVELUP()
        : base(((Byte)(EElderTypeInfo.Elder_PotenLevelUp)) )
    {
        nElderID = 0;
        nPotenID = 0;
    }
}
//请求替换长老外观
public class MSGC2S_ELDER_EQUIP : MSGC2S_ELDER
{
    /// <summary>
    /// nElderID and nOptType are both Int32 and reset to 0 in the constructor.
    /// </summary>
    [Member(0)]
    public Int32 nElderID;
    [Member(1)]
    public Int32 nOptType;

    public MSGC2S_ELDER_EQUIP()
        : base(((Byte)(EElderTypeInfo.Elder_Equip)))
    {
        nElderID = 0;
        nOptType = 0;
    }
};
#endregion 

#region 秘府寻宝

//秘府寻宝
public class MSGC2S_MINE : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    /// <summary>
    /// Only this byte constructor exists, so a sub-command has to be supplied. Unlike the other
    /// category classes in this file, MSGC2S_MINE has no parameterless constructor.
    /// </summary>
    public MSGC2S_MINE(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_mine)))
    {
        msgtype = type;
    }
}

//领取奖励
public class MSGC2S_MINE_REWARD : MSGC2S_MINE
{
    [Member(0)]
    public Int32 nGoal; //挖到的矿石数

    /// <summary>
    /// Passes the sub-command as the literal 1 rather than as an enum member.
    /// </summary>
    public MSGC2S_MINE_REWARD()
        : base(1)
    {
        // nGoal is a signed Int32 that starts at 0.
        nGoal = 0;
    }
}

#endregion

#region 跨服王城战

//夺城战
public class MSGC2S_LEADERWAR : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for this category, filled from eLEADWAR_CLIENT_MESSAGE by the derived
    /// requests.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_LEADERWAR()
        : this(0)
    {

    }
    public MSGC2S_LEADERWAR(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_leaderwar)))
    {
        msgtype = type;
    }
};

//请求统计信息
public class MSGC2S_LEADERWAR_GETSTATINFO : MSGC2S_LEADERWAR
{
    /// <summary>
    /// The statistics request and the enter-region request share this one-field layout and differ
    /// only in their sub-command.
    /// </summary>
    [Member(0)]
    public Int32 nActivityID;

    public MSGC2S_LEADERWAR_GETSTATINFO()
        :
    base((Byte)eLEADWAR_CLIENT_MESSAGE.eLEADWAR_GETSTATINFO)
    {
        nActivityID = 0;
    }
}


public class MSGC2S_LEADERWAR_ENTERREGION : MSGC2S_LEADERWAR
{
    [Member(0)]
    public Int32 nActivityID;

    public MSGC2S_LEADERWAR_ENTERREGION()
        : base((Byte)eLEADWAR_CLIENT_MESSAGE.ELEADWAR_ENTERREGION)
    {
        nActivityID = 0;
    }
}

public class MSGC2S_SETINTREST : MSGC2S_LEADERWAR
{
    /// <summary>
    /// ucIndex is a 32-bit field, while bIsinterest is a single byte. Both start at 0.
    /// </summary>
    [Member(0)]
    public UInt32 ucIndex;
    [Member(1)]
    public Byte bIsinterest;

    public MSGC2S_SETINTREST()
        : base((Byte)eLEADWAR_CLIENT_MESSAGE.E_LEADWAR_SETINTREST)
    {
        ucIndex = 0;
        bIsinterest = 0;
    }
}


/// <summary>
/// Sends only the sub-command, as the drop-log request below does. The death-log request is the one
/// that adds ucIndex.
/// </summary>
public class MSGC2S_BOSS_STATUS : MSGC2S_LEADERWAR
{
    public MSGC2S_BOSS_STATUS()
        : base((Byte)eLEADWAR_CLIENT_MESSAGE.ELEADWAR_BOSSSTAT)
    {
    }
}

public class MSGC2S_BOSS_DEATHLOG : MSGC2S_LEADERWAR
{
    [Member(0)]
    public UInt32 ucIndex;
    public MSGC2S_BOSS_DEATHLOG()
        : base((Byte)eLEADWAR_CLIENT_MESSAGE.ELEADWAR_BOSSDEATHLOG)
    {
        ucIndex = 0;
    }
}

public class MSGC2S_BOSS_DROPLOG : MSGC2S_LEADERWAR
{
    public MSGC2S_BOSS_DROPLOG()
        : base((Byte)eLEADWAR_CLIENT_MESSAGE.ELEADWAR_BOSSLOG)
    {
    }
}

#endregion

#region 复活选择
public class MSGC2S_RELIVE_SELECT : MSGC2S_BASEMSG
{
    /// <summary>
    /// A direct ClientMsgType request carrying one Int32 choice, which starts at 0.
    /// </summary>
    [Member(0)]
    public Int32 type;

    public MSGC2S_RELIVE_SELECT()
        : base((byte)ClientMsgType.client_msgtype_relive_select)
    {
        type = 0;
    }
}
#endregion 

#region 翅膀
public class MSGC2S_WING : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for the wing category, set from eWingDefine by the derived requests.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_WING()
        : this(0)
    {

    }
    public MSGC2S_WING(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_wing)))
    {
        msgtype = type;
    }
}

//翅膀合成
public class MSGC2S_WING_COMPOSE : MSGC2S_WING
{
    /// <summary>
    /// Counts upGoods, which the constructor leaves null. num comes first at Member(0), and the
    /// array it describes is last at Member(3). For two material ids, for example, assign a
    /// two-element upGoods and set num to 2.
    /// </summary>
    [Member(0, "upGoods")]
    public UInt32 num;
    [Member(1)]
    public UInt32 nListID;
    [Member(2)]
    public UInt32 nWingID;
    [Member(3)]
    public UInt32[] upGoods;

    public MSGC2S_WING_COMPOSE()
        : base((Byte)eWingDefine.eWingDefine_Compose)
    {
        nListID = 0;
        nWingID = 0;
        num = 0;
    }
}

//翅膀进阶
public class MSGC2S_WING_EVOLUTION : MSGC2S_WING
{
    [Member(0)]
    public UInt32 nWingID;

    public MSGC2S_WING_EVOLUTION()
        : base((Byte)eWingDefine.eWingDefine_Evolution)
    {
        nWingID = 0;
    }
}

//翅膀升级
public class MSGC2S_WING_LEVELUP : MSGC2S_WING
{
    /// <summary>
    /// Each upgrade request in this region names a single id and resets it to 0 in the constructor.
    /// </summary>
    [Member(0)]
    public UInt32 nStuffID;

    public MSGC2S_WING_LEVELUP()
        : base((Byte)eWingDefine.eWingDefine_Levpup)
    {
        nStuffID = 0;
    }
}

//翅膀喂炼
public class MSGC2S_WING_FEED_SOUL : MSGC2S_WING
{
    [Member(0)]
    public UInt32 nSoulID;

    public MSGC2S_WING_FEED_SOUL()
        : base((Byte)eWingDefine.eWingDefine_Feedsoul)
    {
        nSoulID = 0;
    }
}

//翅膀精炼
public class MSGC2S_WING_JINGLIAN : MSGC2S_WING
{
    /// <summary>
    /// goodid and listid are signed ints here, while the other wing requests use UInt32 ids.
    /// </summary>
    [Member(0)]
    public int goodid;
    [Member(1)]
    public int listid;

    public MSGC2S_WING_JINGLIAN()
        : base((Byte)eWingDefine.eWingDefine_JingLian)
    {
        goodid = 0;
        listid = 0;
    }
}


//翅膀附加属性孔位激活
public class MSGC2S_WING__JIHUO : MSGC2S_WING
{
    /// <summary>
    /// Same two-field layout as the refine request, sent under the eWingDefine_Jihuo sub-command.
    /// </summary>
    [Member(0)]
    public int goodid;
    [Member(1)]
    public int listid;

    public MSGC2S_WING__JIHUO()
        : base((Byte)eWingDefine.eWingDefine_Jihuo)
    {
        goodid = 0;
        listid = 0;
    }
}
#endregion 

#region 跨服竞技场
//跨服竞技场
public class MSGC2S_MSERVERARENA : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_MSERVERARENA()
        : this(0)
    {

    }
    /// <summary>
    /// Sub-command byte for the cross-server arena category, filled from eMServerArenaMsgCmd.
    /// </summary>
    public MSGC2S_MSERVERARENA(Byte type) : base((Byte)(EClientMsgTypeLogic.client_msgtype_mserverarena))
    {
        msgtype = type;
    }
}

//匹配
public class MSGC2S_MSERVERARENA_MATCH : MSGC2S_MSERVERARENA
{
    /// <summary>
    /// Most requests in this region carry no fields. Only the daily-target reward, honor reward and
    /// rank list requests add one Int32.
    /// </summary>
    public MSGC2S_MSERVERARENA_MATCH()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_Match)
    {
    }
}

//购买次数
public class MSGC2S_MSERVERARENA_BUYCOUNT : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERARENA_BUYCOUNT()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_BuyCount)
    {
    }
}

//请求每日目标
public class MSGC2S_MSERVERARENA_DAYTARGET_LIST : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERARENA_DAYTARGET_LIST()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_DayTargetList)
    { }
}

//请求领取每日目标
public class MSGC2S_MSERVERARENA_DAYTARGET_REWARD : MSGC2S_MSERVERARENA
{
    /// <summary>
    /// targetid starts at 0 and selects which daily target to claim.
    /// </summary>
    [Member(0)]
    public Int32 targetid;

    public MSGC2S_MSERVERARENA_DAYTARGET_REWARD()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_DayTargetReward)
    {
        targetid = 0;
    }
}



//请求领取荣誉奖励列表
public class MSGC2S_MSERVERARENA_HONORREWARD_LIST : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERARENA_HONORREWARD_LIST()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_HonorRewardList)
    { }
}

// 请求领取荣誉任务奖励
public class MSGC2S_MSERVERARENA_GETHONORREWARD : MSGC2S_MSERVERARENA
{
    [Member(0)]
    public Int32 honortargetid;

    public MSGC2S_MSERVERARENA_GETHONORREWARD()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_GetHonorReward)
    {
        honortargetid = 0;
    }
}


//请求排行榜
public class MSGC2S_MSERVERARENA_WORLDTOP100_LIST : MSGC2S_MSERVERARENA
{
    /// <summary>
    /// seasonid starts at 0. The rank-list request and the rank-reward request both send just this
    /// value.
    /// </summary>
    [Member(0)]
    public Int32 seasonid;
    public MSGC2S_MSERVERARENA_WORLDTOP100_LIST()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_WorldTop100List)
    {
        seasonid = 0;
    }
}

//请求领取排行榜奖励
public class MSGC2S_MSERVERARENA_WORLDTOP100_REWARD : MSGC2S_MSERVERARENA
{
    [Member(0)]
    public Int32 seasonid;

    public MSGC2S_MSERVERARENA_WORLDTOP100_REWARD()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_WorldTop100Reward)
    {
        seasonid = 0;
    }
}

//取消匹配
public class MSGC2S_MSERVERARENA_CANCELMATCH : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERARENA_CANCELMATCH()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_CancelMatch)
    { }
}

//离开跨服王座
public class MSGC2S_MSERVERARENA_LEAVE : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERARENA_LEAVE()
        : base((Byte)eMServerArenaMsgCmd.MServerArenaMsgCmd_LeaveMServerArena)
    { }
}
  //取岛主排名前5
public class MSGC2S_MSERVERISLAND_GETRANKLIST : MSGC2S_MSERVERARENA
{
    /// <summary>
    /// The island requests reuse the cross-server arena category and are distinguished only by
    /// their eMServerArenaMsgCmd value.
    /// </summary>
    public MSGC2S_MSERVERISLAND_GETRANKLIST()
        : base((Byte)eMServerArenaMsgCmd.eMServerArenaMsgCmd_IslandRankList)
    { }
}

//领取岛主经验buff
public class MSGC2S_MSERVERISLAND_GETEXPBUFF : MSGC2S_MSERVERARENA
{
    public MSGC2S_MSERVERISLAND_GETEXPBUFF()
        : base((Byte)eMServerArenaMsgCmd.eMServerArenaMsgCmd_GetExpBuff)
    { }
}

#endregion 

#region 饰品

//饰品
public class MSGC2S_ORNAMENT : MSGC2LOGIC
{
    [Member(0)]
    public Byte msgtype;

    public MSGC2S_ORNAMENT()
        : this(0)
    {

    }

    public MSGC2S_ORNAMENT(Byte type)
        : base((Byte)(EClientMsgTypeLogic.client_msgtype_ornament))
    {
        msgtype = type;
    }
}

//升级
public class MSGC2S_ORNAMENT_UPGRADE : MSGC2S_ORNAMENT
{
    [Member(0)]
    public UInt32 nMainGoodsID;
    /// <summary>
    /// doubleexp is sent as an Int32 and is not reset in the constructor, so it stays 0 unless set.
    /// </summary>
    [Member(1)]
    public Int32 doubleexp;
    /// <summary>
    /// The count here is a signed Int32, while the array holds UInt32 ids. After construction
    /// nOtherGoodsID is null and num is 0, so keep num equal to the array length once ids are
    /// added.
    /// </summary>
    [Member(2, "nOtherGoodsID")]
    public Int32 num;
    [Member(3)]
    public UInt32[] nOtherGoodsID;

    public MSGC2S_ORNAMENT_UPGRADE()
        : base((Byte)(eOrnament_Opt_Type.eOrt_Ornament_UpGrade))
    {
        nMainGoodsID = 0;
        num = 0;
    }
}

//进阶消息
public class MSGC2S_ORNAMENT_STEP : MSGC2S_ORNAMENT
{
    /// <summary>
    /// The step request names only the main item, with no list of extra goods.
    /// </summary>
    [Member(0)]
    public UInt32 nMainGoodsID;

    public MSGC2S_ORNAMENT_STEP()
        : base((Byte)(eOrnament_Opt_Type.eOrt_Ornament_Step))
    {
        nMainGoodsID = 0;
    }
}



#endregion

#region 系统找回

public class MSGC2S_RETRIEVE : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for the retrieve category, filled from eRetrieve_reward_msg.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_RETRIEVE()
        : this(0)
    {
    }
    public MSGC2S_RETRIEVE(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_retrieve)))
    {
        msgtype = type;
    }
};

public class MSGC2S_RETRIEVE_GETREWARD : MSGC2S_RETRIEVE         //= 1        //领取神秘礼包
{
    [Member(0)]
    public Int32 seqid;
    /// <summary>
    /// A single byte sits between two Int32 fields in Member order. All three start at 0.
    /// </summary>
    [Member(1)]
    public Byte type;
    [Member(2)]
    public Int32 count;
    public MSGC2S_RETRIEVE_GETREWARD()
        : base((Byte)(eRetrieve_reward_msg.eRetrieve_reward_msg_single))
    {
        seqid = 0;
        type = 0;
        count = 0;
    }
};

#endregion

#region 回城石

public class MSGC2S_SETRESTOREHPPROP : MSGC2S_BASEMSG
{
    /// <summary>
    /// A single Int32 setting sent directly under its ClientMsgType, starting at 0.
    /// </summary>
    [Member(0)]
    public Int32 value;

    public MSGC2S_SETRESTOREHPPROP()
        : base((Byte)ClientMsgType.client_msgtype_set_restorehp_prop) 
    {
        value = 0;
    }
}

public class MSGC2S_BUY_STOREHP_GOODS : MSGC2S_BASEMSG
{
    /// <summary>
    /// goodsindex and goodsnum are both signed Int32 and start at 0.
    /// </summary>
    [Member(0)]
    public Int32 goodsindex;
    [Member(1)]
    public Int32 goodsnum;

    public MSGC2S_BUY_STOREHP_GOODS():
    base((Byte)ClientMsgType.client_msgtype_buy_storehp_goods)
    {
        goodsindex = 0;
        goodsnum = 0;
    }
}

#endregion

#region 寻宝

public class MSGC2S_TREASURE : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for the treasure category, taken from eTreasure_opt_type.
    /// </summary>
    [Member(0)]
    public Byte msgtype;
    public MSGC2S_TREASURE()
        : this(0)
    {
    }
    public MSGC2S_TREASURE(Byte type)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_treasure)))
    {
        msgtype = type;
    }
};

public class MSGC2S_TREASURE_REFRESH : MSGC2S_TREASURE         //= 1        //刷新
{
    public MSGC2S_TREASURE_REFRESH()
        : base((Byte)(eTreasure_opt_type.eTreasure_Opt_Type_Refresh))
    {
    }
};

public class MSGC2S_TREASURE_START : MSGC2S_TREASURE         //= 2       //开始寻宝
{
    /// <summary>
    /// pos is the only payload in this region and starts at 0.
    /// </summary>
    [Member(0)]
    public Int32 pos;

    public MSGC2S_TREASURE_START()
        : base((Byte)(eTreasure_opt_type.eTreasure_Opt_Type_Start))
    {
        pos = 0;
    }
};

public class MSGC2S_TREASURE_GETREWARD : MSGC2S_TREASURE         //= 3     //领取奖励
{
    public MSGC2S_TREASURE_GETREWARD()
        : base((Byte)(eTreasure_opt_type.eTreasure_Opt_Type_GetReward))
    {
    }
};

#endregion

#region NPC商店

public class MSGC2S_SHOPBUY : MSGC2S_BASEMSG
{
    /// <summary>
    /// The purchase mixes widths: a byte index and a 32-bit index, followed by an unsigned amount
    /// and the andUse flag.
    /// </summary>
    [Member(0)]
    public Int32 nShopID;
    [Member(1)]
    public Byte ucIdx;
    [Member(2)]
    public UInt32 dwIdx;
    [Member(3)]
    public UInt32 unAmount;
    [Member(4)]
    public UInt32 andUse;

    public MSGC2S_SHOPBUY()
        : base((byte)ClientMsgType.client_msgtype_shopbuy) 
    {
        nShopID = 0;
        ucIdx = 0;
        dwIdx = 0;
        unAmount = 0;
        andUse = 0; // 是否使用绑钻购买( 0 不使用 1使用)
    }
}

public class MSGC2S_SHOPSELL : MSGC2S_BASEMSG
{
    /// <summary>
    /// Selling one stack takes an id and an unsigned count, and both start at 0.
    /// </summary>
    [Member(0)]
    public UInt32 nGoodsID;
    [Member(1)]
    public UInt32 nGoodsNum;

    public MSGC2S_SHOPSELL()
        : base((byte)ClientMsgType.client_msgtype_shopsell) 
    {
        nGoodsID = 0;
        nGoodsNum = 0;
    }
}

public class MSGC2S_SHOPMUTISELL : MSGC2S_BASEMSG
{
    /// <summary>
    /// num and nGoodsID are filled separately. The constructor sets num to 0 and leaves nGoodsID
    /// null.
    /// </summary>
    [Member(0)]
    public UInt32 num;
    [Member(1)]
    public UInt32[] nGoodsID;

    public MSGC2S_SHOPMUTISELL()
        : base((byte)ClientMsgType.client_msgtype_shopmutisell) 
    {
        num = 0;
    }
}

public class MSGC2S_SHOPOPEN : MSGC2S_BASEMSG
{
    /// <summary>
    /// Opening a shop sends just the shop id.
    /// </summary>
    [Member(0)]
    public Int32 nShopID;

    public MSGC2S_SHOPOPEN()
        : base((Byte)ClientMsgType.client_msgtype_shopopen) 
    {
        nShopID = 0;
    }
}

#endregion

#region 时装

//new时装
public class MSGC2S_NFASHION : MSGC2LOGIC
{
    /// <summary>
    /// Sub-command byte for the fashion category, filled from eOpt_Fashion_Type.
    /// </summary>
    [Member(0)]
    public Byte msgtype;

    public MSGC2S_NFASHION()
        : this(0)
    {

    }

    public MSGC2S_NFASHION(Byte type)
        : base((Byte)(EClientMsgTypeLogic.client_msgtype_nfashion))
    {
        msgtype = type;
    }
}

//购买
public class MSGC2S_NFASHION_BUY : MSGC2S_NFASHION
{
    [Member(0)]
    public UInt32 index;
    /// <summary>
    /// day is a signed Int32. buytype is not reset in the constructor and stays at the C# default
    /// of 0.
    /// </summary>
    [Member(1)]
    public Int32 day;
    [Member(2)]
    public Byte buytype;

    public MSGC2S_NFASHION_BUY()
        : base((Byte)(eOpt_Fashion_Type.eOpt_Fashion_Buy))
    {
        index = 0;
        day = 0;
    }
}

//穿戴时装
public class MSGC2S_NFASHION_WEAR : MSGC2S_NFASHION
{
    /// <summary>
    /// The wear and undress requests have the same one-field layout and differ only in their
    /// sub-command.
    /// </summary>
    [Member(0)]
    public UInt32 index;

    public MSGC2S_NFASHION_WEAR()
        : base((Byte)(eOpt_Fashion_Type.eOpt_Fashion_Wear))
    {
        index = 0;
    }
}

//脱掉时装
public class MSGC2S_NFASHION_UNDRESS : MSGC2S_NFASHION
{
    [Member(0)]
    public UInt32 index;

    public MSGC2S_NFASHION_UNDRESS()
        : base((Byte)(eOpt_Fashion_Type.eOpt_Fashion_UnWear))
    {
        index = 0;
    }
}

//升级时间
public class MSGC2S_NFASHION_COMPOSE : MSGC2S_NFASHION
{
    /// <summary>
    /// Names a source item index and a target index, plus a signed day count. All three start at 0.
    /// </summary>
    [Member(0)]
    public UInt32 goodsindex;
    [Member(1)]
    public UInt32 targetindex;
    [Member(2)]
    public Int32 targetday;

    public MSGC2S_NFASHION_COMPOSE()
        : base((Byte)(eOpt_Fashion_Type.eOpt_Fashion_Compose))
    {
        goodsindex = 0;
        targetindex = 0;
        targetday = 0;
    }
}

#endregion 

#region 礼品码
//礼品码
public class MSGC2S_CHECKCARD : MSGC2S_BASEMSG
{
    /// <summary>
    /// The string field takes a second attribute argument, 32, as szName does in the relation-add
    /// request.
    /// </summary>
    [Member(0, 32)]
    public String szCard;
    public MSGC2S_CHECKCARD()
        : base((byte)ClientMsgType.client_msgtype_checkcard)
    {
        // Starts as an empty string rather than null. The relation-add request, by contrast,
        // leaves its szName null.
        szCard = string.Empty;
    }
};
#endregion

#region 切换	

//副本切换
public class MSGC2S_QUESTSWITCH : MSGC2S_NEWMOVE
{
    /// <summary>
    /// As a MSGC2S_NEWMOVE subtype, this switch request also carries byType and the gametime
    /// stamped at construction.
    /// </summary>
    [Member(0)]
    public Int32 nMapid;
    [Member(1)]
    public Int32 nRegionid;

    public MSGC2S_QUESTSWITCH()
        :
    base((byte)C2S_NEWMOVE.C2S_NEWMOVE_QUESTSWITCH)
    {
        nMapid = 0;
        nRegionid = 0;
    }
};

public class MSGC2S_CHANGESWITCH : MSGC2S_NEWMOVE
{
    [Member(0)]
    public Int32 nMapid;
    [Member(1)]
    public Int32 nRegionid;
    /// <summary>
    /// Only the change-switch request adds a room id; otherwise it matches the quest-switch layout.
    /// </summary>
    [Member(2)]
    public Int32 nRoomid;

    public MSGC2S_CHANGESWITCH()
        : 
    base((byte)C2S_NEWMOVE.C2S_NEWMOVE_CHANGESWITCH)
    {
        nMapid = 0;
        nRegionid = 0;
        nRoomid = 0;
    }
};

#endregion

#region 玛法祈愿

public class MSGC2S_MISC_WELPRAY : MSGC2S_MISC
{
    /// <summary>
    /// Derives from MSGC2S_MISC and passes a ClientMsgType value rather than a sub-command byte.
    /// </summary>
    [Member(0)]
    public Int32 nType;

    public MSGC2S_MISC_WELPRAY()
        : base((byte)ClientMsgType.client_msgtype_wishingtree)
    {
        nType = 0;
    }
};

#endregion 

#region 新的评分
public class MSGC2S_MISC_EVALUATE : MSGC2S_MISC
{
    [Member(0)]
    public Int32 type;

    public MSGC2S_MISC_EVALUATE()
        : base((byte)ClientMsgType.client_msgtype_uploadScore)
    {
        type = 0;
    }
}

#endregion

#region 人物关系

//牵扯到关系列表的相关信息
public class MSGC2S_NRELATION : MSGC2LOGIC
{
    /// <summary>
    /// The sub-command field is called REL_Param here, but it plays the same role as msgtype in the
    /// other categories.
    /// </summary>
    [Member(0)]
    public Byte REL_Param;
    public MSGC2S_NRELATION()
        : this(0)
    {

    }
    public MSGC2S_NRELATION(Byte utype)
        : base(((Byte)(EClientMsgTypeLogic.client_msgtype_relation)))
    {
        REL_Param = utype;
    }
};

//增加好友，仇人，黑名单[增加]
public class MSGC2S_NRELATION_ADD : MSGC2S_NRELATION
{
    [Member(0)]
    public Int32 nType;
    /// <summary>
    /// szName is not assigned in the constructor, so it stays null until the caller sets it.
    /// </summary>
    [Member(1, 32)]
    public String szName;

    public MSGC2S_NRELATION_ADD()
        : base((Byte)(eRelation_Type.eRelation_Type_Add))
    {
        nType = 0;
    }
}

//增加好友，回复请求
public class MSGC2S_NRELATION_ADD_REPLY : MSGC2S_NRELATION
{
    /// <summary>
    /// nOpt and id start at 0. id is the unsigned 32-bit id the reply refers to.
    /// </summary>
    [Member(0)]
    public Int32 nOpt;
    [Member(1)]
    public UInt32 id;

    public MSGC2S_NRELATION_ADD_REPLY()
        : base((Byte)(eRelation_Type.eRelation_Type_Add_Reply))
    {
        nOpt = 0;
        id = 0;
    }
};

// 客户端改变申请好友设置消息

public class MSGC2S_NRELATION_FRIEND_APPLYALLOWED : MSGC2S_NRELATION
{
    /// <summary>
    /// Sends only the sub-command, with no payload.
    /// </summary>
    public MSGC2S_NRELATION_FRIEND_APPLYALLOWED() : base((Byte)eRelation_Type.eRelation_Type_Friend_ApplyAllowed)
    {
    }
}

//删除消息
public class MSGC2S_NRELATION_DEL : MSGC2S_NRELATION
{
    /// <summary>
    /// The delete request pairs an Int32 list type with an unsigned id, and both start at 0.
    /// </summary>
    [Member(0)]
    public Int32 nType;
    [Member(1)]
    public UInt32 id;

    public MSGC2S_NRELATION_DEL()
        : base((Byte)(eRelation_Type.eRelation_Type_Del))
    {
        nType = 0;
        id = 0;
    }
}
#endregion
