/// <summary>
/// Knight messages. MSGS2C_KNIGHT sends the enumMSG_KNIGHT command byte and keeps a subtype, and
/// the activation subclass takes its subtype from EMKnightSystem.KNIGHT_ACTIVATION cast to byte,
/// carrying a player id and a knight id.
/// </summary>
public class MSGS2C_KNIGHT : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_KNIGHT()
        : this(0)
    {
    }

    public MSGS2C_KNIGHT(byte type)
        : base((byte)EMGametoScenecmd.enumMSG_KNIGHT)
    {
        msgtype = type;
    }
}

public class MSGS2C_KNIGHT_ACTIVATION : MSGS2C_KNIGHT
{
    [Member(0)]
    public uint nPlayerID;

    [Member(1)]
    public uint nKnightID;

    public MSGS2C_KNIGHT_ACTIVATION()
        : base((byte)EMKnightSystem.KNIGHT_ACTIVATION)
    {
        nPlayerID = 0;
        nKnightID = 0;
    }
}
