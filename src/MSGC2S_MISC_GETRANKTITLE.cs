/// <summary>
/// Misc subtype 62 request with no payload beyond its subtype byte.
/// </summary>
public class MSGC2S_MISC_GETRANKTITLE : MSGC2S_MISC
{
	public MSGC2S_MISC_GETRANKTITLE() : base(62)
	{
	}
}
