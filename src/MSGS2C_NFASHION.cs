/*
 * Fashion messages. MSGS2C_NFASHION passes the literal command 101 to MSGLOGIC2C and stores a
 * subtype, which its three subclasses set to 1, 2 and 3.
 */
#region 时装

public class MSGS2C_NFASHION : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_NFASHION()
        : this(0)
    {
    }

    public MSGS2C_NFASHION(byte type)
        : base(101)
    {
        msgtype = type;
    }
}
public class MSGS2C_NFASHION_ADDTIME : MSGS2C_NFASHION
{
    [Member(0)]
    public uint index;
    [Member(1)]
    public int deltime;

    public MSGS2C_NFASHION_ADDTIME()
        : base(1)
    {
        index = 0;
        deltime = 0;
    }
}
public class MSGS2C_NFASHION_DEL : MSGS2C_NFASHION
{
    [Member(0)]
    public uint index;

    public MSGS2C_NFASHION_DEL()
        : base(2)
    {
        index = 0;
    }
}
public class MSGS2C_NFASHION_SETDEFAULTINDEX : MSGS2C_NFASHION
{
    [Member(0)]
    public uint playerid;
    /// <summary>
    /// Only this subtype carries a player id; the other two name just an index.
    /// </summary>
    [Member(1)]
    public uint index;

    public MSGS2C_NFASHION_SETDEFAULTINDEX()
        : base(3)
    {
        playerid = 0;
        index = 0;
    }
}

#endregion
