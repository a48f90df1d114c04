/// <summary>
/// One entry in MSGS2C_MISC_LOTTERY_LOG: lottime, lottype, qualityid, nameindex and count, all zero
/// on construction.
/// </summary>
public class LotteryRecord
{
	[Member(0)]
	public uint lottime;

	[Member(1)]
	public int lottype;

	[Member(2)]
	public int qualityid;

	[Member(3)]
	public int nameindex;

	[Member(4)]
	public int count;

	public LotteryRecord()
	{
		this.lottime = 0u;
		this.lottype = 0;
		this.qualityid = 0;
		this.nameindex = 0;
		this.count = 0;
	}
}
