/// <summary>
/// Public-war requests pass 73 to MSGC2LOGIC and store subtypes 1 to 5, one per class. None of them
/// carries a payload, so the subtype alone tells the requests apart. The parameterless constructor
/// stores 0.
/// </summary>
public class MSGC2S_PUBLICWAR : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_PUBLICWAR() : this(0)
	{
	}

	public MSGC2S_PUBLICWAR(byte type) : base(73)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_PUBLICWAR_MATCH : MSGC2S_PUBLICWAR
{
	public MSGC2S_PUBLICWAR_MATCH()
		: base(1)
	{
	}
}

public class MSGC2S_PUBLICWAR_REMOVE : MSGC2S_PUBLICWAR
{
	public MSGC2S_PUBLICWAR_REMOVE()
		: base(2)
	{
	}
}

public class MSGC2S_PUBLICWAR_LEAVE : MSGC2S_PUBLICWAR
{
	public MSGC2S_PUBLICWAR_LEAVE()
		: base(3)
	{
	}
}

public class MSGC2S_PUBLICWAR_REWARD : MSGC2S_PUBLICWAR
{
	public MSGC2S_PUBLICWAR_REWARD()
		: base(4)
	{
	}
}

public class MSGC2S_PUBLICWAR_PREWEEKRANK : MSGC2S_PUBLICWAR
{
	public MSGC2S_PUBLICWAR_PREWEEKRANK()
		: base(5)
	{
	}
}
