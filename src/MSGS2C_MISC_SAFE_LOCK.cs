/// <summary>
/// A MSGS2C_MISC message on subtype SubMSG2C_MISC_USE_SAFELOCK carrying one int type.
/// </summary>
public class MSGS2C_MISC_SAFE_LOCK : MSGS2C_MISC
{
	public MSGS2C_MISC_SAFE_LOCK() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_USE_SAFELOCK)
	{
		nType = 0;
	}

	[MemberAttribute(0)]
	public int nType;
}
