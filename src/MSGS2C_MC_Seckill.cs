/// <summary>
/// MSGS2C_MC seckill messages. Code 35 lists SeckillMallGoods with start, end and refresh times.
/// Code 36 updates one item's server-wide remaining count and code 37 its per-player remaining
/// count, both keyed by nSysID.
/// </summary>
public class MSGS2C_MC_SECKILL_LIST : MSGS2C_MC
{
	public MSGS2C_MC_SECKILL_LIST() : base(35)
	{
		num = 0;
		nStartTime = 0u;
		nEndTime = 0u;
		nRefreshTime = 0u;
	}

	[MemberAttribute(0)]
	public uint nStartTime;

	[MemberAttribute(1)]
	public uint nEndTime;

	[MemberAttribute(2)]
	public uint nRefreshTime;

	[MemberAttribute(3, "data")]
	public int num;

	[MemberAttribute(4)]
	public SeckillMallGoods[] data;
}
/// <summary>
/// Each item carries a per-player and a server-wide remaining count, level and VIP limits, and an
/// original and current price in the type given by nPriceType.
/// </summary>
public class SeckillMallGoods
{
	public SeckillMallGoods()
	{
	}

	[MemberAttribute(0)]
	public int nSysID;

	[MemberAttribute(1)]
	public uint nGoodsIndex;

	[MemberAttribute(2)]
	public uint nGoodsCount;

	[MemberAttribute(3)]
	public int nPlayerRemainCount;

	[MemberAttribute(4)]
	public int nServerRemainCount;

	[MemberAttribute(5)]
	public int nLevelLimit;

	[MemberAttribute(6)]
	public int nVipLimit;

	[MemberAttribute(7)]
	public int nPriceType;

	[MemberAttribute(8)]
	public int nOrigPrice;

	[MemberAttribute(9)]
	public int nNowPrice;
}
public class MSGS2C_MC_SECKILL_UPDATE : MSGS2C_MC
{
	public MSGS2C_MC_SECKILL_UPDATE() : base(36)
	{
		nSysID = 0;
		nServerRemainCount = 0;
	}

	[MemberAttribute(0)]
	public int nSysID;

	[MemberAttribute(1)]
	public int nServerRemainCount;
}
public class MSGS2C_MC_SECKILL_BUYRETURN : MSGS2C_MC
{
	public MSGS2C_MC_SECKILL_BUYRETURN() : base(37)
	{
		nSysID = 0;
		nPlayerRemainCount = 0;
	}

	[MemberAttribute(0)]
	public int nSysID;

	[MemberAttribute(1)]
	public int nPlayerRemainCount;
}
