
/// <summary>
/// MSGS2C_MISC with subtype MSG2C_MISC_LOTTERY carrying ntype, nCredit, nLotteryValue and
/// nRuneSigil, then a LotteryReward_S2C array named by num's Member attribute. The scalars start at
/// zero and data starts null.
/// </summary>
public class MSGS2C_MISC_LOTTERY : MSGS2C_MISC
{
	[Member(0)]
	public int ntype;

	[Member(1)]
	public int nCredit;

	[Member(2)]
	public int nLotteryValue;

	[Member(3)]
	public int nRuneSigil;

	[Member(4, "data")]
	public int num;

	[Member(5)]
	public LotteryReward_S2C[] data;

	public MSGS2C_MISC_LOTTERY() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_LOTTERY)
	{
		this.ntype = 0;
		this.nCredit = 0;
		this.nLotteryValue = 0;
		this.nRuneSigil = 0;
		this.num = 0;
	}
}
