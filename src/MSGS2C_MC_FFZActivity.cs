/// <summary>
/// MSGS2C_MC messages for FFZ. Code 56 lists RollServerGoods, and code 57 lists RollServerAward
/// entries along with a start and end time. Code 58 returns RollServerCards, each with a position,
/// and code 59 reports card and count figures with a buy cost. Each list pairs an int count with
/// its array through the count's attribute.
/// </summary>
public class MSGS2C_MC_FFZ_RECEIVE : MSGS2C_MC
{
	public MSGS2C_MC_FFZ_RECEIVE() : base(58)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public RollServerCards[] data;
}
public class RollServerCards
{
	public RollServerCards()
	{
	}

	[MemberAttribute(0)]
	public int position;

	[MemberAttribute(1)]
	public uint nGoodsIndex;

	[MemberAttribute(2)]
	public int nGoodsCount;
}
public class MSGS2C_MC_FFZ_COUNT : MSGS2C_MC
{
	public MSGS2C_MC_FFZ_COUNT() : base(59)
	{
		nCardNum = 0;
		nMaxCount = 0;
		nCurCount = 0;
		nCanBuyCount = 0;
		nBuyCost = 0;
	}

	[MemberAttribute(0)]
	public int nCardNum;

	[MemberAttribute(1)]
	public int nMaxCount;

	[MemberAttribute(2)]
	public int nCurCount;

	[MemberAttribute(3)]
	public int nCanBuyCount;

	[MemberAttribute(4)]
	public int nBuyCost;
}
public class MSGS2C_MC__FFZ_GOODS_SHOW : MSGS2C_MC
{
	public MSGS2C_MC__FFZ_GOODS_SHOW() : base(56)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public RollServerGoods[] data;
}
public class RollServerGoods
{
	public RollServerGoods()
	{
	}

	[MemberAttribute(0)]
	public uint nGoodsIndex;

	[MemberAttribute(1)]
	public int nGoodsCount;
}
public class MSGS2C_MC__FFZ_CUMU_REWARD : MSGS2C_MC
{
	public MSGS2C_MC__FFZ_CUMU_REWARD() : base(57)
	{
		num = 0;
		nStartTime = 0u;
		nEndTime = 0u;
	}

	/// <summary>
	/// The count comes first at index 0, with the two times placed between it and the data array it
	/// names.
	/// </summary>
	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public uint nStartTime;

	[MemberAttribute(2)]
	public uint nEndTime;

	[MemberAttribute(3)]
	public RollServerAward[] data;
}
public class RollServerAward
{
	public RollServerAward()
	{
	}

	[MemberAttribute(0)]
	public int nCount;

	[MemberAttribute(1)]
	public uint nGoodsIndex;

	[MemberAttribute(2)]
	public int nGoodsCount;

	[MemberAttribute(3)]
	public byte ucIsGet;
}
