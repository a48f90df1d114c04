/// <summary>
/// Rank, reward goods index, name and player id; entries of MSGS2C_PUBLICWAR_PREWEEKRANK's reward
/// array.
/// </summary>
public class TempleRankReward
{
	[Member(0)]
	public int rank;

	[Member(1)]
	public uint rewardGoodsIndex;

	[Member(2, 32)]
	public string szName;

	[Member(3)]
	public uint playerID;
}
