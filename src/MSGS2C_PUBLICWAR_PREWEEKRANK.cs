/// <summary>
/// MSGS2C_PUBLICWAR type 5 carrying a TempleRankReward array named by num's Member attribute.
/// </summary>
public class MSGS2C_PUBLICWAR_PREWEEKRANK : MSGS2C_PUBLICWAR
{
	[Member(0, "reward")]
	public int num;

	[Member(1)]
	public TempleRankReward[] reward;

	public MSGS2C_PUBLICWAR_PREWEEKRANK() : base(5)
	{
		this.num = 0;
	}
}
