/// <summary>
/// Builds ELDER server-to-client messages: the typed constructor passes LogicSType_ELDER to
/// MSGLOGIC2C and stores the ELDERType subtype in msgtype, and the parameterless constructor chains
/// to it with s2c_Null. Each subclass passes its own ELDERType value through that constructor, so a
/// new message already carries both its logic type and its subtype. Subclass fields follow, with
/// Member indexes starting again at 0 in each class.
/// </summary>
public class MSGS2C_ELDER : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_ELDER()
        : this((byte)ELDERType.s2c_Null)
    {
    }

    public MSGS2C_ELDER(byte type)
        : base((byte)LOGICSTYPE.LogicSType_ELDER)
    {
        msgtype = type;
    }
}

public class MSGS2C_ELDER_POTENUPDATE : MSGS2C_ELDER
{
    /// <summary>
    /// 元老ID
    /// </summary>
    [Member(0)]
    public int nElderID;
    /// <summary>
    /// 潜能ID
    /// </summary>
    [Member(1)]
    public int nPotenID;
    /// <summary>
    /// 潜能等级
    /// </summary>
    [Member(2)]
    public int nPotenLevel;

    public MSGS2C_ELDER_POTENUPDATE()
        : base((byte)ELDERType.s2c_poten_refresh)
    {
        nElderID = 0;
        nPotenID = 0;
        nPotenLevel = 0;
    }
}

public class MSGS2C_ELDER_POTENLEVELUPRET : MSGS2C_ELDER
{
    /// <summary>
    /// 潜能升级返回值
    /// ELDERError_Poten 潜能
    /// </summary>
    [Member(0)]
    public int nRet;

    public MSGS2C_ELDER_POTENLEVELUPRET()
        : base((byte)ELDERType.s2c_poten_levelupret)
    {
        nRet = 0;
    }
}

/// <summary>
/// 元老殿遗迹等级经验
/// </summary>
public class MSGS2C_ELDER_DBY_LEVELEXPUPDATE : MSGS2C_ELDER
{
    /// <summary>
    /// 元老殿遗迹所在重数
    /// </summary>
    [Member(0)]
    public int level;
    /// <summary>
    /// 元老殿遗迹所在重数经验
    /// </summary>
    [Member(1)]
    public ulong exp;

    public MSGS2C_ELDER_DBY_LEVELEXPUPDATE()
        : base((byte)ELDERType.s2c_dby_refresh)
    {
        level = 0;
        exp = 0;
    }
}
//指定装备
public class MSGS2C_ELDER_EQUIP : MSGS2C_ELDER
{
    [Member(0)]
    public int nElderID;

    /// <summary>
    /// Only 1 (ok) and 2 (cancel) are named; the constructor's 0 is neither.
    /// </summary>
    [Member(1)]
    public int nOptType;//1.ok  2.cancel

    public MSGS2C_ELDER_EQUIP()
        : base((byte)ELDERType.s2c_Op_Eqp)
    {
        nElderID = 0;
        nOptType = 0;
    }
}
