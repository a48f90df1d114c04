/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_GoodTip_BR carrying one uint nGoodID, zero by default.
/// </summary>
public class MSGS2C_MISC_GETID_BYORIG : MSGS2C_MISC
{
	[Member(0)]
	public uint nGoodID;

	public MSGS2C_MISC_GETID_BYORIG() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GoodTip_BR)
	{
		this.nGoodID = 0u;
	}
}
