/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_ADVENTURE_ID carrying a single id, zero by default.
/// </summary>
public class MSGS2C_MISC_ADVENTURE_CURID : MSGS2C_MISC
{
	[Member(0)]
	public int id;

	public MSGS2C_MISC_ADVENTURE_CURID() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_ID)
	{
		this.id = 0;
	}
}
