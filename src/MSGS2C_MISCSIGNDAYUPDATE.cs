/// <summary>
/// MSGS2C_MISC with subtype 11 carrying nContinuousNewSign, the same layout as subtype 10.
/// </summary>
public class MSGS2C_MISCSIGNDAYUPDATE : MSGS2C_MISC
{
	[Member(0)]
	public int nContinuousNewSign;

	public MSGS2C_MISCSIGNDAYUPDATE() : base(11)
	{
		this.nContinuousNewSign = 0;
	}
}
