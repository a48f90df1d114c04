/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_GoodEntry carrying nine marked fields: the high-rank
/// player's id, name and ceng, then six self_ values covering ceng, usecount, totalcount, have and
/// max raids ceng, and raids gem need. The constructor zeroes every number and sets highrank_name
/// to an empty string, not null.
/// </summary>
public class MSGS2C_MISC_OPEN_GODCEMETERY : MSGS2C_MISC
{
	[Member(0)]
	public uint highrank_playerid;

	[Member(1, 32)]
	public string highrank_name;

	[Member(2)]
	public uint highrank_ceng;

	[Member(3)]
	public uint self_ceng;

	[Member(4)]
	public uint self_usecount;

	[Member(5)]
	public uint self_totalcount;

	[Member(6)]
	public uint self_have_raids_ceng;

	[Member(7)]
	public uint self_max_can_raids_ceng;

	[Member(8)]
	public uint self_raids_need_gem;

	public MSGS2C_MISC_OPEN_GODCEMETERY() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GoodEntry)
	{
		this.highrank_playerid = 0u;
		this.highrank_name = string.Empty;
		this.highrank_ceng = 0u;
		this.self_ceng = 0u;
		this.self_usecount = 0u;
		this.self_totalcount = 0u;
		this.self_have_raids_ceng = 0u;
		this.self_max_can_raids_ceng = 0u;
		this.self_raids_need_gem = 0u;
	}
}
