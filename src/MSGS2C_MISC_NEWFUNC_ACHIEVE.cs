/// <summary>
/// MSGS2C_MISC with subtype SubMisc_RoundServerRank carrying one uint nID, zero by default.
/// </summary>
public class MSGS2C_MISC_NEWFUNC_ACHIEVE : MSGS2C_MISC
{
	[Member(0)]
	public uint nID;

	public MSGS2C_MISC_NEWFUNC_ACHIEVE() : base((byte)MSG2C_MISC_TYPE.SubMisc_RoundServerRank)
	{
		this.nID = 0u;
	}
}
