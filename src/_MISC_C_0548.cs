/// <summary>
/// Pairs a payload-free misc request, subtype 69, with an MSGS2C_MISC message that carries an
/// unsigned world level and an int factor.
/// </summary>
public class MSGC2S_MISC_WORLDLEVEL : MSGC2S_MISC
{
	public MSGC2S_MISC_WORLDLEVEL() : base(69)
	{
	}
}

public class MSGS2C_MISC_WORLDLEVEL : MSGS2C_MISC
{
	[Member(0)]
	public uint nWorldLevel;

	[Member(1)]
	public int nFactor;

	public MSGS2C_MISC_WORLDLEVEL() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GET_WORLDLV)
	{
		// nFactor is not assigned here and keeps its default of 0.
		this.nWorldLevel = 0U;
	}
}
