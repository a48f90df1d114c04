/// <summary>
/// Code 54 lists ServerTimingWelfare entries, each a type with goods sized 5 in its attribute. Code
/// 55 carries one type and derives from MSGC2S_MC rather than MSGS2C_MC.
/// </summary>
public class MSGS2C_MC_REFRESH_GETACTIVITY : MSGS2C_MC
{
	public MSGS2C_MC_REFRESH_GETACTIVITY() : base(54)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public ServerTimingWelfare[] data;
}
public class ServerTimingWelfare
{
	public ServerTimingWelfare()
	{
	}

	[MemberAttribute(0)]
	public int type;

	[MemberAttribute(1, 5)]
	public ServerShowGood[] data;
}
public class MSGS2C_MC_GETACTIVITY : MSGC2S_MC
{
	public MSGS2C_MC_GETACTIVITY() : base(55)
	{
		type = 0;
	}

	[MemberAttribute(0)]
	public int type;
}
