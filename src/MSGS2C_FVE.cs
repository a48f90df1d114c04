/// <summary>
/// 家族对战种族BOSS积分活动逻辑
/// </summary>
public class MSGS2C_FVE : MSGLOGIC2C
{
    /// <summary>
    /// Subtype code; the byte constructor stores it, so each subclass fixes it to its own FVEType
    /// value and a parameterless instance gets s2c_Null.
    /// </summary>
    [Member(0)]
    public byte msgtype;

    public MSGS2C_FVE()
        : this((byte)FVEType.s2c_Null)
    {
    }

    public MSGS2C_FVE(byte utype)
        : base((byte)LOGICSTYPE.LogicSType_FVE)
    {
        msgtype = utype;
    }
};

public class MSGS2C_FVE_RANKINFO : MSGS2C_FVE
{
    [Member(0)]
    public byte type;
    [Member(1)]
    public uint selfscore;  //常量，自己分数
    [Member(2)]
    public uint selffamilyscore; //变量，自己家族分数
    [Member(3)]
    public uint selffamilyscorerecord;  //变量，单次自己家族分数
    [Member(4)]
    public byte recordisenter; //变量，是否进房间
    [Member(5)]
    public int selfrank; //常量，自己排名
    [Member(6)]
    public uint familytakepartnum; //变量,单次家族已参与人数
    [Member(7)]
    public uint familymembernum;   //常量,家族总人数
    /// <summary>
    /// Element count paired with the array named in the attribute, here data; the constructor sets
    /// it to 0 and leaves data null.
    /// </summary>
    [Member(8, "data")]
    public int num;
    [Member(9)]
    public TradeBossRankInfo[] data;

    /// <summary>
    /// type, selffamilyscorerecord, recordisenter and data are not assigned here and keep their
    /// defaults of 0 or null.
    /// </summary>
    public MSGS2C_FVE_RANKINFO()
        : base((byte)FVEType.s2c_rankinfo)
    {
        selfscore = 0;
        selffamilyscore = 0;
        selfrank = 0;
        familytakepartnum = 0;
        familymembernum = 0;
        num = 0;
    }
}

/// <summary>
/// Ranking entry used by MSGS2C_FVE_RANKINFO; it has no constructor, so szname starts null rather
/// than string.Empty.
/// </summary>
public class TradeBossRankInfo
{
    [Member(0)]
    public int rank;
    [Member(1)]
    public uint id;
    [Member(2,32)]
    public string szname;
    [Member(3)]
    public byte occ;
    [Member(4)]
    public uint level;
    [Member(5)]
    public uint score;
}

public class MSGS2C_FVE_ROOMPLAYERRANK : MSGS2C_FVE
{
    [Member(0)]
    public uint selfscore;  //常量，自己分数
    /// <summary>
    /// Count for data, the MyTradeBossInfo entries; selfscore is sent before it.
    /// </summary>
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public MyTradeBossInfo[] data;

    public MSGS2C_FVE_ROOMPLAYERRANK()
        : base((byte)FVEType.s2c_roomplayerrank)
    {
        selfscore = 0;
        num = 0;
    }
}

/// <summary>
/// Like TradeBossRankInfo, this has no constructor, so rolename starts null.
/// </summary>
public class MyTradeBossInfo
{
    [Member(0)]
    public int rank;
    [Member(1)]
    public uint roleID;
    [Member(2, 32)]
    public string rolename;
    [Member(3)]
    public uint rolescore;
}

public class MSGS2C_FVE_SCORE : MSGS2C_FVE
{
    /// <summary>
    /// 自己的单次间隔增加分数
    /// </summary>
    [Member(0)]
    public uint score;

    public MSGS2C_FVE_SCORE()
        : base((byte)FVEType.s2c_score)
    {
        score = 0;
    }
}

public class MSGS2C_FVE_FIGHTRESULT : MSGS2C_FVE
{
    [Member(0)]
    public uint currscore;
    [Member(1)]
    public uint dayscore;
    [Member(2)]
    public uint dayfamilyscore;

    public MSGS2C_FVE_FIGHTRESULT()
        : base((byte)FVEType.s2c_fightresult)
    {
        currscore = 0;
        dayscore = 0;
        dayfamilyscore = 0;
    }

}

public class MSGS2C_FVE_GETREWARDRESULT : MSGS2C_FVE
{
    /// <summary>
    /// Single-byte result; this file defines no values for it beyond the initial 0.
    /// </summary>
    [Member(0)]
    public byte state;

    public MSGS2C_FVE_GETREWARDRESULT()
        : base((byte)FVEType.s2c_getrewardresult)
    {
        state = 0;
    }
}
