
/// <summary>
/// MSGS2C_MISC with subtype 55 carrying a BlessedInfo array named by num's Member attribute.
/// </summary>
public class MSGS2C_MISC_CELEBRATE_REWARD : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public BlessedInfo[] data;

	public MSGS2C_MISC_CELEBRATE_REWARD() : base(55)
	{
		this.num = 0;
	}
}
