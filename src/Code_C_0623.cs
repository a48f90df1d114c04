/// <summary>
/// Title requests pass 66 to MSGC2LOGIC and store a subtype: 1 for the set-default request and 2
/// for the set-show request.
/// </summary>
public class MSGC2S_TITLE : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_TITLE(byte type) : base(66)
	{
		this.msgtype = type;
	}

	public MSGC2S_TITLE() : this(0)
	{
	}
}

public class MSGC2S_TITLE_SETDEFAULT : MSGC2S_TITLE
{
	[Member(0)]
	public int nTitleID;

	public MSGC2S_TITLE_SETDEFAULT() : base(1)
	{
		this.nTitleID = 0;
	}
}

public class MSGC2S_TITLE_SETSHOW : MSGC2S_TITLE
{
	/// <summary>
	/// Unlike the set-default request, this title id is unsigned.
	/// </summary>
	[Member(0)]
	public uint nTitleID;

	public MSGC2S_TITLE_SETSHOW() : base(2)
	{
		this.nTitleID = 0U;
	}
}
