
/// <summary>
/// MSGS2C_MISC with subtype MSG2C_MISC_LOTTERY_RD carrying a LotteryRecord array named by num's
/// Member attribute.
/// </summary>
public class MSGS2C_MISC_LOTTERY_LOG : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public LotteryRecord[] data;

	public MSGS2C_MISC_LOTTERY_LOG() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_LOTTERY_RD)
	{
		this.num = 0;
	}
}
