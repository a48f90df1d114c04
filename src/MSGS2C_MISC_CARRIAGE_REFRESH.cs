/// <summary>
/// Carriage type refresh, misc sub-type 46.
/// </summary>
public class MSGS2C_MISC_CARRIAGE_REFRESH : MSGS2C_MISC
{
	[Member(0)]
	public int nCarriageType;

	public MSGS2C_MISC_CARRIAGE_REFRESH() : base(46)
	{
		this.nCarriageType = 0;
	}
}
