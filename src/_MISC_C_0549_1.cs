/// <summary>
/// Two payload-free misc requests, using subtypes 1 and 2.
/// </summary>
public class MSGC2S_MISCREMOVENOWARBUFF : MSGC2S_MISC
{
	public MSGC2S_MISCREMOVENOWARBUFF() : base(1)
	{
	}
}

public class MSGC2S_MISC_GEMTOGOLD : MSGC2S_MISC
{
	public MSGC2S_MISC_GEMTOGOLD() : base(2)
	{
	}
}
