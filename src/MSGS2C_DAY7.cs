/// <summary>
/// DAY7 messages under enumHYPERACTIVITY, each subclass passing a msgtype from 1 to 6 to
/// MSGS2C_DAY7. MSGS2C_DAY7_LIST gives a day's state plus its targets as TodayTarget records. The
/// reward, notify, update and unlock-day messages carry a day and target ID or a single value.
/// MSGS2C_DAY7_REWARDDAYLIST holds a fixed seven-slot array.
/// </summary>
public class MSGS2C_DAY7 : MSGLOGIC2C
{
	public MSGS2C_DAY7() : this(0)
	{
	}

	public MSGS2C_DAY7(byte type) : base((byte)EMGametoScenecmd.enumHYPERACTIVITY)
	{
		msgtype = type;
	}

	[MemberAttribute(0)]
	public byte msgtype;
}
public class MSGS2C_DAY7_LIST : MSGS2C_DAY7
{
	/// <summary>
	/// The constructor zeroes the scalars, but todayTargetInfo stays null until it is filled.
	/// </summary>
	public MSGS2C_DAY7_LIST() : base(1)
	{
		nUnlockDay = 0;
		nDayID = 0;
		nDayStatus = 0;
		num = 0;
	}

	[MemberAttribute(0)]
	public int nUnlockDay;

	[MemberAttribute(1)]
	public int nDayID;

	/// <summary>
	/// Both item arrays are allocated here with four slots, which matches the size given in their
	/// attributes.
	/// </summary>
	[MemberAttribute(2, 4)]
	public int[] nDayItemID = new int[4];

	[MemberAttribute(3, 4)]
	public int[] nDayItemCount = new int[4];

	[MemberAttribute(4)]
	public int nDayStatus;

	/// <summary>
	/// Count of todayTargetInfo entries, named in its attribute.
	/// </summary>
	[MemberAttribute(5, "todayTargetInfo")]
	public int num;

	[MemberAttribute(6)]
	public TodayTarget[] todayTargetInfo;
}
public class TodayTarget
{
	public TodayTarget()
	{
		nTargetID = 0;
		nTargetType = 0;
		nTargetPara = 0;
		nTargetVal = 0;
		nCurVal = 0;
		nItemID = 0;
		nItemCount = 0;
		nStatus = 0;
	}

	[MemberAttribute(0)]
	public int nTargetID;

	[MemberAttribute(1)]
	public int nTargetType;

	[MemberAttribute(2)]
	public int nTargetPara;

	[MemberAttribute(3)]
	public int nTargetVal;

	[MemberAttribute(4)]
	public int nCurVal;

	[MemberAttribute(5)]
	public int nItemID;

	[MemberAttribute(6)]
	public int nItemCount;

	[MemberAttribute(7)]
	public int nStatus;
}
public class MSGS2C_DAY7_REWARD : MSGS2C_DAY7
{
	public MSGS2C_DAY7_REWARD() : base(2)
	{
		nDayID = 0;
		nTargetID = 0;
	}

	[MemberAttribute(0)]
	public int nDayID;

	[MemberAttribute(1)]
	public int nTargetID;
}
public class MSGS2C_DAY7_NOTIFY : MSGS2C_DAY7
{
	public MSGS2C_DAY7_NOTIFY() : base(3)
	{
		nDayID = 0;
		nTargetID = 0;
	}

	[MemberAttribute(0)]
	public int nDayID;

	[MemberAttribute(1)]
	public int nTargetID;
}
public class MSGS2C_DAY7_UPDATE : MSGS2C_DAY7
{
	public MSGS2C_DAY7_UPDATE() : base(4)
	{
		nDayID = 0;
		nTargetID = 0;
		nCurVal = 0;
	}

	[MemberAttribute(0)]
	public int nDayID;

	[MemberAttribute(1)]
	public int nTargetID;

	[MemberAttribute(2)]
	public int nCurVal;
}
public class MSGS2C_DAY7_UNLOCKDAY : MSGS2C_DAY7
{
	public MSGS2C_DAY7_UNLOCKDAY() : base(5)
	{
		nDay7UnlockDay = 0;
	}

	[MemberAttribute(0)]
	public int nDay7UnlockDay;
}
public class MSGS2C_DAY7_REWARDDAYLIST : MSGS2C_DAY7
{
	public MSGS2C_DAY7_REWARDDAYLIST() : base(6)
	{
	}

	/// <summary>
	/// Allocated with seven slots, which matches the attribute's size.
	/// </summary>
	[MemberAttribute(0, 7)]
	public int[] nRewardDay = new int[7];
}
