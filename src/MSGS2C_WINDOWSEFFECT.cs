/// <summary>
/// MSGS2C_BASEMSG built with MSGPARAM.BASEMSG_POSTEFFECT carrying four ints, nType, nTime, nPara1
/// and nPara2, all zeroed on construction.
/// </summary>
public class MSGS2C_WINDOWSEFFECT : MSGS2C_BASEMSG
{
	[Member(0)]
	public int nType;

	[Member(1)]
	public int nTime;

	[Member(2)]
	public int nPara1;

	[Member(3)]
	public int nPara2;

	public MSGS2C_WINDOWSEFFECT() : base(MSGPARAM.BASEMSG_POSTEFFECT)
	{
		this.nType = 0;
		this.nTime = 0;
		this.nPara1 = 0;
		this.nPara2 = 0;
	}
}
