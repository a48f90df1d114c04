/// <summary>
/// MSGS2C_MISC with subtype 57, the same nID, nLevel and nType layout as subtype 56, all zeroed.
/// </summary>
public class MSGS2C_MISC_CELEBRATE_RWDRET : MSGS2C_MISC
{
	[Member(0)]
	public uint nID;

	[Member(1)]
	public int nLevel;

	[Member(2)]
	public int nType;

	public MSGS2C_MISC_CELEBRATE_RWDRET() : base(57)
	{
		this.nID = 0u;
		this.nLevel = 0;
		this.nType = 0;
	}
}
