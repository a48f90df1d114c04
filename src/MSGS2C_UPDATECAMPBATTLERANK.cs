/// <summary>
/// Camp battle message with subtype 16 carrying nSelfRank and a CampWarLeftPInfo array named by
/// num's Member attribute.
/// </summary>
public class MSGS2C_UPDATECAMPBATTLERANK : MSGS2C_CAMPBATTLE
{
	[Member(0)]
	public uint nSelfRank;

	[Member(1, "data")]
	public int num;

	[Member(2)]
	public CampWarLeftPInfo[] data;

	public MSGS2C_UPDATECAMPBATTLERANK() : base(16)
	{
		this.nSelfRank = 0u;
		this.num = 0;
	}
}
