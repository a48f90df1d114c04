/*
 * Sit-down replies share one S2CMsg.S2C_SITDOWN category and keep the sub-type in msgtype. Each
 * subclass passes a GameConst MSGTYPE_SITDOWN constant straight to the byte constructor without a
 * cast, so those constants must convert to byte. They report gained nExp and nLilian, elapsed and
 * total time, a destination map and position with a goods ID, and activity-end rewards.
 */
using System;
public class MSGS2C_SITDOWN : MSGLOGIC2C
{
    #region Param Define
	[Member(0)]					public byte msgtype;
	#endregion

	#region Construction
    public MSGS2C_SITDOWN():this(0)
    {
    }
    public MSGS2C_SITDOWN(byte type)
        : base((byte)S2CMsg.S2C_SITDOWN)
	{
		msgtype = type;
	}
	#endregion
}
public class MSGS2C_SITDOWN_VALUE : MSGS2C_SITDOWN
{
    #region Param Define	

	/// <summary>
	/// Both values are signed ints that start at 0.
	/// </summary>
	[Member(0)]						public int nExp;
	[Member(1)]						public int nLilian;
	#endregion

	#region Construction

    public MSGS2C_SITDOWN_VALUE()
        : base(GameConst.MSGTYPE_SITDOWN_VALUE)
	{
		nExp = 0;
		nLilian = 0;
	}
	#endregion
}
public class MSGS2C_SITDOWN_TOTAL_TIME : MSGS2C_SITDOWN
{
    #region Param Define	

	[Member(0)]						public int nTime;
	[Member(1)]						public int nTotalTime;
	#endregion

	#region Construction

    public MSGS2C_SITDOWN_TOTAL_TIME()
        : base(GameConst.MSGTYPE_SITDOWN_TOTAL_TIME)
	{
		// Only nTotalTime is assigned; nTime keeps the default 0.
		nTotalTime = 0;
	}
	#endregion
}
public class MSGS2C_SITDOWN_TO_DOUBLE_AREA : MSGS2C_SITDOWN
{
    #region Param Define
	
	[Member(0)]						public int nDestMapID;
	[Member(1)]						public int nDestX;
	[Member(2)]						public int nDestZ;
	
	/// <summary>
	/// nGoodsCreateID is the one 64-bit field in these replies, which is why the file imports
	/// System for UInt64.
	/// </summary>
	[Member(3)]						public UInt64 nGoodsCreateID;
	#endregion

	#region Construction

    public MSGS2C_SITDOWN_TO_DOUBLE_AREA()
        : base(GameConst.MSGTYPE_SITDOWN_TO_DOUBLE_AREA)
	{
		nDestMapID = 0;
		nDestX = 0;
		nDestZ = 0;
		nGoodsCreateID = 0;
	}
	#endregion
}

/// <summary>
/// 活动结束之后打坐的消息： MSGS2C_SITDOWN_ACTIVITYEND ，MSGTYPE_SITDOWN_ACTIVITYEND    4
/// </summary>
public class MSGS2C_SITDOWN_ACTIVITYEND : MSGS2C_SITDOWN
{
    #region Param Define

	[Member(0)]					public int nActivityExp;
	[Member(1)]					public int nActivityLilian;
    #endregion

	#region Construction

    public MSGS2C_SITDOWN_ACTIVITYEND()
        : base(GameConst.MSGTYPE_SITDOWN_ACTIVITYEND)
	{
		nActivityExp = 0;
		nActivityLilian = 0;
	}
	#endregion
	
}
