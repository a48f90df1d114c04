/// <summary>
/// Decompose requests pass 14 to MSGC2LOGIC and store a subtype: 1 for the batch request and 2 for
/// the equipment split.
/// </summary>
public class MSGC2S_DECOMPOSE : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_DECOMPOSE(byte type) : base(14)
	{
		this.msgtype = type;
	}

	public MSGC2S_DECOMPOSE() : this(0)
	{
	}
}

public class MSGC2S_DECOMPOSE_OPT : MSGC2S_DECOMPOSE
{
	[Member(0, "data")]
	public uint num;

	/// <summary>
	/// data is not allocated here, so it stays null until the caller assigns an array.
	/// </summary>
	[Member(1)]
	public uint[] data;

	public MSGC2S_DECOMPOSE_OPT() : base(1)
	{
		this.num = 0U;
	}
}

public class MSGC2S_EQUIP_SPLIT : MSGC2S_DECOMPOSE
{
	[Member(0)]
	public uint nGoodsID;

	public MSGC2S_EQUIP_SPLIT() : base(2)
	{
		this.nGoodsID = 0U;
	}
}
