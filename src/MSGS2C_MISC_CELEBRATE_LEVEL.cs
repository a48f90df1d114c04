/// <summary>
/// MSGS2C_MISC with subtype 54 carrying a BlessInfo array named by num's Member attribute.
/// </summary>
public class MSGS2C_MISC_CELEBRATE_LEVEL : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public BlessInfo[] data;

	public MSGS2C_MISC_CELEBRATE_LEVEL() : base(54)
	{
		this.num = 0;
	}
}
