/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_APPLAUSE carrying one cPKState byte left at default.
/// </summary>
public class MSGS2C_MISCNOWAR : MSGS2C_MISC
{
	[Member(0)]
	public byte cPKState;

	public MSGS2C_MISCNOWAR() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_APPLAUSE)
	{
	}
}
