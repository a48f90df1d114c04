/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_WEBVIEW_NOTIFY and no fields beyond msgtype.
/// </summary>
public class MSGS2C_MISC_WEBVIEW_NOTIFY : MSGS2C_MISC
{
	public MSGS2C_MISC_WEBVIEW_NOTIFY() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_WEBVIEW_NOTIFY)
	{
	}
}
