/// <summary>
/// MSGS2C_MISC with subtype 17 carrying two ints, nCamp1HpFactor and nCamp2HpFactor, both zeroed.
/// </summary>
public class MSGS2C_MISC_WORLDTREEWARRESULT : MSGS2C_MISC
{
	[Member(0)]
	public int nCamp1HpFactor;

	[Member(1)]
	public int nCamp2HpFactor;

	public MSGS2C_MISC_WORLDTREEWARRESULT() : base(17)
	{
		this.nCamp1HpFactor = 0;
		this.nCamp2HpFactor = 0;
	}
}
