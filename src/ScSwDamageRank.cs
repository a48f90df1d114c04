/// <summary>
/// Player id, 64-bit hurt value, rank and name; entries of MSGS2C_MISC_DEVILLACEY_HURT_RANK's
/// array.
/// </summary>
public class ScSwDamageRank
{
	[Member(0)]
	public uint nPlayerID;

	[Member(1)]
	public ulong ulHurtValue;

	[Member(2)]
	public uint nRank;

	[Member(3, 32)]
	public string cPlayerName;
}
