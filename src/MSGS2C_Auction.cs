/// <summary>
/// Auction replies from server to client. MSGS2C_AUCTION uses the enumAUCTION command code and
/// carries a msgtype byte. Each subclass passes its own AUCTION subtype through the base
/// constructor and adds fields numbered by MemberAttribute indices. List messages pair an int count
/// with a raw byte array or a typed array. AuctionInfo, OtherSellInfo and OtherSellPriceInfo are
/// plain holders without attributes.
/// </summary>
public class MSGS2C_AUCTION : MSGLOGIC2C
{
	/// <summary>
	/// The parameterless constructor delegates with subtype 0, while subclasses pass their own
	/// AUCTION value.
	/// </summary>
	public MSGS2C_AUCTION() : this(0)
	{
	}

	public MSGS2C_AUCTION(byte type) : base((byte)EMGametoScenecmd.enumAUCTION)
	{
		msgtype = type;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_AUCTIONADDLIST : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONADDLIST() : base((byte)AUCTION.SC_AUCTIONADDLIST)
	{
		nType = 0;
		nClear = 0;
		num = 0;
	}

	[MemberAttribute(0)]
	public int nType;

	[MemberAttribute(1)]
	public int nClear;

	/// <summary>
	/// The attribute's second argument names data, which pairs this count with the byte array that
	/// follows it.
	/// </summary>
	[MemberAttribute(2, "data")]
	public int num;

	[MemberAttribute(3)]
	public byte[] data;
}
public class AuctionInfo
{
	public AuctionInfo()
	{
	}

	/// <summary>
	/// Derives a per-unit price from the total by integer division, so a TagMaxPrice of 1000 over a
	/// goods Amount of 3 gives 333 and drops the remainder; goods must be set before this is read.
	/// </summary>
	public int unitPrice
	{
		get
		{
			return TagMaxPrice / goods.Amount;
		}
	}

	public uint dwAuctionID;

	public int TagMaxPrice;

	public uint lefttime;

	public uint strSellerId;

	public Goods goods;
}
public class OtherSellInfo
{
	public OtherSellInfo()
	{
	}

	public int TagMaxPrice;

	public Goods goods;
}
public class OtherSellPriceInfo
{
	public OtherSellPriceInfo()
	{
	}

	public uint nGoodeIndex;

	public byte ucUnitPirceType;

	public float fUnitPrice;
}
public class MSGS2C_AUCTIONCOMPLETE : MSGS2C_AUCTION
{
	/// <summary>
	/// The constructor is private, so code outside this class cannot create this message with new.
	/// </summary>
	private MSGS2C_AUCTIONCOMPLETE() : base((byte)AUCTION.SC_AUCTIONCOMPLETE)
	{
		AuctionID = 0u;
		nType = 0;
	}

	[MemberAttribute(0)]
	public uint AuctionID;

	[MemberAttribute(1)]
	public int nType;
}
public class MSGS2C_AUCTIONPERSONALLIST : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONPERSONALLIST() : base((byte)AUCTION.SC_AUCTIONPERSONALLIST)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public byte[] data;
}
public class MSGS2C_AUCTIONLOG : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONLOG() : base((byte)AUCTION.SC_AUCTIONLOG)
	{
		nType = 0;
		num = 0;
	}

	[MemberAttribute(0)]
	public int nType;

	[MemberAttribute(1, "data")]
	public int num;

	[MemberAttribute(2)]
	public AuctionLogInfo[] data;
}
public class AuctionLogInfo
{
	public AuctionLogInfo()
	{
	}

	[MemberAttribute(0)]
	public int nGoodIndex;

	[MemberAttribute(1)]
	public int nGoodCount;

	[MemberAttribute(2)]
	public int nCoinNum;

	[MemberAttribute(3)]
	public uint nLogTime;

	[MemberAttribute(4)]
	public uint nTax;
}
public class MSGS2C_AUCTIONRET : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONRET() : base((byte)AUCTION.SC_AUCTIONRET)
	{
	}
}
public class MSGS2C_AUCTIONPERSONALCOUNT : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONPERSONALCOUNT() : base((byte)AUCTION.SC_AUCTIONPERSONALCOUNT)
	{
		num = 0;
	}

	[MemberAttribute(0)]
	public int num;
}
public class MSGS2C_AUCTIONREFERLIST : MSGS2C_AUCTION
{
	public MSGS2C_AUCTIONREFERLIST() : base((byte)AUCTION.SC_AUCTIONREFERLIST)
	{
		nGoodeIndex = 0u;
		ucUnitPirceType = 0;
		fUnitPrice = 0f;
		num = 0;
	}

	[MemberAttribute(0)]
	public uint nGoodeIndex;

	[MemberAttribute(1)]
	public byte ucUnitPirceType;

	[MemberAttribute(2)]
	public float fUnitPrice;

	[MemberAttribute(3, "data")]
	public int num;

	[MemberAttribute(4)]
	public byte[] data;
}
