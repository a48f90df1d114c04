/// <summary>
/// Goods index and count pair, used by MSGS2C_MISC_DEVILLACEY_RESULT's passR and LevelR.
/// </summary>
public class ServerCommonReward
{
	[Member(0)]
	public int goodsindex;

	[Member(1)]
	public int goodsnum;
}
