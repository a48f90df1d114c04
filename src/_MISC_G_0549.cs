/// <summary>
/// Misc requests using subtypes 3, 4, 32 and 33. Only the raids-stop request carries a payload, a
/// byte type that starts at 0.
/// </summary>
public class MSGC2S_MISC_GODCENETERYREWARD : MSGC2S_MISC
{
	public MSGC2S_MISC_GODCENETERYREWARD() : base(3)
	{
	}
}

public class MSGC2S_MISC_GODCENETERYBUFFBUY : MSGC2S_MISC
{
	public MSGC2S_MISC_GODCENETERYBUFFBUY() : base(4)
	{
	}
}

public class MSGC2S_MISC_GODCEMETERY_RAIDS_START : MSGC2S_MISC
{
	public MSGC2S_MISC_GODCEMETERY_RAIDS_START() : base(32)
	{
	}
}

public class MSGC2S_MISC_GODCEMETERY_RAIDS_STOP : MSGC2S_MISC
{
	[Member(0)]
	public byte type;

	public MSGC2S_MISC_GODCEMETERY_RAIDS_STOP() : base(33)
	{
		this.type = 0;
	}
}
