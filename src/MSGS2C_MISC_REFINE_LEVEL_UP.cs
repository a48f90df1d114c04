/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_REFINE_LEVEL_UP carrying one nResult int, zero by
/// default.
/// </summary>
public class MSGS2C_MISC_REFINE_LEVEL_UP : MSGS2C_MISC
{
	[Member(0)]
	public int nResult;

	public MSGS2C_MISC_REFINE_LEVEL_UP() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_REFINE_LEVEL_UP)
	{
		this.nResult = 0;
	}
}
