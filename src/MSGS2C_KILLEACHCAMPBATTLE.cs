/// <summary>
/// Camp battle message with subtype 13 carrying kill counts for two camps, both zeroed.
/// </summary>
public class MSGS2C_KILLEACHCAMPBATTLE : MSGS2C_CAMPBATTLE
{
	[Member(0)]
	public uint nCamp1Kills;

	[Member(2)]
	public uint nCamp2Kills;

	public MSGS2C_KILLEACHCAMPBATTLE() : base(13)
	{
		this.nCamp1Kills = 0u;
		this.nCamp2Kills = 0u;
	}
}
