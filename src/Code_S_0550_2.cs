/// <summary>
/// Copy-room requests pass 74 to MSGC2LOGIC and store a subtype in msgtype. The parameterless
/// constructor stores 0. The subclasses use the values 1 to 10 and 12, each once, and no class here
/// uses 11. Several requests carry a single int index. The first raids request adds a decompose
/// byte, and the subtype-12 raids request uses its own nCopyRoomIndex and nSpecialNum fields.
/// </summary>
public class MSGC2S_COPYROOM : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_COPYROOM(byte type) : base(74)
	{
		this.msgtype = type;
	}

	public MSGC2S_COPYROOM() : this(0)
	{
	}
}

public class MSGC2S_COPYROOM_ENTER : MSGC2S_COPYROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_COPYROOM_ENTER() : base(1)
	{
		this.index = 0;
	}
}

public class MSGC2S_COPYROOM_BUY_STRENGTH : MSGC2S_COPYROOM
{
	public MSGC2S_COPYROOM_BUY_STRENGTH() : base(2)
	{
	}
}

public class MSGC2S_COPYROOM_REENTER : MSGC2S_COPYROOM
{
	public MSGC2S_COPYROOM_REENTER() : base(3)
	{
	}
}

public class MSGC2S_COPYROOM_RAIDS : MSGC2S_COPYROOM
{
	[Member(0)]
	public int index;

	/// <summary>
	/// decompose is a byte and starts at 0.
	/// </summary>
	[Member(1)]
	public byte decompose;

	public MSGC2S_COPYROOM_RAIDS() : base(4)
	{
		this.index = 0;
		this.decompose = 0;
	}
}

public class MSGC2S_COPYROOM_GETFASTRECORD : MSGC2S_COPYROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_COPYROOM_GETFASTRECORD() : base(5)
	{
		this.index = 0;
	}
}

public class MSGC2S_COPYROOM_RAIDS_NEW : MSGC2S_COPYROOM
{
	[Member(0)]
	public int nCopyRoomIndex;

	[Member(1)]
	public int nSpecialNum;

	/// <summary>
	/// Subtype 12 is declared here between 5 and 6, so the subtype values do not follow declaration
	/// order.
	/// </summary>
	public MSGC2S_COPYROOM_RAIDS_NEW() : base(12)
	{
		this.nCopyRoomIndex = 0;
		this.nSpecialNum = 0;
	}
}

public class MSGC2S_COPYROOM_RUNSKILLSCRIPT : MSGC2S_COPYROOM
{
	/// <summary>
	/// pos starts at 0 until the caller sets it.
	/// </summary>
	[Member(0)]
	public int pos;

	public MSGC2S_COPYROOM_RUNSKILLSCRIPT() : base(6)
	{
		this.pos = 0;
	}
}

public class MSGC2S_COPYROOM_BUYGOLDROOMCOUNT : MSGC2S_COPYROOM
{
	public MSGC2S_COPYROOM_BUYGOLDROOMCOUNT() : base(7)
	{
	}
}

public class MSGC2S_COPYROOM_VIPBUYCOUNT : MSGC2S_COPYROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_COPYROOM_VIPBUYCOUNT() : base(8)
	{
		this.index = 0;
	}
}

public class MSGC2S_COPYROOM_CLEARCOOLDOWN : MSGC2S_COPYROOM
{
	[Member(0)]
	public int index;

	public MSGC2S_COPYROOM_CLEARCOOLDOWN() : base(9)
	{
		this.index = 0;
	}
}

public class MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT : MSGC2S_COPYROOM
{
	[Member(0)]
	public int type;

	public MSGC2S_COPYROOM_RUN_BLOODWAR_SCRIPT() : base(10)
	{
		this.type = 0;
	}
}
