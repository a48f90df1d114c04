/// <summary>
/// MSGS2C_MISC with subtype 118 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_VIPINVEST_RESULT : MSGS2C_MISC
{
	public MSGS2C_MISC_VIPINVEST_RESULT() : base(118)
	{
	}
}
