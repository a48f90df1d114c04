/// <summary>
/// Base for the camp battle messages: fixes enumFIGHTINFO as the command and stores each subclass's
/// msgtype byte, 0 when built without one.
/// </summary>
public class MSGS2C_CAMPBATTLE : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;

	public MSGS2C_CAMPBATTLE() : this(0)
	{
	}

	public MSGS2C_CAMPBATTLE(byte type) : base((byte)EMGametoScenecmd.enumFIGHTINFO)
	{
		this.msgtype = type;
	}
}
