/// <summary>
/// Two MSGS2C_MC messages, both built with code 7: one carries a counted int array and the other a
/// single status int.
/// </summary>
public class MSGS2C_MC_LEVELFUND_RWDLIST : MSGS2C_MC
{
	public MSGS2C_MC_LEVELFUND_RWDLIST() : base(7)
	{
		num = 0;
	}

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public int[] data;
}
public class MSGS2C_MC_FSTRECHARGE_STATUS : MSGS2C_MC
{
	public MSGS2C_MC_FSTRECHARGE_STATUS() : base(7)
	{
		status = 0;
	}

	[MemberAttribute(0)]
	public int status;
}
