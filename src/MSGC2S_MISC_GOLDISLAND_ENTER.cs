/// <summary>
/// Misc subtype 54 request with no payload, so the subtype alone identifies it.
/// </summary>
public class MSGC2S_MISC_GOLDISLAND_ENTER : MSGC2S_MISC
{
	public MSGC2S_MISC_GOLDISLAND_ENTER() : base(54)
	{
	}
}
