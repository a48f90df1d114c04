/// <summary>
/// MSGS2C_MC code 33 sends a product's ID, original price, buy limit, bought count, end time and
/// reward goods; code 34 sends only the updated buy count.
/// </summary>
public class MSGS2C_MC_REALMONEYBUY_INFO : MSGS2C_MC
{
	public MSGS2C_MC_REALMONEYBUY_INFO() : base(33)
	{
		productId = 0;
		fOrigPrice = 0f;
		maxcount = 0;
		buycount = 0;
	}

	[MemberAttribute(0)]
	public int productId;

	[MemberAttribute(1)]
	public float fOrigPrice;

	[MemberAttribute(2)]
	public int maxcount;

	[MemberAttribute(3)]
	public int buycount;

	[MemberAttribute(4)]
	public uint nEndTime;

	[MemberAttribute(5, 5)]
	public RechargeGoodI[] rewardgood;
}
public class MSGS2C_MC_REALMONEYBUY_UPDATE : MSGS2C_MC
{
	public MSGS2C_MC_REALMONEYBUY_UPDATE() : base(34)
	{
		buycount = 0;
	}

	[MemberAttribute(0)]
	public int buycount;
}
