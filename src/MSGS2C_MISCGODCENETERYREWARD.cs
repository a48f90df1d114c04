/// <summary>
/// MSGS2C_MISC with subtype MSG2C_MISC_EXPROOM_REWARD carrying only an nRet int, zeroed.
/// </summary>
public class MSGS2C_MISCGODCENETERYREWARD : MSGS2C_MISC
{
	[Member(0)]
	public int nRet;

	public MSGS2C_MISCGODCENETERYREWARD() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_EXPROOM_REWARD)
	{
		this.nRet = 0;
	}
}
