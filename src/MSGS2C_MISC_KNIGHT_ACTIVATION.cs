/// <summary>
/// MSGS2C_MISC with subtype 49 carrying one index int, zero by default.
/// </summary>
public class MSGS2C_MISC_KNIGHT_ACTIVATION : MSGS2C_MISC
{
	[Member(0)]
	public int index;

	public MSGS2C_MISC_KNIGHT_ACTIVATION() : base(49)
	{
		this.index = 0;
	}
}
