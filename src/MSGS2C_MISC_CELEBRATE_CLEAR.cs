/// <summary>
/// MSGS2C_MISC with subtype 58 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_CELEBRATE_CLEAR : MSGS2C_MISC
{
	public MSGS2C_MISC_CELEBRATE_CLEAR() : base(58)
	{
	}
}
