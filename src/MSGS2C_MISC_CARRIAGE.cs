/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_CARRIAGRREFRESH carrying two uints, nRoleID and
/// nTargetID, both zeroed.
/// </summary>
public class MSGS2C_MISC_CARRIAGE : MSGS2C_MISC
{
	[Member(0)]
	public uint nRoleID;

	[Member(1)]
	public uint nTargetID;

	public MSGS2C_MISC_CARRIAGE() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGRREFRESH)
	{
		this.nRoleID = 0u;
		this.nTargetID = 0u;
	}
}
