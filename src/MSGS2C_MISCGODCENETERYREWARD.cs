/// <summary>
/// Reward result code, misc sub-type 3.
/// </summary>
public class MSGS2C_MISCGODCENETERYREWARD : MSGS2C_MISC
{
	[Member(0)]
	public int nRet;

	public MSGS2C_MISCGODCENETERYREWARD() : base(3)
	{
		this.nRet = 0;
	}
}
