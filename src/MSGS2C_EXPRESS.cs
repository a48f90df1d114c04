/********************************************************************
	created:	2012-4-13
	
	purpose:	信使系统相关数据结构
*********************************************************************/


public class MSGS2C_EXPRESS:MSGLOGIC2C
{
    #region Param Define

	/// <summary>
	/// Sub-type byte shared by every express reply below. It is filled from the byte each subclass
	/// hands to the second constructor, while the base class always receives the S2CMsg.S2C_EXPRESS
	/// category.
	/// </summary>
	[Member(0)]          public byte msgtype;
	#endregion

    #region Construction

    /// <summary>
    /// Chains to the byte constructor with 0, so the header category is still set and only the
    /// sub-type is zero.
    /// </summary>
    public MSGS2C_EXPRESS():this(0)
    {
    }

	public MSGS2C_EXPRESS (byte type) : base((byte)S2CMsg.S2C_EXPRESS)
	{
        msgtype = type;
	}

	#endregion
}

/// <summary>
/// Per-player record, used as an array element in the list reply and on its own in the player-info
/// reply. The constructor sets nothing, so the numbers start at 0 and both names at null.
/// </summary>
public class ExpressInfo
{
    [Member(0)]	
    public uint nPlayerID;				  //目标玩家ID
    [Member(1)]	
    public uint nPlayerLevel;			  //目标玩家等级
    /// <summary>
    /// Both names share the GameConst.ACTORMAXNAME size argument that player names use in the other
    /// messages.
    /// </summary>
    [Member(2, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]
    public string szPlayerName;			  //目标玩家名称
    [Member(3, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]
    public string szFamilyName;			  //玩家战盟名称
    [Member(4)]	
    public uint nEnvoy;					  //目标信使
    [Member(5)]	
    public uint nBeRobberyCount;		  //被劫镖次数
    [Member(6)]	
    public uint nMaxRobberyCount;		  //最大劫镖次数
    [Member(7)]	
    public uint nEndTime;				  //押镖剩余时间
    [Member(8)]	
    public uint nRobberyGetGold;		  //劫走的金币
    [Member(9)]	
    public uint nRobberyGetWeiwang;		  //劫走的威望

    public ExpressInfo() { }
};

public class MSGS2C_EXPRESS_LIST : MSGS2C_EXPRESS
{
    #region Param Define

    [Member(0)]	
    public int nPerDayRefreshExpressCount;        //每日刷新押镖次数
    [Member(1)]	
    public int nPerDayRefreshRobberyCount;        //每日刷新劫镖次数

	/// <summary>
	/// The attribute ties num to the data field by name. num starts at 0 and data is not created
	/// here, so whoever fills the array sets num with it.
	/// </summary>
	[Member(2, "data")]	
    public int num;
    [Member(3)]	
    public ExpressInfo[] data;
	
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_LIST():base((byte)EXPRESSResID.EXPRESS_LIST)
	{
		num = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_SELF_INFO : MSGS2C_EXPRESS
{
    #region Param Define

    /// <summary>
    /// ucIsExpressing is a byte flag. The constructor zeroes it along with every other field, which
    /// C# already does for these value types.
    /// </summary>
    [Member(0)]	
    public byte ucIsExpressing;
    [Member(1)]	
    public uint nCurreentEnvoy;
    [Member(2)]	
    public uint nExpressNeedTime;
    [Member(3)]	
    public uint nRewardGold;
    [Member(4)]	
    public uint nRewardWeiwang;
    [Member(5)]	
    public uint nRewardAddFactor;
    [Member(6)]	
    public uint nPowerAddFactor;
	
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_SELF_INFO():base((byte)EXPRESSResID.EXPRESS_SELF_INFO)
	{
		ucIsExpressing = 0;
		nCurreentEnvoy = 0;
		nExpressNeedTime = 0;
		nRewardGold = 0;
		nRewardWeiwang = 0;
		nRewardAddFactor = 0;
		nPowerAddFactor = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_SPEEDUP : MSGS2C_EXPRESS
{
    #region Param Define

    [Member(0)]	
    public uint nEndTime;

	#endregion

    #region Construction

    public MSGS2C_EXPRESS_SPEEDUP():base((byte)EXPRESSResID.EXPRESS_SPEEDUP)
	{
		nEndTime = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_ADD_FIGHT_RESULT : MSGS2C_EXPRESS
{
    #region Param Define 
	
	[Member(0)]	
    public uint nSrcPlayerID;
    [Member(1)]	
    public uint nDstPlayerID;
    /// <summary>
    /// The source and target names are not assigned by the constructor, so they stay null while the
    /// numeric fields are set to 0.
    /// </summary>
    [Member(2, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]
    public string szSrcName;
    [Member(3, GameConst.ACTORMAXNAME, INTERNALTYPE.STRING)]
    public string szDstName;
    [Member(4)]	
    public byte ucResult;
    [Member(5)]	
    public uint nGold;
    [Member(6)]	
    public uint nWeiwang;
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_ADD_FIGHT_RESULT () : base((byte)EXPRESSResID.EXPRESS_ADD_FIGHT_RESULT)
	{
        nSrcPlayerID = 0;
        nDstPlayerID = 0;
        ucResult = 0;
        nGold = 0;
        nWeiwang = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_END :MSGS2C_EXPRESS
{
    #region Param Define

    [Member(0)]	
    public uint nEnvoy;
    [Member(1)]	
    public uint nRewardGold;
    [Member(2)]	
    public uint nRewardWeiwang;

	#endregion

    #region Construction

    /// <summary>
    /// Only the two reward fields are zeroed. nEnvoy keeps the default 0 that C# gives an
    /// unassigned uint.
    /// </summary>
    public MSGS2C_EXPRESS_END() : base((byte)EXPRESSResID.EXPRESS_END)
	{
        nRewardGold = 0;
        nRewardWeiwang = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_CLEAR_ROBBERY_CD : MSGS2C_EXPRESS
{
    #region Param Define
	
	[Member(0)]	
    public uint nNextCanRobberyTime;
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_CLEAR_ROBBERY_CD () : base((byte)EXPRESSResID.EXPRESS_CLEAR_ROBBERY_CD)
	{
        nNextCanRobberyTime = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_ROBBERY_PROC : MSGS2C_EXPRESS
{
    #region Param Define

    [Member(0)]	
    public uint playerid;
    [Member(1)]	
    public byte ucResult;
	/// <summary>
	/// The payload here is a raw byte array whose layout this class does not describe. num is
	/// linked to it by name and starts at 0.
	/// </summary>
	[Member(2, "data")]	
    public int num;
    [Member(3)]
    public byte[] data;
	
	
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_ROBBERY_PROC () : base((byte)EXPRESSResID.EXPRESS_ROBBERY_PROC)
	{
		playerid = 0;
        ucResult = 0;
		num = 0;
	}
	#endregion
}

public class MSGS2C_EXPRESS_GETPLAYERINFO:MSGS2C_EXPRESS
{
    #region Param Define
	
    /// <summary>
    /// Holds a single ExpressInfo rather than an array, so no count field comes before it. The
    /// constructor leaves it null until a record is assigned.
    /// </summary>
    [Member(0)]	
    public ExpressInfo data;
		
	#endregion

    #region Construction

    public MSGS2C_EXPRESS_GETPLAYERINFO() : base((byte)EXPRESSResID.EXPRESS_GETPLAYERINFO)
	{
	}
	#endregion
}
