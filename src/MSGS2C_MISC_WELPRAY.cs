/// <summary>
/// Prayer notice, misc sub-type 89.
/// </summary>
public class MSGS2C_MISC_WELPRAY : MSGS2C_MISC
{
	[Member(0)]
	public int nType;

	public MSGS2C_MISC_WELPRAY() : base(89)
	{
	}
}
