/*
 * Declares the crystal-mode messages sent from server to client. MSGS2C_CRYSTAL fixes the command
 * to EMGametoScenecmd.enumMKZMsg and keeps a subtype byte in msgtype. Each subclass passes its
 * CRYSTAL value as that subtype and adds its own fields, numbered by Member within that class.
 */
using System.Xml.Serialization;
using System.Net.Sockets;

public class MSGS2C_CRYSTAL : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless form chains to the byte constructor with subtype 0.
    /// </summary>
    public MSGS2C_CRYSTAL() : this(0)
    {

    }

    public MSGS2C_CRYSTAL(byte type) : base((byte)EMGametoScenecmd.enumMKZMsg)
    {
        msgtype = type;
    }

}


public class MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int id;

    [Member(1)]
    public int points;

    [Member(2)]
    public int dir;

    [Member(3)]
    public int status;

    public MSGS2C_CRYSTAL_SYNC_CRYSTALSTATUS() : base((byte)CRYSTAL.SC_CRYSTAL_SYNC_CRYSTALSTATUS)
    {
        id = 0;
        points = 0;
        dir = 0;
    }
}

public class MSGS2C_CRYSTAL_SYNC_TEAMSTATUS : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int redCrystalNum;

    [Member(1)]
    public int blueCrystalNum;

    [Member(2)]
    public int redResourceNum;

    [Member(3)]
    public int blueResourceNum;

    public MSGS2C_CRYSTAL_SYNC_TEAMSTATUS()
        : base((byte)CRYSTAL.SC_CRYSTAL_SYNC_TEAMSTATUS)
    {
        redCrystalNum = 0;
        blueCrystalNum = 0;
        redResourceNum = 0;
        blueResourceNum = 0;
    }
}

/// <summary>
/// automaticly used to analysize serverpack
/// </summary>
public class MSGS2C_CRYSTAL_USE_CANNON : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int team;

    /// <summary>
    /// This constructor is private, so it can only be reached from inside the class or by
    /// reflection.
    /// </summary>
    private MSGS2C_CRYSTAL_USE_CANNON() : base((byte)CRYSTAL.SC_CRYSTAL_USE_CANNON)
    {
        team = 0;
    }
}

public class MSGS2C_CRYSTAL_LEAVE_CRYSTAL : MSGS2C_CRYSTAL
{
    [Member(1)]
    public int status;

    public MSGS2C_CRYSTAL_LEAVE_CRYSTAL() : base((byte)CRYSTAL.SC_CRYSTAL_LEAVE_CRYSTAL)
    {
        status = 0;
    }
}
