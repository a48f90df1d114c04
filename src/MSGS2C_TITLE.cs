/// <summary>
/// Title replies. The base sets the S2CMsg.S2C_TITLE category and a sub-type taken from TitleConst.
/// The default-set and set-show replies share a layout of player ID plus title ID, activation adds
/// a due time, and delete carries only the title ID.
/// </summary>
public class MSGS2C_TITLE : MSGLOGIC2C
{
	#region Param Define
	
	[Member(0)]			public byte msgtype;
	
	#endregion

	#region Construction
    public MSGS2C_TITLE():this(0)
    {
    }
	public MSGS2C_TITLE(byte type) : base((byte)S2CMsg.S2C_TITLE)
	{
		msgtype=type;
	}
	#endregion	
}

/// <summary>
/// 设置默认称号返回
/// </summary>
public class MSGS2C_TITLE_DEFAULTSET : MSGS2C_TITLE
{
	#region Param Define
	/// <summary>
    /// 过广播树 设置称号的玩家ID
	/// </summary>
	[Member(0)]						public uint nPlayerID;
	/// <summary>
	/// 称号ID
	/// </summary>
	[Member(1)]						public uint nTitleID;
	#endregion


	#region Construction
    /// <summary>
    /// Default-set and set-show have the same layout of two uints and differ only in their
    /// TitleConst sub-type.
    /// </summary>
    public MSGS2C_TITLE_DEFAULTSET():base((byte)TitleConst.S2C_DEFAULTSET)
	{
        nPlayerID = 0;
		nTitleID = 0;
	}
	#endregion	
}

/// <summary>
/// 广播树用到的称号返回消息
/// </summary>
public class MSGS2C_TITLE_SETSHOW : MSGS2C_TITLE
{
    #region Param Define
    /// <summary>
    /// 设置称号的玩家ID
    /// </summary>
    [Member(0)]
    public uint nPlayerID;
    /// <summary>
    /// 称号ID
    /// </summary>
    [Member(1)]
    public uint nTitleID;
    #endregion


    #region Construction
    public MSGS2C_TITLE_SETSHOW()
        : base((byte)TitleConst.S2C_SETSHOW)
    {
        nPlayerID = 0;
        nTitleID = 0;
    }
    #endregion	
}

/// <summary>
/// 激活或有效时间更新消息
/// </summary>
public class MSGS2C_TITLE_ACTIVATION : MSGS2C_TITLE
{
	#region Param Define
	/// <summary>
	/// 激活称号ID
	/// </summary>
	[Member(0)]						public int nTitleID;
	/// <summary>
	/// 称号持续时间
	/// </summary>
	[Member(1)]						public uint nDueTime;
	#endregion

	#region Construction
	/// <summary>
	/// Activation and delete hold nTitleID as a signed int, while the set replies use uint, so IDs
	/// above int.MaxValue would not match between them.
	/// </summary>
	public MSGS2C_TITLE_ACTIVATION() : base((byte)TitleConst.S2C_ACTIVATION)
	{
		nTitleID = 0;
		nDueTime = 0;
	}
	#endregion	
}

/// <summary>
/// 删除称号消息返回
/// </summary>
public class MSGS2C_TITLE_DELETE : MSGS2C_TITLE
{
	#region Param Define
	
	/// <summary>
	/// 激活称号ID
	/// </summary>
	[Member(0)]						public int nTitleID;
	
	#endregion

	#region Construction
	public MSGS2C_TITLE_DELETE() : base((byte)TitleConst.S2C_DELTITLE)
	{
		nTitleID = 0;
	}
	#endregion	
}
