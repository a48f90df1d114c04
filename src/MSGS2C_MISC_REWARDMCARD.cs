/// <summary>
/// MSGS2C_MISC with subtype 97 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_REWARDMCARD : MSGS2C_MISC
{
	public MSGS2C_MISC_REWARDMCARD() : base(97)
	{
	}
}
