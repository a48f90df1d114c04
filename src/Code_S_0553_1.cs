/// <summary>
/// Camp-battle requests pass 75 to MSGC2LOGIC. The countdown query uses subtype 1 and the leave
/// request uses 2, and neither carries a payload.
/// </summary>
public class MSGC2S_CAMPBATTLE : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_CAMPBATTLE(byte type) : base(75)
	{
		this.msgtype = type;
	}

	public MSGC2S_CAMPBATTLE() : this(0)
	{
	}
}

public class MSGC2S_QUERYCOUNTDOWNCAMPBATTLE : MSGC2S_CAMPBATTLE
{
	public MSGC2S_QUERYCOUNTDOWNCAMPBATTLE() : base(1)
	{
	}
}

public class MSGC2S_LEAVECAMPBATTLE : MSGC2S_CAMPBATTLE
{
	public MSGC2S_LEAVECAMPBATTLE() : base(2)
	{
	}
}
