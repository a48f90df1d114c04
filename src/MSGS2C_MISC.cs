/// <summary>
/// Base for the misc messages: command enumGC_OPERATE_TOOLS plus a msgtype subtype byte, 0 by
/// default.
/// </summary>
public class MSGS2C_MISC : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;

	public MSGS2C_MISC() : this(0)
	{
	}

	public MSGS2C_MISC(byte type) : base((byte)EMGametoScenecmd.enumGC_OPERATE_TOOLS)
	{
		this.msgtype = type;
	}
}
