/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_ADVENTURE_STRING carrying a byte array named by num's
/// Member attribute; data starts null.
/// </summary>
public class MSGS2C_MISC_ADVENTURE_UPDATEALL : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public byte[] data;

	public MSGS2C_MISC_ADVENTURE_UPDATEALL() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_STRING)
	{
		this.num = 0;
	}
}
