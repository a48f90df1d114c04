/// <summary>
/// MSGS2C_MISC with subtype SubMsg_DevillaceyTime carrying two uints, nType and nTime, both zeroed.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_TIME_NOTIFY : MSGS2C_MISC
{
	[Member(0)]
	public uint nType;

	[Member(1)]
	public uint nTime;

	public MSGS2C_MISC_DEVILLACEY_TIME_NOTIFY() : base((byte)MSG2C_MISC_TYPE.SubMsg_DevillaceyTime)
	{
		this.nType = 0u;
		this.nTime = 0u;
	}
}
