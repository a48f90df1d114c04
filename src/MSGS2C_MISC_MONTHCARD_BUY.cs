/// <summary>
/// MSGS2C_MISC with subtype 73 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_MONTHCARD_BUY : MSGS2C_MISC
{
	public MSGS2C_MISC_MONTHCARD_BUY() : base(73)
	{
	}
}
