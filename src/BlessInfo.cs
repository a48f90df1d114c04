
/// <summary>
/// Player id, name and level with two reward index and count pairs; MSGS2C_MISC_CELEBRATE_LEVEL
/// carries an array of these.
/// </summary>
public class BlessInfo
{
	[Member(0)]
	public uint playerID;

	[Member(1, 32)]
	public string playerName;

	[Member(2)]
	public int level;

	[Member(3)]
	public int nRwdIndex0;

	[Member(4)]
	public int nRwdCount0;

	[Member(5)]
	public int nRwdIndex1;

	[Member(6)]
	public int nRwdCount1;
}
