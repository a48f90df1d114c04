/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_ADVENTURE carrying an id and an orgName string set to
/// empty rather than null.
/// </summary>
public class MSGS2C_MISC_ADVENTURE_PATHWAYNPC : MSGS2C_MISC
{
	[Member(0)]
	public int id;

	[Member(1, 32)]
	public string orgName;

	public MSGS2C_MISC_ADVENTURE_PATHWAYNPC() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE)
	{
		this.id = 0;
		this.orgName = string.Empty;
	}
}
