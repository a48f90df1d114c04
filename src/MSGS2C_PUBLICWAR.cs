/// <summary>
/// Public-battlefield replies: the base sets the S2CMsg.S2C_PUBLICWAR category and a sub-type byte,
/// and the close notice adds no fields, only PublicWarConst.S2CMSG_CLOSE as its sub-type.
/// </summary>
public class MSGS2C_PUBLICWAR : MSGLOGIC2C
{
    #region Param Define
	
	[Member(0)]						public byte msgtype;	
    #endregion

    #region Construction
    public MSGS2C_PUBLICWAR():this(0)
    {
    }

    public MSGS2C_PUBLICWAR(byte type)
        : base((byte)S2CMsg.S2C_PUBLICWAR)
	{
		msgtype = type;
	}
	#endregion	
}

/// <summary>
/// 公共战场关闭
/// </summary>
public class MSGS2C_PUBLICWAR_CLOSE : MSGS2C_PUBLICWAR
{
    
    #region Construction
    public MSGS2C_PUBLICWAR_CLOSE()
        : base((byte)PublicWarConst.S2CMSG_CLOSE)
	{
	}
	#endregion
}
