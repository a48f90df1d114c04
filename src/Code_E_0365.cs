/// <summary>
/// Inlay requests pass 15 to MSGC2LOGIC and store subtype 1, 2 or 3. All three carry an equipment
/// id and a byte hole position. The first adds a stone id and the third adds a target id.
/// </summary>
public class MSGC2S_INLAY : MSGC2LOGIC
{
	[Member(0)]
	public byte msgtype;

	public MSGC2S_INLAY() : this(0)
	{
	}

	public MSGC2S_INLAY(byte type) : base(15)
	{
		this.msgtype = type;
	}
}

public class MSGC2S_INLAYSTONE : MSGC2S_INLAY
{
	[Member(0)]
	public uint nEquipID;

	[Member(1)]
	public uint nStoneID;

	/// <summary>
	/// The hole position is a byte, which limits it to the range 0 to 255.
	/// </summary>
	[Member(2)]
	public byte nHolePos;

	public MSGC2S_INLAYSTONE() : base(1)
	{
		this.nEquipID = 0U;
		this.nStoneID = 0U;
		this.nHolePos = 0;
	}
}

public class MSGC2S_EXTIRSTONE : MSGC2S_INLAY
{
	[Member(0)]
	public uint nEquipID;

	[Member(1)]
	public byte nHolePos;

	public MSGC2S_EXTIRSTONE() : base(2)
	{
		this.nEquipID = 0U;
		this.nHolePos = 0;
	}
}

public class MSGC2S_UPGRADESTONE : MSGC2S_INLAY
{
	[Member(0)]
	public uint nEquipID;

	[Member(1)]
	public byte nHolePos;

	[Member(2)]
	public uint nTargetID;

	/// <summary>
	/// nTargetID is not assigned here and keeps its default of 0.
	/// </summary>
	public MSGC2S_UPGRADESTONE() : base(3)
	{
		this.nEquipID = 0U;
		this.nHolePos = 0;
	}
}
