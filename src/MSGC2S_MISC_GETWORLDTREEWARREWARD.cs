/// <summary>
/// Client-to-server MSGC2S_MISC message with no fields of its own, built with subtype 19.
/// </summary>
public class MSGC2S_MISC_GETWORLDTREEWARREWARD : MSGC2S_MISC
{
	public MSGC2S_MISC_GETWORLDTREEWARREWARD() : base(19)
	{
	}
}
