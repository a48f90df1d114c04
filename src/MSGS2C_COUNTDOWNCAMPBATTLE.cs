/// <summary>
/// Camp battle message with subtype 12 carrying nLeftTime, zero until filled.
/// </summary>
public class MSGS2C_COUNTDOWNCAMPBATTLE : MSGS2C_CAMPBATTLE
{
	[Member(0)]
	public uint nLeftTime;

	public MSGS2C_COUNTDOWNCAMPBATTLE() : base(12)
	{
		this.nLeftTime = 0u;
	}
}
