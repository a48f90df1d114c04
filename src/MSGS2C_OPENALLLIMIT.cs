/// <summary>
/// MSGS2C_MISC with subtype 8 and no fields beyond msgtype.
/// </summary>
public class MSGS2C_OPENALLLIMIT : MSGS2C_MISC
{
	public MSGS2C_OPENALLLIMIT() : base(8)
	{
	}
}
