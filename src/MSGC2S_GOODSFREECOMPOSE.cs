/// <summary>
/// Goods compose request that passes 61 to MSGC2S_BASEMSG and carries a list id, a target count and
/// a five-slot array of goods ids.
/// </summary>
public class MSGC2S_GOODSFREECOMPOSE : MSGC2S_BASEMSG
{
	[Member(0)]
	public uint listid;

	[Member(1)]
	public uint targetnum;

	[Member(2, 5)]
	public uint[] goodsid;

	public MSGC2S_GOODSFREECOMPOSE() : base(61)
	{
		this.listid = 0U;
		this.targetnum = 0U;
		this.goodsid = new uint[5];
	}

	/// <summary>
	/// Zeroes each of the five slots in place, so the array allocated in the constructor is reused.
	/// </summary>
	public void Clear()
	{
		this.listid = 0U;
		this.targetnum = 0U;
		this.goodsid[0] = 0U;
		this.goodsid[1] = 0U;
		this.goodsid[2] = 0U;
		this.goodsid[3] = 0U;
		this.goodsid[4] = 0U;
	}
}
