/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_WELFARE_REWARD carrying one nType int left at default.
/// </summary>
public class MSGS2C_MISC_WELPRAY : MSGS2C_MISC
{
	[Member(0)]
	public int nType;

	public MSGS2C_MISC_WELPRAY() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_WELFARE_REWARD)
	{
	}
}
