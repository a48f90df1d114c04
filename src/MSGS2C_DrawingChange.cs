/// <summary>
/// A message built on MSGS2C_BASEMSG with code 195 and no fields of its own.
/// </summary>
public class MSGS2C_DRAWINGCHANGE : MSGS2C_BASEMSG
{
	public MSGS2C_DRAWINGCHANGE() : base(195)
	{
	}
}
