/// <summary>
/// MSGS2C_PUBLICWAR type 2 carrying nType, lefttime and a DuelTeamMember array named by num's
/// Member attribute; data starts null.
/// </summary>
public class MSGS2C_PUBLICWAR_SUCCES : MSGS2C_PUBLICWAR
{
	[Member(0)]
	public int nType;

	[Member(1)]
	public int lefttime;

	[Member(2, "data")]
	public int num;

	[Member(3)]
	public DuelTeamMember[] data;

	public MSGS2C_PUBLICWAR_SUCCES() : base(2)
	{
		this.nType = 0;
		this.lefttime = 0;
		this.num = 0;
	}
}
