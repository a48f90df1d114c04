/// <summary>
/// MSGS2C_PUBLICWAR type 4 with no fields of its own.
/// </summary>
public class MSGS2C_PUGLICWAR_WARBEGIN : MSGS2C_PUBLICWAR
{
	public MSGS2C_PUGLICWAR_WARBEGIN() : base(4)
	{
	}
}
