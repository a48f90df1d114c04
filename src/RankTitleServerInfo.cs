/// <summary>
/// Rank type, role id, role name and state byte; entries of MSGS2C_MISC_RANKTITLEINFO's data array.
/// </summary>
public class RankTitleServerInfo
{
	[Member(0)]
	public int ranktype;

	[Member(1)]
	public uint roleid;

	[Member(2, 32)]
	public string rolename;

	[Member(3)]
	public byte state;
}
