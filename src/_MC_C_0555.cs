/// <summary>
/// Requests built on MSGC2S_MC, each handing it a fixed value. The two requests with a payload use
/// 16 and 20. The rank query and rank reward requests use 12 to 15 and carry no payload.
/// </summary>
public class MSGC2S_MC_RECHARGEGIVE_GETREWARD : MSGC2S_MC
{
	[Member(0)]
	public int gem;

	public MSGC2S_MC_RECHARGEGIVE_GETREWARD()
		: base(16)
	{
		this.gem = 0;
	}
}

public class MSGC2S_MC_SECKILL_BUY : MSGC2S_MC
{
	//单笔秒杀id
	[Member(0)]
	public int nSysID;

	//购买个数
	[Member(1)]
	public int nBatchCount;

	public MSGC2S_MC_SECKILL_BUY() : base(20)
	{
		// Both the id and the count start at 0 until the caller fills them in.
		this.nSysID = 0;
		this.nBatchCount = 0;
	}
}

/// <summary>
/// The rank requests come in query and reward pairs: 12 and 13 for the recharge rank, and 14 and 15
/// for the cost rank.
/// </summary>
public class MSGC2S_MC_RECHARGERANK_QUESTRANK : MSGC2S_MC
{
	public MSGC2S_MC_RECHARGERANK_QUESTRANK() : base(12)
	{
	}
}

public class MSGC2S_MC_RECHARGERANK_GETREWARD : MSGC2S_MC
{
	public MSGC2S_MC_RECHARGERANK_GETREWARD() : base(13)
	{
	}
}

public class MSGC2S_MC_COSTRANK_QUESTRANK : MSGC2S_MC
{
	public MSGC2S_MC_COSTRANK_QUESTRANK() : base(14)
	{
	}
}

public class MSGC2S_MC_COSTRANK_GETREWARD : MSGC2S_MC
{
	public MSGC2S_MC_COSTRANK_GETREWARD() : base(15)
	{
	}
}
