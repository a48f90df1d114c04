/// <summary>
/// MSGS2C_MISC with subtype SubMisc_DevillaceyRank carrying a ScSwDamageRank array named by num's
/// Member attribute.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_HURT_RANK : MSGS2C_MISC
{
	[Member(0, "data")]
	public int num;

	[Member(1)]
	public ScSwDamageRank[] data;

	public MSGS2C_MISC_DEVILLACEY_HURT_RANK() : base((byte)MSG2C_MISC_TYPE.SubMisc_DevillaceyRank)
	{
		this.num = 0;
	}
}
