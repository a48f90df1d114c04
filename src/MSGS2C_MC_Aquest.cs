/// <summary>
/// MSGS2C_MC messages with codes 38 to 42: a list sent as a count plus raw bytes, a reward reply, a
/// total-point update, a per-quest-type count update, and a message without fields named for
/// clearing player data.
/// </summary>
public class MSGS2C_MC_AQUEST_LIST : MSGS2C_MC
{
	public MSGS2C_MC_AQUEST_LIST() : base(38)
	{
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public byte[] data;
}
public class MSGS2C_MC_AQUEST_GETREWARD : MSGS2C_MC
{
	public MSGS2C_MC_AQUEST_GETREWARD() : base(39)
	{
		nTargetPoint = 0;
	}

	[MemberAttribute(0)]
	public int nTargetPoint;
}
public class MSGS2C_MC_AQUEST_POINTUPDATE : MSGS2C_MC
{
	public MSGS2C_MC_AQUEST_POINTUPDATE() : base(40)
	{
		nCurTotalPoint = 0;
	}

	[MemberAttribute(0)]
	public int nCurTotalPoint;
}
public class MSGS2C_MC_AQUEST_TARGETCOUNTUPDATE : MSGS2C_MC
{
	public MSGS2C_MC_AQUEST_TARGETCOUNTUPDATE() : base(41)
	{
		nQuestType = 0;
		nCurCount = 0;
	}

	[MemberAttribute(0)]
	public int nQuestType;

	[MemberAttribute(1)]
	public int nCurCount;
}
public class MSGS2C_MC_AQUEST_CLEARPLAYERDATA : MSGS2C_MC
{
	public MSGS2C_MC_AQUEST_CLEARPLAYERDATA() : base(42)
	{
	}
}
