/// <summary>
/// MSGS2C_MISC with subtype 10 carrying nContinuousNewSign; subtype 11 has the same field.
/// </summary>
public class MSGS2C_MISCSIGNDAYREWARD : MSGS2C_MISC
{
	[Member(0)]
	public int nContinuousNewSign;

	public MSGS2C_MISCSIGNDAYREWARD() : base(10)
	{
		this.nContinuousNewSign = 0;
	}
}
