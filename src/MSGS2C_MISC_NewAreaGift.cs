/// <summary>
/// Three MSGS2C_MISC messages: an info list pairing a count with NewAreaGiftInfo day and state
/// entries, a return carrying one day and state, and an unlock-day message with one int. The return
/// repeats the fields of a single NewAreaGiftInfo.
/// </summary>
public class MSGS2C_MISC_NEWAREAGIFT_INFO : MSGS2C_MISC
{
	public MSGS2C_MISC_NEWAREAGIFT_INFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_ACITVITY_INFO)
	{
		num = 0;
	}

	[MemberAttribute(0, "newAreaInfo")]
	public int num;

	[MemberAttribute(1)]
	public NewAreaGiftInfo[] newAreaInfo;
}
public class NewAreaGiftInfo
{
	public NewAreaGiftInfo()
	{
		dayid = 0;
		state = 0;
	}

	[MemberAttribute(0)]
	public int dayid;

	[MemberAttribute(1)]
	public int state;
}
public class MSGS2C_MISC_NEWAREAGIFT_RETURN : MSGS2C_MISC
{
	public MSGS2C_MISC_NEWAREAGIFT_RETURN() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_GIFT_RETURN)
	{
		dayid = 0;
		state = 0;
	}

	[MemberAttribute(0)]
	public int dayid;

	[MemberAttribute(1)]
	public int state;
}
public class MSGS2C_NEWAREAGIFT_UNLOCKDAY : MSGS2C_MISC
{
	public MSGS2C_NEWAREAGIFT_UNLOCKDAY() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_NEW_AREA_GIFT_LOCKDAY)
	{
		nDayNewArea = 0;
	}

	[MemberAttribute(0)]
	public int nDayNewArea;
}
