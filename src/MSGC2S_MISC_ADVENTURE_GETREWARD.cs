/// <summary>
/// Misc subtype 60 request carrying an int id and a byte star.
/// </summary>
public class MSGC2S_MISC_ADVENTURE_GETREWARD : MSGC2S_MISC
{
	[Member(0)]
	public int id;

	[Member(1)]
	public byte star;

	public MSGC2S_MISC_ADVENTURE_GETREWARD() : base(60)
	{
		this.id = 0;
		this.star = 0;
	}
}
