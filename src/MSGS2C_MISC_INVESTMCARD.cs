/// <summary>
/// MSGS2C_MISC with subtype 96 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_INVESTMCARD : MSGS2C_MISC
{
	public MSGS2C_MISC_INVESTMCARD() : base(96)
	{
	}
}
