/// <summary>
/// Team member record carried in MSGS2C_PUBLICWAR_SUCCES's data array: id, level, occupation,
/// gender, team, honour, camp, win and fail values, user and server names and headid. The
/// constructor sets both names to empty strings rather than null, while teamid and headid keep
/// their default zero.
/// </summary>
public class DuelTeamMember
{
	[Member(0)]
	public uint uid;

	[Member(1)]
	public byte level;

	[Member(2)]
	public byte occupation;

	[Member(3)]
	public byte gender;

	[Member(4)]
	public int teamid;

	[Member(5)]
	public int honour;

	[Member(6)]
	public byte camp;

	[Member(7)]
	public int winvalue;

	[Member(8)]
	public int failvalue;
    
	[Member(9, 32)]
	public string szUserName;
    
	[Member(10, 32)]
	public string szServerName;

	[Member(11)]
	public byte headid;

	public DuelTeamMember()
	{
		this.uid = 0u;
		this.level = 0;
		this.occupation = 0;
		this.gender = 0;
		this.honour = 0;
		this.camp = 0;
		this.winvalue = 0;
		this.failvalue = 0;
        this.szUserName = string.Empty;
        this.szServerName = string.Empty;
	}
}
