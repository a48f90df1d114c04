/// <summary>
/// MSGS2C_MISC with subtype 5 carrying nRet; its only constructor is private.
/// </summary>
public class MSGS2C_MISC_DOTABUFFBUY : MSGS2C_MISC
{
	[Member(0)]
	public int nRet;

	private MSGS2C_MISC_DOTABUFFBUY() : base(5)
	{
		this.nRet = 0;
	}
}
