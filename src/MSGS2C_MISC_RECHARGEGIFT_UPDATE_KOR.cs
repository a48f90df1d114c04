/// <summary>
/// MSGS2C_MISC with subtype 28 carrying a uint nRecharge and an int nRecCount, both zeroed.
/// </summary>
public class MSGS2C_MISC_RECHARGEGIFT_UPDATE_KOR : MSGS2C_MISC
{
	[Member(0)]
	public uint nRecharge;

	[Member(1)]
	public int nRecCount;

	public MSGS2C_MISC_RECHARGEGIFT_UPDATE_KOR() : base(28)
	{
		this.nRecharge = 0u;
		this.nRecCount = 0;
	}
}
