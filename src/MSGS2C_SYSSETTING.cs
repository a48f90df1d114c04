/// <summary>
/// System-setting replies. The base sets the S2CMsg.S2C_SYSSETTING category and the sub-type, and
/// the escape reply reports nLeftsysEscapeTime under SystemSettingConst.S2CMSG_SYSSETTING_ESCAPE,
/// starting at 0.
/// </summary>
public class MSGS2C_SYSSETTING : MSGLOGIC2C
{
	#region Param Define

	[Member(0)]					public byte msgtype;
	#endregion

	#region Construction
    public MSGS2C_SYSSETTING():this(0)
    {
    }
    public MSGS2C_SYSSETTING(byte type)
        : base((byte)S2CMsg.S2C_SYSSETTING)
	{
		msgtype = type;
	}
	#endregion
}

/// <summary>
/// 系统设置复位次数返回
/// </summary>
public class MSGS2C_SYSSETTING_ESCAPE : MSGS2C_SYSSETTING
{
	[Member(0)]					public uint nLeftsysEscapeTime;

    #region Construction
    public MSGS2C_SYSSETTING_ESCAPE()
        : base((byte)SystemSettingConst.S2CMSG_SYSSETTING_ESCAPE)
	{
		nLeftsysEscapeTime = 0;
	}
	#endregion
}
