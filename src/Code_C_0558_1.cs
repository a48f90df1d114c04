/// <summary>
/// Team requests: each class passes a subtype byte to MSGC2S_TEAM, which passes 3 to MSGC2LOGIC and
/// stores the subtype in byType. The subtypes run from 1 to 14, and each value is used by exactly
/// one class. Payload fields follow in Member order. MSGC2S_TEAM has no parameterless constructor,
/// so every subclass must choose its subtype. The create, target-type and invite requests share the
/// same rectype field and level range.
/// </summary>
public class MSGC2S_TEAM : MSGC2LOGIC
{
	[Member(0)]
	public byte byType;

	/// <summary>
	/// This is the only constructor, so a subclass that supplies no subtype will not compile.
	/// </summary>
	public MSGC2S_TEAM(byte type) : base(3)
	{
		this.byType = type;
	}
}

public class MSGC2S_CREATETEAM : MSGC2S_TEAM
{
	/// <summary>
	/// Subclass fields restart their Member numbering at 0, while byType is declared in the base
	/// class.
	/// </summary>
	[Member(0)]
	public int rectype;

	[Member(1)]
	public uint minlevel;

	[Member(2)]
	public uint maxlevel;

	public MSGC2S_CREATETEAM() : base(1)
	{
		this.rectype = 0;
		this.minlevel = 0U;
		this.maxlevel = 0U;
	}
}

public class MSGC2S_SETTARGETTYPE : MSGC2S_TEAM
{
	[Member(0)]
	public int rectype;

	[Member(1)]
	public uint minlevel;

	[Member(2)]
	public uint maxlevel;

	public MSGC2S_SETTARGETTYPE() : base(2)
	{
		this.rectype = 0;
		this.minlevel = 0U;
		this.maxlevel = 0U;
	}
}

public class MSGC2S_LEAVETEAM : MSGC2S_TEAM
{
	/// <summary>
	/// This request has no payload, so the subtype 3 alone tells it apart from the other team
	/// requests.
	/// </summary>
	public MSGC2S_LEAVETEAM() : base(3)
	{
	}
}

public class MSGC2S_KICKFROMTEAM : MSGC2S_TEAM
{
	[Member(0)]
	public uint dwUserID;

	public MSGC2S_KICKFROMTEAM() : base(4)
	{
		this.dwUserID = 0U;
	}
}

public class MSGC2S_INVITE2TEAM : MSGC2S_TEAM
{
	[Member(0)]
	public int rectype;

	[Member(1)]
	public uint minlevel;

	[Member(2)]
	public uint maxlevel;

	/// <summary>
	/// szName starts as an empty string rather than null. Its Member attribute carries 32 as a
	/// second argument, the same value used on szName in the join request.
	/// </summary>
	[Member(3, 32)]
	public string szName;

	public MSGC2S_INVITE2TEAM() : base(5)
	{
		this.rectype = 0;
		this.minlevel = 0U;
		this.maxlevel = 0U;
		this.szName = string.Empty;
	}
}

public class MSGC2S_ANSWERINVITE2TEAM : MSGC2S_TEAM
{
	[Member(0)]
	public uint dwTeamID;

	[Member(1)]
	public uint dwReqUserID;

	public MSGC2S_ANSWERINVITE2TEAM() : base(6)
	{
		this.dwTeamID = 0U;
		this.dwReqUserID = 0U;
	}
}

public class MSGC2S_REQUESTJOINTEAM : MSGC2S_TEAM
{
	[Member(0)]
	public uint dwBeReqUserID;

	[Member(1, 32)]
	public string szName;

	public MSGC2S_REQUESTJOINTEAM() : base(7)
	{
		this.dwBeReqUserID = 0U;
		this.szName = string.Empty;
	}
}

public class MSGC2S_ANSWERREQUESTJOINTEAM : MSGC2S_TEAM
{
	/// <summary>
	/// The agreement is sent as a byte rather than a bool and starts at 0.
	/// </summary>
	[Member(0)]
	public byte bAgreed;

	[Member(1)]
	public uint dwReqUserID;

	public MSGC2S_ANSWERREQUESTJOINTEAM() : base(8)
	{
		this.bAgreed = 0;
		this.dwReqUserID = 0U;
	}
}

public class MSGC2S_CHANGELEADER : MSGC2S_TEAM
{
	[Member(0)]
	public uint dwUserID;

	public MSGC2S_CHANGELEADER() : base(9)
	{
		this.dwUserID = 0U;
	}
}

public class MSGC2S_TEAMRECQUEST : MSGC2S_TEAM
{
	public MSGC2S_TEAMRECQUEST() : base(10)
	{
	}
}

public class MSGC2S_TEAMRECCHATNOTIFY : MSGC2S_TEAM
{
	public MSGC2S_TEAMRECCHATNOTIFY() : base(11)
	{
	}
}

public class MSGC2S_TEAMRECMATCH : MSGC2S_TEAM
{
	[Member(0)]
	public int rectype;

	public MSGC2S_TEAMRECMATCH() : base(12)
	{
		this.rectype = 0;
	}
}

public class MSGC2S_AUTOAGREEJOINTEAM : MSGC2S_TEAM
{
	public MSGC2S_AUTOAGREEJOINTEAM() : base(13)
	{
	}
}

public class MSGC2S_TEAMHURRYUP : MSGC2S_TEAM
{
	public MSGC2S_TEAMHURRYUP() : base(14)
	{
	}
}
