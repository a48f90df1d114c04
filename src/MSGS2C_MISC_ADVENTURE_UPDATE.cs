/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_ADVENTURE_INFO_UPDATE for one id, carrying curstar and
/// cohesion like AdventureNPCStar's star and curCohesion.
/// </summary>
public class MSGS2C_MISC_ADVENTURE_UPDATE : MSGS2C_MISC
{
	[Member(0)]
	public int id;

	[Member(1)]
	public byte curstar;

	[Member(2)]
	public int cohesion;

	public MSGS2C_MISC_ADVENTURE_UPDATE() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_ADVENTURE_INFO_UPDATE)
	{
		this.id = 0;
		this.curstar = 0;
		this.cohesion = 0;
	}
}
