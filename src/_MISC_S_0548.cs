/// <summary>
/// Misc requests using subtypes 10, 23, 45, 78 and 79. Only the lottery request carries a payload:
/// two bytes, type and consflag, which both start at 0.
/// </summary>
public class MSGC2S_MISC_SIGNDAYREWARD : MSGC2S_MISC
{
	public MSGC2S_MISC_SIGNDAYREWARD() : base(10)
	{
	}
}

public class MSGC2S_MISC_LOTTERY : MSGC2S_MISC
{
	[Member(0)]
	public byte type;

	[Member(1)]
	public byte consflag;

	public MSGC2S_MISC_LOTTERY() : base(23)
	{
		this.type = 0;
		this.consflag = 0;
	}
}

public class MSGC2S_MISC_LOTTERY_RECORD : MSGC2S_MISC
{
	public MSGC2S_MISC_LOTTERY_RECORD() : base(45)
	{
	}
}

public class MSGC2S_MISC_SPIRIT_INFO : MSGC2S_MISC
{
	public MSGC2S_MISC_SPIRIT_INFO() : base(78)
	{
	}
}

public class MSGC2S_MISC_SPIRIT_LEVEL_UP : MSGC2S_MISC
{
	public MSGC2S_MISC_SPIRIT_LEVEL_UP() : base(79)
	{
	}
}
