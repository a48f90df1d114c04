/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_EXPROOMRAIDS0 carrying five ints: max_can_raids_ceng,
/// total_end_time, cur_raids_ceng, cur_ceng_end_time and finnow_need_gem, all zeroed. Its only
/// constructor is private, like MSGS2C_MISC_GODCEMETERY_RAIDSCENG's.
/// </summary>
public class MSGS2C_MISC_OPEN_GODCEMETERY_RAIDS : MSGS2C_MISC
{
	[Member(0)]
	public int max_can_raids_ceng;

	[Member(1)]
	public int total_end_time;

	[Member(2)]
	public int cur_raids_ceng;

	[Member(3)]
	public int cur_ceng_end_time;

	[Member(4)]
	public int finnow_need_gem;

	private MSGS2C_MISC_OPEN_GODCEMETERY_RAIDS() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_EXPROOMRAIDS0)
	{
		this.max_can_raids_ceng = 0;
		this.total_end_time = 0;
		this.cur_raids_ceng = 0;
		this.cur_ceng_end_time = 0;
		this.finnow_need_gem = 0;
	}
}
