/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_CARRIAGREREFRESH_RESULT carrying one nCarriageType int,
/// zero by default.
/// </summary>
public class MSGS2C_MISC_CARRIAGE_REFRESH : MSGS2C_MISC
{
	[Member(0)]
	public int nCarriageType;

	public MSGS2C_MISC_CARRIAGE_REFRESH() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGREREFRESH_RESULT)
	{
		this.nCarriageType = 0;
	}
}
