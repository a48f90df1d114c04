/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_SHENGE carrying nLevel, nPoint and nIsLevelUp as ints,
/// all zeroed on construction.
/// </summary>
public class MSGS2C_MISC_SPIRIT_INFO : MSGS2C_MISC
{
	[Member(0)]
	public int nLevel;

	[Member(1)]
	public int nPoint;

	[Member(2)]
	public int nIsLevelUp;

	public MSGS2C_MISC_SPIRIT_INFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_SHENGE)
	{
		this.nLevel = 0;
		this.nPoint = 0;
		this.nIsLevelUp = 0;
	}
}
