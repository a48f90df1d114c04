/// <summary>
/// MSGS2C_MISC with subtype 91 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_FBDAILYREWARD : MSGS2C_MISC
{
	public MSGS2C_MISC_FBDAILYREWARD() : base(91)
	{
	}
}
