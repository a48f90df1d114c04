/// <summary>
/// Begin-party messages under the enumBEGINPARTY_MSG command, each carrying a msgtype byte. The
/// subclasses pass subtypes 1 to 4 for the info, reward, rank-list and red-point messages.
/// MSGS2C_BEGINACT_INFO also lets callers read and change the flag of one listed BeginPartyTarget
/// in place.
/// </summary>
public class MSGS2C_BEGINACT : MSGLOGIC2C
{
	public MSGS2C_BEGINACT() : this(0)
	{
	}

	public MSGS2C_BEGINACT(byte type) : base((byte)EMGametoScenecmd.enumBEGINPARTY_MSG)
	{
		msgtype = type;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_BEGINACT_INFO : MSGS2C_BEGINACT
{
	public MSGS2C_BEGINACT_INFO() : base(1)
	{
		nInfoID = 0;
		nRank = 0;
		nValue = 0;
		num = 0;
	}

	/// <summary>
	/// Scans only the first num entries, so num must not exceed data.Length. Returns the flag of
	/// the first entry whose nListID matches, or 0 when none does, which a caller cannot tell apart
	/// from a stored flag of 0.
	/// </summary>
	public int GetnFlagBynItemID(int nItemID)
	{
		for (int i = 0; i < num; i++)
		{
			if (data[i].nListID == nItemID)
			{
				return data[i].nFlag;
			}
		}
		return 0;
	}

	/// <summary>
	/// Unlike the lookup, it keeps scanning after a hit, so every entry among the first num with
	/// that nListID gets the new flag; with no match nothing changes.
	/// </summary>
	public void UpdatenFlag(int nListID, byte nFlag)
	{
		for (int i = 0; i < num; i++)
		{
			if (data[i].nListID == nListID)
			{
				data[i].nFlag = nFlag;
			}
		}
	}

	[MemberAttribute(0)]
	public int nInfoID;

	[MemberAttribute(1)]
	public int nRank;

	[MemberAttribute(2)]
	public int nValue;

	/// <summary>
	/// Count paired by its attribute with data; both helpers above loop up to this value.
	/// </summary>
	[MemberAttribute(3, "data")]
	public int num;

	[MemberAttribute(4)]
	public BeginPartyTarget[] data;
}
public class BeginPartyTarget
{
	public BeginPartyTarget()
	{
		nListID = 0;
		nFlag = 0;
	}

	[MemberAttribute(0)]
	public int nListID;

	[MemberAttribute(1)]
	public byte nFlag;
}
public class MSGS2C_BEGINACT_REWARD : MSGS2C_BEGINACT
{
	public MSGS2C_BEGINACT_REWARD() : base(2)
	{
		nInfoID = 0;
		nListID = 0;
	}

	[MemberAttribute(0)]
	public int nInfoID;

	[MemberAttribute(1)]
	public int nListID;
}
public class MSGS2C_BEGINACT_RANKINFO : MSGS2C_BEGINACT
{
	public MSGS2C_BEGINACT_RANKINFO() : base(3)
	{
		nInfoID = 0;
		nRank = 0;
		num = 0;
	}

	[MemberAttribute(0)]
	public int nInfoID;

	[MemberAttribute(1)]
	public int nRank;

	[MemberAttribute(2, "data")]
	public int num;

	[MemberAttribute(3)]
	public BeginActRankinfo[] data;
}
public class BeginActRankinfo
{
	public BeginActRankinfo()
	{
		rank = 0;
		roleid = 0u;
		szRoleName = string.Empty;
		value = 0u;
	}

	[MemberAttribute(0)]
	public int rank;

	[MemberAttribute(1)]
	public uint roleid;

	[MemberAttribute(2, 32)]
	public string szRoleName;

	[MemberAttribute(3)]
	public uint value;
}
public class MSGS2C_BEGINACT_REDPOINT : MSGS2C_BEGINACT
{
	public MSGS2C_BEGINACT_REDPOINT() : base(4)
	{
		num = 0;
	}

	[MemberAttribute(1, "data")]
	public int num;

	[MemberAttribute(2)]
	public BeginActRedTipState[] data;
}
public class BeginActRedTipState
{
	[MemberAttribute(0)]
	public int nInfoID;

	[MemberAttribute(1)]
	public byte nState;
}
