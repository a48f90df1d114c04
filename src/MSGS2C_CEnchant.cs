/// <summary>
/// Enchant replies: the base sends command 91 with a msgtype, and MSGS2C_CENCHANT_RESULT uses
/// subtype 1 to carry one int result.
/// </summary>
public class MSGS2C_ENCHANT : MSGLOGIC2C
{
	public MSGS2C_ENCHANT() : this(0)
	{
	}

	public MSGS2C_ENCHANT(byte utype) : base(91)
	{
		msgtype = utype;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_CENCHANT_RESULT : MSGS2C_ENCHANT
{
	public MSGS2C_CENCHANT_RESULT() : base(1)
	{
		result = 0;
	}

	[MemberAttribute(0)]
	public int result;
}
