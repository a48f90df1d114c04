/// <summary>
/// MSGS2C_MISC with subtype 119 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_VIPINVEST_DAYREWARD : MSGS2C_MISC
{
	public MSGS2C_MISC_VIPINVEST_DAYREWARD() : base(119)
	{
	}
}
