/// <summary>
/// Two MSGS2C_MISC messages on the NOTIFY_FORBIDDEN and RECEIVED_FORBIDDEN subtypes; one carries an
/// experience amount and the other a success int.
/// </summary>
public class MSGS2C_OFFLINEFOREXP_INFO : MSGS2C_MISC
{
	public MSGS2C_OFFLINEFOREXP_INFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_NOTIFY_FORBIDDEN)
	{
		nExp = 0;
	}

	[MemberAttribute(0)]
	public int nExp;
}
public class MSGS2C_OFFLINEFOREXP_RETURNINFO : MSGS2C_MISC
{
	public MSGS2C_OFFLINEFOREXP_RETURNINFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_RECEIVED_FORBIDDEN)
	{
		nSuccess = 0;
	}

	[MemberAttribute(0)]
	public int nSuccess;
}
