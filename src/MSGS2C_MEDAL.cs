/// <summary>
/// Medal messages under enumMEDAL; MSGS2C_MEDAL_LEVELUP, subtype 1, reports a medal index with a
/// level and an experience value.
/// </summary>
public class MSGS2C_MEDAL : MSGLOGIC2C
{
	public MSGS2C_MEDAL() : this(0)
	{
	}

	public MSGS2C_MEDAL(byte type) : base((byte)EMGametoScenecmd.enumMEDAL)
	{
		msgtype = type;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_MEDAL_LEVELUP : MSGS2C_MEDAL
{
	public MSGS2C_MEDAL_LEVELUP() : base(1)
	{
		nMedalIdx = 0u;
		nLevel = 0;
		nExp = 0;
	}

	[MemberAttribute(0)]
	public uint nMedalIdx;

	[MemberAttribute(1)]
	public int nLevel;

	[MemberAttribute(2)]
	public int nExp;
}
