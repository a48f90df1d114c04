/// <summary>
/// MSGS2C_MISC with subtype SubMSG2C_MISC_LOTTERY_TIME carrying an int type and a uint sec, both
/// zeroed.
/// </summary>
public class MSGS2C_MISC_LOTTERYTIME : MSGS2C_MISC
{
	[Member(0)]
	public int type;

	[Member(1)]
	public uint sec;

	public MSGS2C_MISC_LOTTERYTIME() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_LOTTERY_TIME)
	{
		this.type = 0;
		this.sec = 0u;
	}
}
