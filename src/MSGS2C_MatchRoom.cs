#region 比武匹配系统
//客户端服务器交互消息
////[匹配系统]
public class MSGS2C_MATCHROOM : MSGLOGIC2C
{
    /// <summary>
    /// Subtype values written into msgtype by the subclasses below; each constant is used by
    /// exactly one subclass in this file.
    /// </summary>
    public const int CDKP_MATCHROOM_INVITE = 1;
    public const int CDKP_MATCHROOM_ENTER = 2;
    public const int CDKP_MATCHROOM_ENTER_FAIL = 3;
    /// <summary>
    /// Used by MSGS2C_UPDATE_TEAMWAR_MEMBERINFO, whose HP fields are uint, while the message for
    /// CDKP_TEAMWAR_MATCH_MEMBERINFO uses ulong for the same data.
    /// </summary>
    public const int CDKP_MATCHROOM_ENTER_TEAMINFO = 4;
    public const int CDKP_MATCHROOM_ENTER_ONE = 5;
    public const int CDKP_MATCHROOM_ENTERCHECK = 6;
    public const int CDKP_MATCHROOM_SYNC = 7;
    public const int CDKP_MATCHROOM_END = 8;
    public const int CDKP_MATCHROOM_CREATENOTIFY = 9;
    public const int CDKP_TEAMWAR_MATCH_MEMBERINFO = 10;
    public const int CDKP_TEAMWAR_MATCH_ADDMEMBERLIST = 11;
    public const int CDKP_TEAMWAR_MATCH_DELMEMBERLIST = 12;
    public const int CDKP_TEAMWAR_DELETETEAM = 13;

    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// Sends the enumMSG_TEAMROOM command byte to MSGLOGIC2C; the parameterless form below chains
    /// here with subtype 0, which no constant uses.
    /// </summary>
    public MSGS2C_MATCHROOM(byte type) : base((byte)EMGametoScenecmd.enumMSG_TEAMROOM)
    {
        msgtype = type;
    }

    public MSGS2C_MATCHROOM() : this(0)
    {
    }
};

//客户端到客户端的邀请消息，转服务器
public class MSGS2C_MATCHROOM_INVITE : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int matchindex;
    [Member(2,32)]
    public string Playername;

    public MSGS2C_MATCHROOM_INVITE()
        : base(CDKP_MATCHROOM_INVITE)
    {
        index = 0;
        matchindex = 0;
    }
};
//进入PK准备场表态消息
public class MSGS2C_MATCHROOM_ENTER_SYN : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int matchindex;
    public MSGS2C_MATCHROOM_ENTER_SYN()
        : base(CDKP_MATCHROOM_ENTER)
    {
        index = 0;
        matchindex = 0;
    }
};

//比武匹配房间匹配失败消息
public class MSGS2C_MATCHROOM_FAIL : MSGS2C_MATCHROOM
{
    /// <summary>
    /// Carries no fields beyond msgtype, so the subtype alone signals the failure.
    /// </summary>
    public MSGS2C_MATCHROOM_FAIL()
        : base(CDKP_MATCHROOM_ENTER_FAIL)
    {
    }
}

//武林群攻战更新成员信息
public class MSGS2C_UPDATE_TEAMWAR_MEMBERINFO : MSGS2C_MATCHROOM
{
    [Member(0)]
    public uint nMemberID;                            // 玩家ID
    [Member(1)]
    public byte ucLevel;                              // 级别
    [Member(2)]
    public uint nHP;                                  // 血量
    [Member(3)]
    public uint nMaxHP;                               // 最大血量

    public MSGS2C_UPDATE_TEAMWAR_MEMBERINFO()
        : base(CDKP_MATCHROOM_ENTER_TEAMINFO)
    {
        nMemberID = 0;
        ucLevel = 0;
        nHP = 0;
        nMaxHP = 0;
    }
};

//同意挑战转场服务器
public class MSGS2C_MATCHROOM_ENTER_SIGNLE : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int matchindex;
    public MSGS2C_MATCHROOM_ENTER_SIGNLE()
        : base(CDKP_MATCHROOM_ENTER_ONE)
    {
        index = 0;
        matchindex = 0;
    }
};

public class MSGS2C_MATCHROOM_UPDATEENTERCHECK : MSGS2C_MATCHROOM
{
    /// <summary>
    /// Nested struct used as the element type of data; because it is a value type, each array slot
    /// holds a full record rather than a reference.
    /// </summary>
    public struct MatchPlayerInfo
    {
        [Member(0)]
        public uint id;
        [Member(1)]
        public int result;
        [Member(2)]
        public byte occ;
        [Member(3)]
        public byte occstage;
        [Member(4)]
        public uint knight;
        [Member(5)]
        public uint level;
        [Member(6, 32)]
        public string szName;
    }
    [Member(0)]
    public int index;
    [Member(1)]
    public int matchindex;
    [Member(2, "data")]
    public int num;
    [Member(3)]
    public MatchPlayerInfo[] data;

