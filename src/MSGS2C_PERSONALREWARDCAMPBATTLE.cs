/// <summary>
/// Camp battle message with subtype 11 carrying four uint counters: nKills, nAssists, nDies and
/// nScore, all zeroed on construction.
/// </summary>
public class MSGS2C_PERSONALREWARDCAMPBATTLE : MSGS2C_CAMPBATTLE
{
	[Member(0)]
	public uint nKills;

	[Member(1)]
	public uint nAssists;

	[Member(2)]
	public uint nDies;

	[Member(3)]
	public uint nScore;

	public MSGS2C_PERSONALREWARDCAMPBATTLE() : base(11)
	{
		this.nKills = 0u;
		this.nAssists = 0u;
		this.nDies = 0u;
		this.nScore = 0u;
	}
}
