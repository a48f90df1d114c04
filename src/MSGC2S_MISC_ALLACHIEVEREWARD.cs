/// <summary>
/// Misc subtype 53 request with no payload beyond its subtype byte.
/// </summary>
public class MSGC2S_MISC_ALLACHIEVEREWARD : MSGC2S_MISC
{
	public MSGC2S_MISC_ALLACHIEVEREWARD() : base(53)
	{
	}
}
