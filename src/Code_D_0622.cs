/// <summary>
/// Express requests each hand MSGC2S_EXPRESS a fixed value from 6 to 12, one value per class. Only
/// the speed-up, robbery and player-info requests carry a payload, which is a single unsigned type
/// or id.
/// </summary>
public class MSGC2S_EXPRESS_CALL_ANGEL : MSGC2S_EXPRESS
{
	
	public MSGC2S_EXPRESS_CALL_ANGEL()
		:base(6)
	{
	}
}

public class MSGC2S_EXPRESS_START : MSGC2S_EXPRESS
{
	
	public MSGC2S_EXPRESS_START()
		:base(7)
	{
	}
}

public class MSGC2S_EXPRESS_SPEEDUP : MSGC2S_EXPRESS
{


	[Member(0)]
	public uint type;

	public MSGC2S_EXPRESS_SPEEDUP()
		:base(8)
	{
		// type is unsigned, and it starts at 0 until the caller sets the speed-up type.
		type = 0;
	}
}

public class MSGC2S_EXPRESS_ROBBERY : MSGC2S_EXPRESS
{
	//目标pllayer
	[Member(0)]
	public uint nTargetPlayerID;

	public MSGC2S_EXPRESS_ROBBERY()
		:base(9)
	{
		// The target id starts at 0, and the caller fills it in before sending.
		nTargetPlayerID = 0;
	}
}

public class MSGC2S_EXPRESS_CLEAR_ROBBERY_CD : MSGC2S_EXPRESS
{
	public MSGC2S_EXPRESS_CLEAR_ROBBERY_CD()
		:base(10)
	{
	}
}

public class MSGC2S_EXPRESS_WAR_END : MSGC2S_EXPRESS
{
	public MSGC2S_EXPRESS_WAR_END()
		:base(11)
	{
	}
}

public class MSGC2S_EXPRESS_GETPLAYERINFO : MSGC2S_EXPRESS
{
	[Member(0)]
	public uint nPlayerID;

	public MSGC2S_EXPRESS_GETPLAYERINFO() : base(12)
	{
		this.nPlayerID = 0U;
	}
}
