/// <summary>
/// A MSGS2C_BASEMSG message on MSGPARAM.BASEMSG_SCRIPT_SET_AUTOATTACK carrying one action int.
/// </summary>
public class MSGS2C_PLAYER_AUTOATTACK : MSGS2C_BASEMSG
{
	public MSGS2C_PLAYER_AUTOATTACK() : base(MSGPARAM.BASEMSG_SCRIPT_SET_AUTOATTACK)
	{
		action = 0;
	}

	[MemberAttribute(0)]
	public int action;
}
