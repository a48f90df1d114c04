/// <summary>
/// Misc subtype 61 request that carries a single int id, starting at 0.
/// </summary>
public class MSGC2S_MISC_ADVENTURE_PATHWAYNPC : MSGC2S_MISC
{
	[Member(0)]
	public int id;

	public MSGC2S_MISC_ADVENTURE_PATHWAYNPC() : base(61)
	{
		this.id = 0;
	}
}
