/// <summary>
/// MSGS2C_MISC with subtype 61 carrying remaintime, waveid and maxwave. SendEndTime derives the
/// unmarked EndTime from remaintime, so it must run after remaintime is filled: remaintime 30 gives
/// Global.ServerTime plus 30000, while zero gives EndTime 0.
/// </summary>
public class MSGS2C_MISC_DEVILLACEY_COUNTDOWN : MSGS2C_MISC
{
	[Member(0)]
	public uint remaintime;

	[Member(1)]
	public int waveid;

	[Member(2)]
	public int maxwave;

	public ulong EndTime;

	public MSGS2C_MISC_DEVILLACEY_COUNTDOWN() : base(61)
	{
		this.remaintime = 0u;
		this.waveid = 0;
		this.maxwave = 0;
	}

	public void SendEndTime()
	{
		if (this.remaintime > 0u)
		{
			this.EndTime = Global.ServerTime + this.remaintime * 1000u;
		}
		else
		{
			this.EndTime = 0uL;
		}
	}
}
