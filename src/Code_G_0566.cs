/// <summary>
/// Reward-quest requests pass 70 to MSGC2LOGIC and store subtypes 1 to 6, one per class.
/// MSGC2S_REWARDQUEST has no parameterless constructor, so each subclass must choose its subtype.
/// Only the refresh request and the auto-update request carry an int.
/// </summary>
public class MSGC2S_REWARDQUEST : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_REWARDQUEST(byte type) : base(70)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_QUERYREWARDQUESTDETAIL : MSGC2S_REWARDQUEST
{
	public MSGC2S_QUERYREWARDQUESTDETAIL() : base(1)
	{
	}
}

public class MSGC2S_REFRESHSTARREWARDQUEST : MSGC2S_REWARDQUEST
{
	/// <summary>
	/// The type starts at 0, and the caller sets it before sending the refresh.
	/// </summary>
	[Member(0)]
	public int nType;

	public MSGC2S_REFRESHSTARREWARDQUEST() : base(2)
	{
		this.nType = 0;
	}
}

public class MSGC2S_QSHELLOUTREWARDQUEST : MSGC2S_REWARDQUEST
{
	public MSGC2S_QSHELLOUTREWARDQUEST() : base(3)
	{
	}
}

public class MSGC2S_ACHIEVEREWARDQUEST : MSGC2S_REWARDQUEST
{
	public MSGC2S_ACHIEVEREWARDQUEST() : base(4)
	{
	}
}

public class MSGC2S_ACHIEVEREWARDTURNTABLE : MSGC2S_REWARDQUEST
{
	public MSGC2S_ACHIEVEREWARDTURNTABLE() : base(5)
	{
	}
}

public class MSGC2S_AUTO_UPDATE_STAR : MSGC2S_REWARDQUEST
{
	[Member(0)]
	public int nState;

	public MSGC2S_AUTO_UPDATE_STAR() : base(6)
	{
		this.nState = 0;
	}
}
