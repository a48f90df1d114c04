/// <summary>
/// Misc subtype 27 request carrying a single byte type, which starts at 0.
/// </summary>
public class MSGC2S_MISC_GODCEMETERY_BEGIN : MSGC2S_MISC
{
	[Member(0)]
	public byte type;

	public MSGC2S_MISC_GODCEMETERY_BEGIN() : base(27)
	{
		this.type = 0;
	}
}
