/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_RANK_TITLE carrying a RankTitleServerInfo array named by
/// num's Member attribute.
/// </summary>
public class MSGS2C_MISC_RANKTITLEINFO : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public RankTitleServerInfo[] data;

	public MSGS2C_MISC_RANKTITLEINFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_RANK_TITLE)
	{
		this.num = 0;
	}
}
