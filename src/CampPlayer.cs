/// <summary>
/// One row of MSGS2C_RESULTCAMPBATTLE's playerlist: headid, occ, gender and camp bytes, a name, and
/// kill, assist and death counts.
/// </summary>
public class CampPlayer
{
	[Member(0)]
	public byte headid;

	[Member(1)]
	public byte occ;

	[Member(2)]
	public byte gender;

	[Member(3)]
	public byte camp;


	[Member(4, 32)]
	public string szName;

	[Member(5)]
	public uint kills;

	[Member(6)]
	public uint assists;

	[Member(7)]
	public uint dies;
}
