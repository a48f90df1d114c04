/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_EXPROOMRAIDS_UPDATE carrying raids_fin_ceng, an
/// iscontinue byte, next_ceng_end_time and finnow_need_gem, all zeroed. Its only constructor is
/// private, as in MSGS2C_MISC_OPEN_GODCEMETERY_RAIDS.
/// </summary>
public class MSGS2C_MISC_GODCEMETERY_RAIDSCENG : MSGS2C_MISC
{
	[Member(0)]
	public int raids_fin_ceng;

	[Member(1)]
	public byte iscontinue;

	[Member(2)]
	public int next_ceng_end_time;

	[Member(3)]
	public int finnow_need_gem;

	private MSGS2C_MISC_GODCEMETERY_RAIDSCENG() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_EXPROOMRAIDS_UPDATE)
	{
		this.raids_fin_ceng = 0;
		this.iscontinue = 0;
		this.next_ceng_end_time = 0;
		this.finnow_need_gem = 0;
	}
}
