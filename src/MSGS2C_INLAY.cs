/// <summary>
/// 镶嵌操作返回包 指令：LOGICCMD_INLAY
/// </summary>
public class MSGS2C_INLAY : MSGLOGIC2C
{
	#region Param Define

	/// <summary>
	/// Sub-type byte for inlay replies, set from the constructor argument while the base gets
	/// S2CMsg.S2C_INLAY.
	/// </summary>
	[Member(0)]						public byte msgtype;
	
	#endregion

	#region Construction

    public MSGS2C_INLAY():this(0)
    {
    }

	public MSGS2C_INLAY (byte type) : base((byte)S2CMsg.S2C_INLAY)
	{
		msgtype = type;
	}
	#endregion	
}
/// <summary>
/// 镶嵌装备
/// </summary>
public class MSGS2C_INLAY_RESULT : MSGS2C_INLAY
{
	#region Param Define
	
	[Member(0)]						public byte nOperType;				//镶嵌或取下操作类型
	[Member(1)]						public byte nResult;				//镶嵌或取下结果
	#endregion

	#region Construction

    /// <summary>
    /// Passes GameConst.MSGTYPE_ASTGEM_INLAY without a cast, so that constant must already convert
    /// to byte.
    /// </summary>
    public MSGS2C_INLAY_RESULT()
        : base(GameConst.MSGTYPE_ASTGEM_INLAY)
	{
		nOperType = 0;
		nResult = 0;
	}
    #endregion
	
}
