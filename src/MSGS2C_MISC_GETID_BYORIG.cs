/// <summary>
/// Goods id result, misc sub-type 50.
/// </summary>
public class MSGS2C_MISC_GETID_BYORIG : MSGS2C_MISC
{
	[Member(0)]
	public uint nGoodID;

	public MSGS2C_MISC_GETID_BYORIG() : base(50)
	{
		this.nGoodID = 0u;
	}
}
