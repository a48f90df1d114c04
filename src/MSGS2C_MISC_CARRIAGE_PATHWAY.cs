/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_CARRIAGEINFO carrying a map id and two float coordinates,
/// fTitleX and fTitleZ, all zeroed.
/// </summary>
public class MSGS2C_MISC_CARRIAGE_PATHWAY : MSGS2C_MISC
{
	[Member(0)]
	public int nMapID;

	[Member(1)]
	public float fTitleX;

	[Member(2)]
	public float fTitleZ;

	public MSGS2C_MISC_CARRIAGE_PATHWAY() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGEINFO)
	{
		this.nMapID = 0;
		this.fTitleX = 0f;
		this.fTitleZ = 0f;
	}
}