    public MSGS2C_MATCHROOM_UPDATEENTERCHECK()
        : base(CDKP_MATCHROOM_ENTERCHECK)
    {
        index = 0;
        matchindex = 0;
        num = 0;
    }
};

public class MSGS2C_SYNCMATCHINFO : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int time;
    [Member(2)]
    public int number;
    public MSGS2C_SYNCMATCHINFO() : base(CDKP_MATCHROOM_SYNC)
    {
        index = 0;
        time = 0;
        number = 0;
    }
}

//---PK退出房间----
public class MSGS2C_ENDMATCHROOM : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int matchindex;
    public MSGS2C_ENDMATCHROOM()
        : base(CDKP_MATCHROOM_END)
    {
        matchindex = 0;
    }
};

public class MSGS2C_MATCHROOM_CREATENOTIFY : MSGS2C_MATCHROOM
{
    [Member(0)]
    public int index;
    [Member(1)]
    public int matchindex;
    [Member(2, 32)]
    public string szName;
    public MSGS2C_MATCHROOM_CREATENOTIFY()
        : base(CDKP_MATCHROOM_CREATENOTIFY)
    {
        index = 0;
        matchindex = 0;
    }
};

//比武匹配时更新成员信息
public class MSGS2C_TEAMWAR_UPDATE_MEMBERINFO : MSGS2C_MATCHROOM
{
    [Member(0)]
    public uint nMemberID;                           // 玩家ID
    [Member(1)]
    public byte ucLevel;                             // 级别
    /// <summary>
    /// ulong here, so values above the uint limit of 4,294,967,295 fit, unlike in
    /// MSGS2C_UPDATE_TEAMWAR_MEMBERINFO.
    /// </summary>
    [Member(2)]
    public ulong nHP;                                // 血量
    [Member(3)]
    public ulong nMaxHP;                             // 最大血量

    public MSGS2C_TEAMWAR_UPDATE_MEMBERINFO()
        : base(CDKP_TEAMWAR_MATCH_MEMBERINFO)
    {
        nMemberID = 0;
        ucLevel = 0;
        nHP = 0;
        nMaxHP = 0;
    }
};

// 队伍信息
public class TeamMember
{
    [Member(0, 32)]
    public string szName;    // 队员名称
    [Member(1)]
    public uint dwUserID;    // ID
    [Member(2)]
    public byte headid;
    [Member(3)]
    public uint dwCamp;      // 阵营
    [Member(4)]
    public uint dwGender;    // 性别
    [Member(5)]
    public byte dwOccupation; // 职业
    [Member(6)]
    public byte byLevel;     // 级别
    [Member(7)]
    public byte byOnline;    // 是否在线
    
    /// <summary>
    /// headid, dwOccupation and byLevel are not assigned and stay at their default of 0.
    /// </summary>
    public TeamMember()
    {
        szName = string.Empty;
        dwUserID = 0;
        dwCamp = 0;
        dwGender = 0;
        byOnline = 0;
    }
};

//比武匹配时队员信息
public class MSGS2C_TEAMWAR_ADDMEMBERLIST : MSGS2C_MATCHROOM
{
    /// <summary>
    /// The count is a byte here, unlike the int counts elsewhere, so the count field itself cannot
    /// exceed 255.
    /// </summary>
    [Member(0, "data")]
    public byte num;       //玩家数目
    [Member(1)]
    public TeamMember[] data;//玩家信息

    public MSGS2C_TEAMWAR_ADDMEMBERLIST()
        : base(CDKP_TEAMWAR_MATCH_ADDMEMBERLIST)
    {
        num = 0;
    }
};

//比武匹配时队员掉线或离开
public class MSGS2C_TEAMWAR_DELMEMBER : MSGS2C_MATCHROOM
{
    [Member(0)]
    public uint userid;//玩家ID
    public MSGS2C_TEAMWAR_DELMEMBER()
        : base(CDKP_TEAMWAR_MATCH_DELMEMBERLIST)
    {
        userid = 0;
    }
};

//队伍解散
public class MSGS2C_TEAMWAR_DELETETEAM : MSGS2C_MATCHROOM
{
    /// <summary>
    /// As with MSGS2C_MATCHROOM_FAIL, only the subtype is sent.
    /// </summary>
    public MSGS2C_TEAMWAR_DELETETEAM()
        : base(CDKP_TEAMWAR_DELETETEAM)
    {
    }
};

/// <summary>
/// Unlike the rest of this file, it derives from MSGS2C_BASEMSG and takes its identifier from
/// MSGPARAM.BASEMSG_EARUP_SYNC instead of a match-room subtype.
/// </summary>
public class MSGS2C_CLEARUPPACKET : MSGS2C_BASEMSG
{
    [Member(0)]
    public int type;//清除封包号1为在线奖励宝箱
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public byte[] data;
    public MSGS2C_CLEARUPPACKET()
        : base(MSGPARAM.BASEMSG_EARUP_SYNC)
    {
        type = 0;
        num = 0;
    }
};
#endregion
