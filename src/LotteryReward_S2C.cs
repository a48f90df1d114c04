
/// <summary>
/// Position, goods index and count triple, listed in MSGS2C_MISC_LOTTERY's data array.
/// </summary>
public class LotteryReward_S2C
{
	[Member(0)]
	public int nPosition;

	[Member(1)]
	public int nGoodsIndex;

	[Member(2)]
	public int nCount;

	public LotteryReward_S2C()
	{
		this.nPosition = 0;
		this.nGoodsIndex = 0;
		this.nCount = 0;
	}
}
