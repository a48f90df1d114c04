/// <summary>
/// Uid, camp and exploit entry, all zeroed by default; MSGS2C_UPDATECAMPBATTLERANK lists these.
/// </summary>
public class CampWarLeftPInfo
{
	[Member(0)]
	public uint uid;

	[Member(1)]
	public uint camp;

	[Member(2)]
	public uint exploit;

	public CampWarLeftPInfo()
	{
		this.uid = 0u;
		this.camp = 0u;
		this.exploit = 0u;
	}
}
