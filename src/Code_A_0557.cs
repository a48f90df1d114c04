/// <summary>
/// Achievement requests: MSGC2S_ACHIEVEMENT passes 78 to MSGC2LOGIC and stores a subtype byte. The
/// reward request sets that subtype to 1 and adds two int indexes that start at 0.
/// </summary>
public class MSGC2S_ACHIEVEMENT : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_ACHIEVEMENT() : this(0)
	{
	}

	public MSGC2S_ACHIEVEMENT(byte type) : base(78)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_REWARDACHIEVEMENT : MSGC2S_ACHIEVEMENT
{
	[Member(0)]
	public int nScriptIdx;

	[Member(1)]
	public int nIdx;

	public MSGC2S_REWARDACHIEVEMENT() : base(1)
	{
		this.nScriptIdx = 0;
		this.nIdx = 0;
	}
}
