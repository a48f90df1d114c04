/// <summary>
/// System-setting requests pass 69 to MSGC2LOGIC. The escape request uses subtype 1 and carries no
/// payload.
/// </summary>
public class MSGC2S_SYSSETTING : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_SYSSETTING(byte type) : base(69)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_ESCAPESYSSETTING : MSGC2S_SYSSETTING
{
	public MSGC2S_ESCAPESYSSETTING() : base(1)
	{
	}
}
