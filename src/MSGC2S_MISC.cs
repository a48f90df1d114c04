/// <summary>
/// Misc requests pass 77 to MSGC2LOGIC and store a subtype, which is 0 by default.
/// </summary>
public class MSGC2S_MISC : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_MISC() : this(0)
	{
	}

	public MSGC2S_MISC(byte type) : base(77)
	{
		this.msgtype = type;
	}
}
