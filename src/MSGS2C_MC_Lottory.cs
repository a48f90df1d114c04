/// <summary>
/// MSGS2C_MC lottery messages with codes 27 to 30. They are the full info with cost, luck values
/// and a counted ServerShowGood list; a draw result; a record list of Qm_lotteryLOG rows; and one
/// added record. The record row and the add message share the same three fields in the same order.
/// </summary>
public class MSGS2C_MC_LOTTERY_ALLINFO : MSGS2C_MC
{
	public MSGS2C_MC_LOTTERY_ALLINFO() : base(27)
	{
		nStartTime = 0;
		nEndTime = 0;
		nCostType = 0;
		nCostValue = 0;
		nPerLucky = 0;
		nCurLucky = 0;
		nMaxLucky = 0u;
		nSpeIndex = 0u;
		nSpeCount = 0;
		num = 0;
	}

	[MemberAttribute(0)]
	public int nStartTime;

	[MemberAttribute(1)]
	public int nEndTime;

	[MemberAttribute(2)]
	public int nCostType;

	[MemberAttribute(3)]
	public int nCostValue;

	[MemberAttribute(4)]
	public int nPerLucky;

	[MemberAttribute(5)]
	public int nCurLucky;

	[MemberAttribute(6)]
	public uint nMaxLucky;

	[MemberAttribute(7)]
	public uint nSpeIndex;

	[MemberAttribute(8)]
	public int nSpeCount;

	/// <summary>
	/// Count of data entries, named in its attribute.
	/// </summary>
	[MemberAttribute(9, "data")]
	public int num;

	[MemberAttribute(10)]
	public ServerShowGood[] data;
}
public class MSGS2C_MC_LOTTERY_RESULT : MSGS2C_MC
{
	public MSGS2C_MC_LOTTERY_RESULT() : base(28)
	{
		nGoodsIndex = 0;
		nGoodsNum = 0;
		nSpeReward = 0;
		nLucky = 0;
	}

	[MemberAttribute(0)]
	public int nGoodsIndex;

	[MemberAttribute(1)]
	public int nGoodsNum;

	[MemberAttribute(2)]
	public int nSpeReward;

	[MemberAttribute(3)]
	public int nLucky;
}
public class MSGS2C_MC_LOTTERY_RECORDLIST : MSGS2C_MC
{
	public MSGS2C_MC_LOTTERY_RECORDLIST() : base(29)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public Qm_lotteryLOG[] data;
}
public class Qm_lotteryLOG
{
	public Qm_lotteryLOG()
	{
	}

	/// <summary>
	/// Role name string, sized 32 in its attribute.
	/// </summary>
	[MemberAttribute(0, 32)]
	public string rolename;

	[MemberAttribute(1)]
	public uint goodsindex;

	[MemberAttribute(2)]
	public uint goodscount;
}
public class MSGS2C_MC_LOTTERY_ADD : MSGS2C_MC
{
	/// <summary>
	/// The constructor sets rolename and goodsindex but not goodscount, which starts at 0 as an int
	/// field left unset.
	/// </summary>
	public MSGS2C_MC_LOTTERY_ADD() : base(30)
	{
		rolename = string.Empty;
		goodsindex = 0u;
	}

	[MemberAttribute(0, 32)]
	public string rolename;

	[MemberAttribute(1)]
	public uint goodsindex;

	[MemberAttribute(2)]
	public uint goodscount;
}
