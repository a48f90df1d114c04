/// <summary>
/// Carries MINE server-to-client messages: the typed constructor passes LogicSType_MINE to
/// MSGLOGIC2C and stores the MINEType subtype in msgtype, and the parameterless constructor chains
/// in s2c_Null. The subclasses carry, in turn, the full mine info as num raw bytes, one mine's ID,
/// dig value and current total, a reached stage slot, a rewarded stage slot, and an empty clear
/// notice.
/// </summary>
public class MSGS2C_MINE : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_MINE()
        : this((byte)MINEType.s2c_Null)
    {
    }

    public MSGS2C_MINE(byte type)
        : base((byte)LOGICSTYPE.LogicSType_MINE)
    {
        msgtype = type;
    }
}

/// <summary>
/// 请求所有矿区信息
/// </summary>
public class MSGS2C_MINE_ALLINFO : MSGS2C_MINE
{
    [Member(0, "data")]
    public int num;

    /// <summary>
    /// Raw bytes whose count is num; this class does not decode them.
    /// </summary>
    [Member(1)]
    public byte[] data;

    public MSGS2C_MINE_ALLINFO()
        : base((byte)MINEType.s2c_All)
    {
        num = 0;
    }
};

public class MSGS2C_MINE_VAR_REFRESH : MSGS2C_MINE
{
    /// <summary>
    /// 矿点ID
    /// </summary>
    [Member(0)]
    public int nMineID;
    /// <summary>
    /// 挖掘对应属性
    /// </summary>
    [Member(1)]
    public int nMineVal;
    /// <summary>
    /// 矿点当前总量
    /// </summary>
    [Member(2)]
    public int nCurPoint;

    public MSGS2C_MINE_VAR_REFRESH()
        : base((byte)MINEType.s2c_Var)
    {
        nMineID = 0;
        nMineVal = 0;
        nCurPoint = 0;
    }
};

/// <summary>
/// 到达阶段目标，需要请求奖励
/// </summary>
public class MSGS2C_MINE_STAGE_REACH : MSGS2C_MINE
{
    /// <summary>
    /// 槽位下标  对应 MineTableStageField_x
    /// </summary>
    [Member(0)]
    public int nGoal;

    public MSGS2C_MINE_STAGE_REACH()
        : base((byte)MINEType.s2c_Stage_Reach)
    {
        nGoal = 0;
    }
};

/// <summary>
/// 请求阶段目标奖励
/// </summary>
public class MSGS2C_MINE_REWARD : MSGS2C_MINE
{
    /// <summary>
    /// 槽位下标 对应 MineTableStageField_x
    /// </summary>
    [Member(0)]
    public int nGoal;

    public MSGS2C_MINE_REWARD()
        : base((byte)MINEType.s2c_Reward)
    {
        nGoal = 0;
    }
};

/// <summary>
/// 服务器清除通知协议
/// </summary>
public class MSGS2C_MINE_CLEAR : MSGS2C_MINE
{
    public MSGS2C_MINE_CLEAR()
        : base((byte)MINEType.s2c_Clear)
    {

    }
};
