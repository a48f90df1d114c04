/// <summary>
/// MSGS2C_MISC with subtype 7 carrying only an nRet int, zero by default.
/// </summary>
public class MSGS2C_MISCLEADERWARREGIONREWARD : MSGS2C_MISC
{
	[Member(0)]
	public int nRet;

	public MSGS2C_MISCLEADERWARREGIONREWARD() : base(7)
	{
		this.nRet = 0;
	}
}
