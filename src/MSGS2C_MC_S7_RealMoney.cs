/// <summary>
/// MSGS2C_MC code 52 lists products as SrealMoney2_List entries under one end time. Each entry has
/// a price, limits and a goods array sized 5 in its attribute. Code 53 updates one product's buy
/// count, keyed by productId.
/// </summary>
public class MSGS2C_MC_REALMONEY2_LIST : MSGS2C_MC
{
	public MSGS2C_MC_REALMONEY2_LIST() : base(52)
	{
		num = 0;
		nEndTime = 0u;
	}

	[MemberAttribute(0)]
	public uint nEndTime;

	[MemberAttribute(1, "data")]
	public int num;

	[MemberAttribute(2)]
	public SrealMoney2_List[] data;
}
public class SrealMoney2_List
{
	public SrealMoney2_List()
	{
	}

	[MemberAttribute(0)]
	public int productId;

	[MemberAttribute(1)]
	public float fOrigPrice;

	[MemberAttribute(2)]
	public int maxcount;

	[MemberAttribute(3)]
	public int buycount;

	[MemberAttribute(4, 5)]
	public ServerShowGood[] data;
}
public class MSGS2C_MC_REALMONEY2_UPDATE : MSGS2C_MC
{
	public MSGS2C_MC_REALMONEY2_UPDATE() : base(53)
	{
		productId = 0;
		buycount = 0;
	}

	[MemberAttribute(0)]
	public int productId;

	[MemberAttribute(1)]
	public int buycount;
}
