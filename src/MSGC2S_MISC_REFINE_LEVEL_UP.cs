/// <summary>
/// Misc subtype 80 request carrying an unsigned goods id and an int type.
/// </summary>
public class MSGC2S_MISC_REFINE_LEVEL_UP : MSGC2S_MISC
{
	[Member(0)]
	public uint nGoodsID;

	[Member(1)]
	public int nType;

	public MSGC2S_MISC_REFINE_LEVEL_UP() : base(80)
	{
		this.nGoodsID = 0U;
		this.nType = 0;
	}
}
