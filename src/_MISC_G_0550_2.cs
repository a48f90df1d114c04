/// <summary>
/// Misc requests that each fix their own subtype: 11, 12, 16, 17, 18, 21, 66, 67, 68, 70, 76, 77
/// and 89. Declaration order does not follow subtype order, so look up a request by its value. Most
/// carry no payload. The goods-drop, fashion, teleport-type and daily-reward requests carry a
/// single id, index or type. The foundry request carries a result item id, a count and an array of
/// equipment ids.
/// </summary>
public class MSGC2S_MISC_GOODSDROP : MSGC2S_MISC
{
	[Member(0)]
	public uint nGoodsID;

	public MSGC2S_MISC_GOODSDROP() : base(11)
	{
		this.nGoodsID = 0U;
	}
}

public class MSGC2S_MISC_GOHOMECITY : MSGC2S_MISC
{
	public MSGC2S_MISC_GOHOMECITY() : base(12)
	{
	}
}

public class MSGC2S_MISC_REFRESHCONVOY : MSGC2S_MISC
{
	public MSGC2S_MISC_REFRESHCONVOY() : base(16)
	{
	}
}

public class MSGC2S_MISC_FASHION_REBUY : MSGC2S_MISC
{
	/// <summary>
	/// Unlike the unsigned goods id in the drop request, nGoodID is a signed int.
	/// </summary>
	[Member(0)]
	public int nGoodID;

	public MSGC2S_MISC_FASHION_REBUY() : base(21)
	{
		this.nGoodID = 0;
	}
}

public class MSGC2S_MISC_WORLDTREEWARRESULT : MSGC2S_MISC
{
	public MSGC2S_MISC_WORLDTREEWARRESULT() : base(17)
	{
	}
}

public class MSGC2S_MISC_CHUANSONG : MSGC2S_MISC
{
	[Member(0)]
	public int type;

	public MSGC2S_MISC_CHUANSONG() : base(18)
	{
		this.type = 0;
	}
}

public class MSGC2S_MISC_OCCSTAGE_STEP : MSGC2S_MISC
{
	public MSGC2S_MISC_OCCSTAGE_STEP() : base(66)
	{
	}
}

public class MSGC2S_MISC_OCCSTAGE_UP : MSGC2S_MISC
{
	public MSGC2S_MISC_OCCSTAGE_UP() : base(67)
	{
	}
}

public class MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE : MSGC2S_MISC
{
	public MSGC2S_MISC_FIVEOCCSTAGE_ACTIVE() : base(89)
	{
	}
}

public class MSGC2S_MISC_FBDAILYREWARD : MSGC2S_MISC
{
	[Member(0)]
	public int nRoomIndex;

	public MSGC2S_MISC_FBDAILYREWARD() : base(68)
	{
		this.nRoomIndex = 0;
	}
}

public class MSGC2S_MISC_STARTSERVERDAY : MSGC2S_MISC
{
	public MSGC2S_MISC_STARTSERVERDAY() : base(70)
	{
	}
}

public class MSGC2S_MISC_EQUIP_FOUNDRY : MSGC2S_MISC
{
	[Member(0)]
	public uint resultItemID;

	[Member(1)]
	public uint num;

	/// <summary>
	/// nEquipID is not allocated here and stays null until the caller assigns an array. Unlike num
	/// in the decompose request, this num has no Member argument that names the array.
	/// </summary>
	[Member(2)]
	public uint[] nEquipID;

	public MSGC2S_MISC_EQUIP_FOUNDRY() : base(76)
	{
		this.resultItemID = 0U;
		this.num = 0U;
	}
}

public class MSGC2S_MISC_OCCSTAGE_CONSTELLATION : MSGC2S_MISC
{
	public MSGC2S_MISC_OCCSTAGE_CONSTELLATION() : base(77)
	{
	}
}
