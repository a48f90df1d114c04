/// <summary>
/// Sit-down requests pass 72 to MSGC2LOGIC. The reward request uses subtype 1 and carries a byte
/// get-type.
/// </summary>
public class MSGC2S_SITDOWN : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_SITDOWN(byte type) : base(72)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_SITDOWN_GET_REWARD : MSGC2S_SITDOWN
{
	[Member(0)]
	public byte nGetType;

	public MSGC2S_SITDOWN_GET_REWARD() : base(1)
	{
		this.nGetType = 0;
	}
}
