/// <summary>
/// Carriage requests on MSGC2S_MISC using subtypes 41 to 44. Only the start request carries a
/// payload, a byte named ins that starts at 0.
/// </summary>
public class MSGC2S_MISC_CARRIAGE_REFRESH : MSGC2S_MISC
{
	public MSGC2S_MISC_CARRIAGE_REFRESH() : base(41)
	{
	}
}

public class MSGC2S_MISC_CARRIAGE_START : MSGC2S_MISC
{
	[Member(0)]
	public byte ins;

	public MSGC2S_MISC_CARRIAGE_START() : base(42)
	{
		this.ins = 0;
	}
}

public class MSGC2S_MISC_CARRIAGE_TRANS : MSGC2S_MISC
{
	public MSGC2S_MISC_CARRIAGE_TRANS() : base(43)
	{
	}
}

public class MSGC2S_MISC_CARRIAGE_TRANSBACK : MSGC2S_MISC
{
	public MSGC2S_MISC_CARRIAGE_TRANSBACK() : base(44)
	{
	}
}
