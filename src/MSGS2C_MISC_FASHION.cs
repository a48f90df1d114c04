/// <summary>
/// MSGS2C_MISC with subtype MSG2C_MISC_FASHION_CHANGE carrying a goods id, an active flag, nPlace
/// and a byte array named by num's Member attribute; nPlace and data keep their defaults.
/// </summary>
public class MSGS2C_MISC_FASHION : MSGS2C_MISC
{
	[Member(0)]
	public int nGoodID;

	[Member(1)]
	public bool bActive;

	[Member(2)]
	public int nPlace;

	[Member(3, "data")]
	public int num;

	[Member(4)]
	public byte[] data;

	public MSGS2C_MISC_FASHION() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_FASHION_CHANGE)
	{
		this.nGoodID = 0;
		this.bActive = false;
		this.num = 0;
	}
}
