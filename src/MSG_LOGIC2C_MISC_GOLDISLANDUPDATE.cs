/// <summary>
/// MSGS2C_MISC with subtype 70 and no fields beyond msgtype.
/// </summary>
public class MSG_LOGIC2C_MISC_GOLDISLANDUPDATE : MSGS2C_MISC
{
	public MSG_LOGIC2C_MISC_GOLDISLANDUPDATE() : base(70)
	{
	}
}
