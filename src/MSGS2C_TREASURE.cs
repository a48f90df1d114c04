/// <summary>
/// Treasure replies. The base sets the S2CMsg.S2C_TREASURE category and a TreasureConst sub-type.
/// The list reply carries a counted array of MyAncientTreasuresInfo entries; of the other two, one
/// has no body and the other carries a single position value.
/// </summary>
public class MSGS2C_TREASURE : MSGLOGIC2C
{
	#region Param Define
	
	[Member(0)]					public byte msgtype;
	#endregion

    #region Construction

    public MSGS2C_TREASURE()
        : this(0)
    {
    }

	public MSGS2C_TREASURE (byte type) : base((byte)S2CMsg.S2C_TREASURE)
	{
		msgtype = type;
	}
	#endregion	
}

/// <summary>
/// 往客户端同步显示宝物列表数据，只用来显示
/// </summary>
public class MSGS2C_TREASURE_LIST : MSGS2C_TREASURE
{
	/// <summary>
	/// num is linked to data by name and starts at 0; data stays null until it is filled.
	/// </summary>
	[Member(0, "data")]					public int num;
	[Member(1)]						    public MyAncientTreasuresInfo[] data;

    #region Construction

    public MSGS2C_TREASURE_LIST() : base((byte)TreasureConst.S2C_TREASURE_LIST)
	{
		num = 0;
	}
	#endregion	
}

/// <summary>
/// 标识奖励状态已经修改消息
/// </summary>
public class MSGS2C_TREASURE_REWARDSTATE : MSGS2C_TREASURE
{
    #region Construction

    public MSGS2C_TREASURE_REWARDSTATE()
        : base((byte)TreasureConst.S2C_REWARDSTATE)
	{
	}
    #endregion	
}

/// <summary>
/// 标识奖励领取位置已经修改消息
/// </summary>
public class MSGS2C_TREASURE_UPDATECURPOS : MSGS2C_TREASURE
{
	[Member(0)]						public int pos;
    #region Construction

    public MSGS2C_TREASURE_UPDATECURPOS()
        : base((byte)TreasureConst.S2C_CURRENTPOS)
	{
		pos = 0;
	}
    #endregion
	
}

public class MyAncientTreasuresInfo
{
    /// <summary>
    /// pos, index and quality are all signed ints, and no range is enforced here.
    /// </summary>
    [Member(0)]	public int pos;
    [Member(1)]	public int index;
    [Member(2)]	public int quality;
    public MyAncientTreasuresInfo() { }
};
