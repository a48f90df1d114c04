/*
 * Declares server-to-client messages grouped under EMGametoScenecmd.enumGC_ACTIVITY.
 * MSGS2C_GODRAGE keeps the subtype byte in msgtype. Its subclasses pass the literal subtypes 1 to
 * 5 to its byte constructor, and each adds fields numbered from Member 0.
 */
using System.Xml.Serialization;
using System.Net.Sockets;

public class MSGS2C_GODRAGE : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_GODRAGE() : this(0)
    {
        
    }

    /// <summary>
    /// msgtype is set here, after the base constructor has fixed the command byte, so every
    /// subclass that goes through this overload carries its subtype.
    /// </summary>
    public MSGS2C_GODRAGE(byte type) : base((byte)EMGametoScenecmd.enumGC_ACTIVITY)
    {
		msgtype = type;
	}
};


public class MSGS2C_GODRAGE_SETDEFAULT : MSGS2C_GODRAGE
{
    [Member(0)]
    public uint rageindex;

    public MSGS2C_GODRAGE_SETDEFAULT() : base(1)
    {
        rageindex = 0;

    }
};

public class MSGS2C_GODRAGE_RANKUP : MSGS2C_GODRAGE
{
    [Member(0)]
    public int ret;

    [Member(1)]
    public uint rageid;

    [Member(2)]
    public int starlv;

    [Member(3)]
    public int bpoint;

    public MSGS2C_GODRAGE_RANKUP() : base(2)
    {
        rageid = 0;
        starlv = 0;
        bpoint = 0;

    }
};

public class MSGS2C_GODRAGE_ACTIVATION : MSGS2C_GODRAGE
{
    [Member(0)]
    public uint rageindex;

    /// <summary>
    /// automaticly used to analysize serverpack
    /// </summary>
    private MSGS2C_GODRAGE_ACTIVATION() : base(3)
    {
        rageindex = 0;

    }
};

/// <summary>
/// Like the subtype 3 and 5 messages, this one has only a private constructor, so instances come
/// from reflection or from code inside the class.
/// </summary>
public class MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE : MSGS2C_GODRAGE
{
    [Member(0)]
    public uint fragmentid;

    [Member(1)]
    public uint count;

    /// <summary>
    /// automaticly used to analysize serverpack
    /// </summary>
    private MSGS2C_GODRAGE_FRAGMENTCOUNT_UPDATE() : base(4)
    {
        fragmentid = 0;
        count = 0;

    }
};

public class MSGS2C_GODRAGE_SETEP : MSGS2C_GODRAGE
{
    [Member(0)]
    public uint unEp;

    [Member(1)]
    public uint monsterID;

    /// <summary>
    /// automaticly used to analysize serverpack
    /// </summary>
    private MSGS2C_GODRAGE_SETEP() : base(5)
    {
        unEp = 0;
    }
};
