/// <summary>
/// Match-room requests pass 67 to MSGC2LOGIC and store a subtype chosen by each class. The subtypes
/// do not follow declaration order: create is 1, agree 2, enter-ack 3, cancel 4, enter-single 5,
/// join 6 and team-enter 7. Every request carries an index, and all except create and team-enter
/// add a matchindex. The base class has no parameterless constructor, so each subclass must pick
/// its subtype.
/// </summary>
public class MSGC2S_MATCHROOM : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_MATCHROOM(byte type) : base(67)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_CREATEMATCH : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_CREATEMATCH() : base(1)
	{
		this.index = 0;
	}
}

public class MSGC2S_MATCHROOM_AGREE : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	[Member(1)]
	public int matchindex;

	public MSGC2S_MATCHROOM_AGREE() : base(2)
	{
		this.index = 0;
		this.matchindex = 0;
	}
}

public class MSGC2S_MATCHROOM_JOIN : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	[Member(1)]
	public int matchindex;

	public MSGC2S_MATCHROOM_JOIN() : base(6)
	{
		this.index = 0;
		this.matchindex = 0;
	}
}

public class MSGC2S_MATCHROOM_TEAMENTER : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_MATCHROOM_TEAMENTER() : base(7)
	{
		this.index = 0;
	}
}

public class MSGC2S_MATCHROOM_CANCEL : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	[Member(1)]
	public int matchindex;

	/// <summary>
	/// Cancel uses subtype 4 even though it is declared after join (6) and team-enter (7), so look
	/// up a request by its value, not its position.
	/// </summary>
	public MSGC2S_MATCHROOM_CANCEL() : base(4)
	{
		this.index = 0;
		this.matchindex = 0;
	}
}

public class MSGC2S_MATCHROOM_ENTER_ACK : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	[Member(1)]
	public int matchindex;

	/// <summary>
	/// result starts at 0 until the caller fills in the acknowledgement outcome.
	/// </summary>
	[Member(2)]
	public int result;

	public MSGC2S_MATCHROOM_ENTER_ACK() : base(3)
	{
		this.index = 0;
		this.matchindex = 0;
		this.result = 0;
	}
}

public class MSGC2S_MATCHROOM_ENTER_SINGLE : MSGC2S_MATCHROOM
{
	[Member(0)]
	public int index;

	[Member(1)]
	public int matchindex;

	[Member(2)]
	public int oper;

	public MSGC2S_MATCHROOM_ENTER_SINGLE() : base(5)
	{
		this.index = 0;
		this.matchindex = 0;
		this.oper = 0;
	}
}
