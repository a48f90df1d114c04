/// <summary>
/// MSGS2C_BASEMSG built with code 183 carrying one nAEid int, zero by default.
/// </summary>
public class MSGS2C_PLAYAEFFECT : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nAEid;

	public MSGS2C_PLAYAEFFECT() : base(183)
	{
		this.nAEid = 0;
	}
}
