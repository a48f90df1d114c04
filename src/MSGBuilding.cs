/// <summary>
/// Server-to-client building-interaction messages. MSGS2C_BUILDING sends the enumGC_SYS command
/// byte to MSGLOGIC2C and keeps a subtype in msgtype. Each subclass passes one of the
/// CDKP_BUILDING_* int constants to the byte constructor, which compiles because they are constants
/// that fit in a byte. Mount and dismount carry the same rider and building identifiers plus a
/// seat, skill use adds a destination point, and the state-change message pairs a building id with
/// a state.
/// </summary>
public class MSGS2C_BUILDING : MSGLOGIC2C
{
    //////与建筑交互相关
    public const int CDKP_BUILDING_MOUNT   = 1; //上马
    public const int CDKP_BUILDING_DISMOUNT= 2; //下马
    public const int CDKP_BUILDING_USESKILL= 3; //使用技能
    public const int CDKP_BUILDING_USESTATECHANGE = 4; // 建筑状态改变

    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// Chains to the byte constructor with subtype 0, which none of the CDKP_BUILDING_* constants
    /// use.
    /// </summary>
    public MSGS2C_BUILDING()
        : this(0)
    {
    }

    public MSGS2C_BUILDING(byte type)
        : base((byte)EMGametoScenecmd.enumGC_SYS)
    {
        msgtype = type;
    }
}

public class MSGS2C_MOUNTBUILDING : MSGS2C_BUILDING
{
    [Member(0)]
    public uint nType; //player
    [Member(1)]
    public uint nID; //PlayerID
    [Member(2)]
    public uint nBuildingType; //建筑类型
    [Member(3)]
    public uint nBuildingID; //建筑对象ID
    [Member(4)]
    public uint nSeatID; //乘坐座位ID

    public MSGS2C_MOUNTBUILDING()
        : base(CDKP_BUILDING_MOUNT)
    {
        nType = 0;
        nID = 0;
        nBuildingType = 0;
        nBuildingID = 0;
        nSeatID = 0;
    }
};

public class MSGS2C_DISMOUNTBUILDING : MSGS2C_BUILDING
{
    [Member(0)]
    public uint nType; //player
    [Member(1)]
    public uint nID; //PlayerID
    [Member(2)]
    public uint nBuildingType; //建筑类型
    [Member(3)]
    public uint nBuildingID; //建筑对象ID
    /// <summary>
    /// Declared int here, while the mount message declares its seat field uint, so the two layouts
    /// differ in signedness at the same position.
    /// </summary>
    [Member(4)]
    public int nSeatID; //乘坐座位ID

    public MSGS2C_DISMOUNTBUILDING()
        : base(CDKP_BUILDING_DISMOUNT)
    {
        nType = 0;
        nID = 0;
        nBuildingType = 0;
        nBuildingID = 0;
        nSeatID = 0;
    }
};

//// 使用建筑物技能
public class MSGS2C_USERIDESKILL : MSGS2C_BUILDING
{
    [Member(0)]
    public uint buildingID;
    [Member(1)]
    public int seatID;
    [Member(2)]
    public uint skillID;
    [Member(3)]
    public uint skillLevel;
    /// <summary>
    /// Only the x and z coordinates of the destination are carried; there is no y field.
    /// </summary>
    [Member(4)]
    public float dest_x;
    [Member(5)]
    public float dest_z;
    [Member(6)]
    public uint playerid;

    public MSGS2C_USERIDESKILL()
        : base(CDKP_BUILDING_USESKILL)
    {
        buildingID = 0;
        seatID = 0;
        skillID = 0;
        skillLevel = 0;
        dest_x = 0;
        dest_z = 0;
        playerid = 0;
    }
}

// 建筑状态改变
public class MSGS2C_BUILDINGSTATECHANGE : MSGS2C_BUILDING
{
    [Member(0)]
    public uint buildingID;
    [Member(1)]
    public uint state;

    public MSGS2C_BUILDINGSTATECHANGE()
        : base(CDKP_BUILDING_USESTATECHANGE)
    {
        buildingID = 0;
        state = 0;
    }
}
