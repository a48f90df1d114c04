/// <summary>
/// A MSGS2C_MISC message on subtype SubMSG2C_MISC_COPYROOMFIRST carrying a script ID, three
/// experience amounts and gold and gem costs, all zeroed by the constructor.
/// </summary>
public class MSGS2C_MISC_EXPROOMBOX : MSGS2C_MISC
{
	public MSGS2C_MISC_EXPROOMBOX() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_COPYROOMFIRST)
	{
		scriptid = 0;
		freeexp = 0;
		goldexp = 0;
		gemexp = 0;
		costgold = 0;
		costgem = 0;
	}

	[MemberAttribute(0)]
	public int scriptid;

	[MemberAttribute(1)]
	public int freeexp;

	[MemberAttribute(2)]
	public int goldexp;

	[MemberAttribute(3)]
	public int gemexp;

	[MemberAttribute(4)]
	public int costgold;

	[MemberAttribute(5)]
	public int costgem;
}
