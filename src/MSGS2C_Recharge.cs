/// <summary>
/// Recharge messages under enumMSG_RECHARGE. MSGS2C_RECHARGE_ORDER, subtype 1, carries four strings
/// sized 64, 64, 256 and 512 in their attributes, and its constructor leaves them null.
/// </summary>
public class MSGS2C_RECHARGE : MSGLOGIC2C
{
	public MSGS2C_RECHARGE() : this(0)
	{
	}

	public MSGS2C_RECHARGE(byte type) : base((byte)EMGametoScenecmd.enumMSG_RECHARGE)
	{
		msgtype = type;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_RECHARGE_ORDER : MSGS2C_RECHARGE
{
	public MSGS2C_RECHARGE_ORDER() : base(1)
	{
	}

	[MemberAttribute(0, 64)]
	public string productid;

	[MemberAttribute(1, 64)]
	public string orderid;

	[MemberAttribute(2, 256)]
	public string notifyUrl;

	[MemberAttribute(3, 512)]
	public string szextension;
}
