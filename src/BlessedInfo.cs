
/// <summary>
/// Like BlessInfo but with a type and reward index and count arrays, each marked with a second
/// Member argument of 5.
/// </summary>
public class BlessedInfo
{
	[Member(0)]
	public uint playerID;

	[Member(1, 32)]
	public string playerName;

	[Member(2)]
	public int level;

	[Member(3)]
	public int type;

	[Member(4, 5)]
	public int[] nRwdIndex;

	[Member(5, 5)]
	public int[] nRwdCount;
}
