/// <summary>
/// A MSGS2C_MISC message carrying an ID, end and time values, and an isget byte. Its five goods
/// index and count slots are allocated to match their attributes.
/// </summary>
public class MSGS2C_MISC_FIRSTREWARDINFO : MSGS2C_MISC
{
	public MSGS2C_MISC_FIRSTREWARDINFO() : base((byte)MSG2C_MISC_TYPE.SubMISC_Newserver_Acitvity_Information)
	{
		id = 0;
		end = 0;
		time = 0;
	}

	[MemberAttribute(0)]
	public int id;

	[MemberAttribute(1)]
	public int end;

	[MemberAttribute(2)]
	public int time;

	[MemberAttribute(3, 5)]
	public int[] goodsindex = new int[5];

	[MemberAttribute(4, 5)]
	public int[] goodscount = new int[5];

	[MemberAttribute(5)]
	public byte isget;
}
