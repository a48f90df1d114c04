/// <summary>
/// Experience gathered while offline.
/// </summary>
public class MSGS2C_OFFLINEFOREXP_INFO : MSGS2C_MISC
{
	public MSGS2C_OFFLINEFOREXP_INFO() : base((byte)69)
	{
		nExp = 0;
	}

	[MemberAttribute(0)]
	public int nExp;
}
/// <summary>
/// The outcome of the offline-experience claim.
/// </summary>
public class MSGS2C_OFFLINEFOREXP_RETURNINFO : MSGS2C_MISC
{
	public MSGS2C_OFFLINEFOREXP_RETURNINFO() : base((byte)71)
	{
		nSuccess = 0;
	}

	[MemberAttribute(0)]
	public int nSuccess;
}
