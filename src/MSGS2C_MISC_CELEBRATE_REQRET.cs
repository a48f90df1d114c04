/// <summary>
/// MSGS2C_MISC with subtype 56 carrying nID, nLevel and nType; nType keeps its default zero.
/// </summary>
public class MSGS2C_MISC_CELEBRATE_REQRET : MSGS2C_MISC
{
	[Member(0)]
	public uint nID;

	[Member(1)]
	public int nLevel;

	[Member(2)]
	public int nType;

	public MSGS2C_MISC_CELEBRATE_REQRET() : base(56)
	{
		this.nID = 0u;
		this.nLevel = 0;
	}
}
