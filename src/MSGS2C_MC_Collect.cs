/// <summary>
/// MSGS2C_MC code 15 lists the collect activity. It sends a time range, a level limit, a title and
/// a description sized 64 and 256 in their attributes, and a counted array of CollectActiveInfo
/// entries, each with a target and goods. Code 16 is an exchange message with no fields.
/// </summary>
public class MSGS2C_MC_COLLECT_LIST : MSGS2C_MC
{
	public MSGS2C_MC_COLLECT_LIST() : base(15)
	{
		nStartTime = 0u;
		nEndTime = 0u;
		nLevelLimit = 0u;
		szTitle = string.Empty;
		szDesc = string.Empty;
		num = 0;
	}

	[MemberAttribute(0)]
	public uint nStartTime;

	[MemberAttribute(1)]
	public uint nEndTime;

	[MemberAttribute(2)]
	public uint nLevelLimit;

	[MemberAttribute(3, 64)]
	public string szTitle;

	[MemberAttribute(4, 256)]
	public string szDesc;

	[MemberAttribute(5, "data")]
	public int num;

	[MemberAttribute(6)]
	public CollectActiveInfo[] data;
}
public class CollectActiveInfo
{
	public CollectActiveInfo()
	{
	}

	[MemberAttribute(0)]
	public int nID;

	[MemberAttribute(1)]
	public int nTargetIndex;

	[MemberAttribute(2)]
	public int nTargetCount;

	[MemberAttribute(3, 5)]
	public ServerShowGood[] goods = new ServerShowGood[4];
}
public class MSGS2C_MC_COLLECT_EXCHANGE : MSGS2C_MC
{
	public MSGS2C_MC_COLLECT_EXCHANGE() : base(16)
	{
	}
}
