/// <summary>
/// Misc requests: subtype 52 carries no payload, and subtype 86 carries an unsigned NPC id.
/// </summary>
public class MSGC2S_MISC_DEVILLACEY_GETREWARD : MSGC2S_MISC
{
	public MSGC2S_MISC_DEVILLACEY_GETREWARD() : base(52)
	{
	}
}

public class MSGC2S_MISC_DEVILLACEY_MOVE : MSGC2S_MISC
{
	[Member(0)]
	public uint nNpcID;

	public MSGC2S_MISC_DEVILLACEY_MOVE() : base(86)
	{
		this.nNpcID = 0U;
	}
}
