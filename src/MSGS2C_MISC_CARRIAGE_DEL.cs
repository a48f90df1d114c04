/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_CARRIAGERESULT carrying a single RoleID, zero by default.
/// </summary>
public class MSGS2C_MISC_CARRIAGE_DEL : MSGS2C_MISC
{
	[Member(0)]
	public uint RoleID;

	public MSGS2C_MISC_CARRIAGE_DEL() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_CARRIAGERESULT)
	{
		this.RoleID = 0u;
	}
}
