/// <summary>
/// MSGS2C_MISC with subtype MSG2C_MISC_PROTECT_CHANGE carrying a uint nTargetID and an int
/// nBiaocheID, both zeroed.
/// </summary>
public class MSGS2C_MISC_YUNBIAOID : MSGS2C_MISC
{
	[Member(0)]
	public uint nTargetID;

	[Member(1)]
	public int nBiaocheID;

	public MSGS2C_MISC_YUNBIAOID() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_PROTECT_CHANGE)
	{
		this.nTargetID = 0u;
		this.nBiaocheID = 0;
	}
}
