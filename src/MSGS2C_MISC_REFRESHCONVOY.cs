/// <summary>
/// MSGS2C_MISC with subtype 15 carrying one nConvoyID byte, zero by default.
/// </summary>
public class MSGS2C_MISC_REFRESHCONVOY : MSGS2C_MISC
{
	[Member(0)]
	public byte nConvoyID;

	public MSGS2C_MISC_REFRESHCONVOY() : base(15)
	{
		this.nConvoyID = 0;
	}
}
