/// <summary>
/// Misc requests for subtypes 20, 25 and 75. They carry, in that order, a byte type, a byte-array
/// order id and an int id.
/// </summary>
public class MSGC2S_MISC_GETFIRSTRECHARGEREWARD : MSGC2S_MISC
{
	//领取类型
	[Member(0)]
	public byte type;

	public MSGC2S_MISC_GETFIRSTRECHARGEREWARD() : base(20)
	{
		this.type = 0;
	}
}

public class MSGC2S_MISC_RECHARGEBYGUIDE : MSGC2S_MISC
{
	/// <summary>
	/// orderid is not allocated in the constructor, so it stays null until the caller assigns it.
	/// </summary>
	[Member(0)]
	public byte[] orderid;

	public MSGC2S_MISC_RECHARGEBYGUIDE() : base(25)
	{
	}
}

public class MSGC2S_MISC_CLIENT_REDPOINT : MSGC2S_MISC
{
	[Member(0)]
	public int nID;

	public MSGC2S_MISC_CLIENT_REDPOINT() : base(75)
	{
		this.nID = 0;
	}
}
