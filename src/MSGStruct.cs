/// <summary>
/// Declares message payload classes for a MemberAttribute-driven layout. Each family base
/// (MSGS2C_ACHIEVEMENT, MSGS2C_SOCIAL, MSGS2C_VIPMATCH, MSGS2C_EVENTLOG, MSGS2C_COPYROOM,
/// MSGS2C_SEALEXCHANGE, MSGS2C_COUNTRY, MSGS2C_FVF, MSGS2C_SUIT, MSGS2C_PRE) stores a msgtype byte
/// and passes a fixed command byte to MSGLOGIC2C. Each subclass picks its msgtype by passing a byte
/// up the constructor chain. Count fields name the array they pair with, such as num with data.
/// Three classes also copy the array they receive into an untagged List through SetData or
/// SetShowList. No constructor calls those methods, so the list stays empty until a caller invokes
/// one after the array is filled.
/// </summary>
public class MSGS2C_MISC_FBENDCOUTDOWN : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int nSec = 0;

	/// <summary>
	/// The subtype is an enum member cast to byte. In the default unchecked context, a member value
	/// above 255 would keep only its low 8 bits.
	/// </summary>
	public MSGS2C_MISC_FBENDCOUTDOWN()
		: base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_COPYROOM_REWARD)
	{
	}
}
/// <summary>
/// Both day fields start at zero. nStartServerDay is signed while nCumuRechargeEndDay is unsigned,
/// so the two values cannot be compared directly without a cast.
/// </summary>
public class MSGS2C_MISC_STARTSERVERDAY : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int nStartServerDay = 0;

	[MemberAttribute(1)]
	public uint nCumuRechargeEndDay = 0u;

	public MSGS2C_MISC_STARTSERVERDAY()
		: base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_STARTSERVERDAY)
	{
	}
}
public class MSGS2C_SCRIPT_ROOMRESULT : MSGS2C_SCRIPT
{
	[MemberAttribute(0)]
	public byte nResult = 0;

	/// <summary>
	/// The constructor is private and passes the literal 7 as the MSGS2C_SCRIPT subtype. Code
	/// outside the class cannot create this type with new.
	/// </summary>
	private MSGS2C_SCRIPT_ROOMRESULT()
		: base(7)
	{
	}
}
public class MSGS2C_MISC_CLIENT_REDPOINT : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int nID = 0;

	public MSGS2C_MISC_CLIENT_REDPOINT()
		: base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_CLIENT_REDPOINT)
	{
	}
}
public class MSGS2C_ACHIEVEMENT : MSGLOGIC2C
{
	/// <summary>
	/// Subtype byte, set only by the constructor argument. Each subclass fixes it: REACH passes 1,
	/// VAR_REFRESH 2, MSGS2C_MISC_ACHIEVEMENT_REWARD 3 and ALLREWARD 4.
	/// </summary>
	[MemberAttribute(0)]
	public byte msgtype;

	/// <summary>
	/// Chains to the byte overload with 0. A bare MSGS2C_ACHIEVEMENT therefore has msgtype 0 and
	/// command enumACHIEVE.
	/// </summary>
	public MSGS2C_ACHIEVEMENT()
		: this(0)
	{
	}

	/// <summary>
	/// Trace for new MSGS2C_ACHIEVEMENT_REACH(): it runs base(1), which lands here with type 1.
	/// This passes enumACHIEVE to MSGLOGIC2C and then sets msgtype to 1.
	/// </summary>
	public MSGS2C_ACHIEVEMENT(byte type)
		: base((byte)EMGametoScenecmd.enumACHIEVE)
	{
		msgtype = type;
	}
}
public class MSGS2C_ACHIEVEMENT_REACH : MSGS2C_ACHIEVEMENT
{
	/// <summary>
	/// This ordinal restarts at 0, the same ordinal the base class gives msgtype. Ordinals
	/// therefore number fields only within their declaring class.
	/// </summary>
	[MemberAttribute(0)]
	public int nScriptIdx = 0;

	[MemberAttribute(1)]
	public int nQueueIdx = 0;

	[MemberAttribute(2)]
	public int nCurPoint = 0;

	[MemberAttribute(3)]
	public int nReward = 0;

	public MSGS2C_ACHIEVEMENT_REACH()
		: base(1)
	{
	}
}
public class MSGS2C_ACHIEVEMENT_VAR_REFRESH : MSGS2C_ACHIEVEMENT
{
	[MemberAttribute(0)]
	public int nScriptIdx = 0;

	[MemberAttribute(1)]
	public int scriptValue = 0;

	[MemberAttribute(3)]
	public int nCondIdx = 0;

	[MemberAttribute(4)]
	public int condValue = 0;

	public MSGS2C_ACHIEVEMENT_VAR_REFRESH()
		: base(2)
	{
	}
}
public class MSGS2C_MISC_ACHIEVEMENT_REWARD : MSGS2C_ACHIEVEMENT
{
	[MemberAttribute(0)]
	public int nScriptIdx = 0;

	/// <summary>
	/// This field has no initializer, but an int field still starts at 0, the same as its
	/// initialized neighbours.
	/// </summary>
	[MemberAttribute(1)]
	public int nQueueIdx;

	[MemberAttribute(2)]
	public int nReward = 0;

	public MSGS2C_MISC_ACHIEVEMENT_REWARD()
		: base(3)
	{
	}
}
public class MSGS2C_ACHIEVEMENT_ALLREWARD : MSGS2C_ACHIEVEMENT
{
	/// <summary>
	/// The string argument names the array field achieveInfo and pairs this count with it. The
	/// class itself never sets num from achieveInfo.Length, so code that fills the array must keep
	/// the two in step.
	/// </summary>
	[MemberAttribute(0, "achieveInfo")]
	public int num = 0;

	[MemberAttribute(1)]
	public achieveIndex[] achieveInfo;

	public MSGS2C_ACHIEVEMENT_ALLREWARD()
		: base(4)
	{
	}
}
/// <summary>
/// Element type of MSGS2C_ACHIEVEMENT_ALLREWARD.achieveInfo. Each entry carries the same two
/// indexes as the REACH and REWARD messages.
/// </summary>
public class achieveIndex
{
	[MemberAttribute(0)]
	public int nScriptIdx = 0;

	[MemberAttribute(1)]
	public int nQueueIdx = 0;
}
public class MSGS2C_SOCIAL : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_SOCIAL()
		: this(0)
	{
	}

	/// <summary>
	/// Every social message is sent under the command enumFriendMsg. MSGS2C_SOCIAL_MOD selects
	/// subtype 1.
	/// </summary>
	public MSGS2C_SOCIAL(byte type)
		: base((byte)EMGametoScenecmd.enumFriendMsg)
	{
		msgtype = type;
	}
}
public class MSGS2C_SOCIAL_MOD : MSGS2C_SOCIAL
{
	[MemberAttribute(0)]
	public byte nResult = 0;

	public MSGS2C_SOCIAL_MOD()
		: base(1)
	{
	}
}
public class MSGS2C_VIPMATCH : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_VIPMATCH()
		: this(0)
	{
	}

	/// <summary>
	/// All VIP messages share the command enumVIPMSG. Their subtypes come from MSG2C_VIPMATCH_TYPE
	/// cast to byte.
	/// </summary>
	public MSGS2C_VIPMATCH(byte type)
		: base((byte)EMGametoScenecmd.enumVIPMSG)
	{
		msgtype = type;
	}
}
public class MSGS2C_UPDATEVIPVALUE : MSGS2C_VIPMATCH
{
	/// <summary>
	/// nPlayerID has no initializer and is unsigned. Note that MSGS2C_COMPARE_OHTER_INFO stores a
	/// player ID as a signed int.
	/// </summary>
	[MemberAttribute(0)]
	public uint nPlayerID;

	[MemberAttribute(1)]
	public int nValue = 0;

	public MSGS2C_UPDATEVIPVALUE()
		: base((byte)MSG2C_VIPMATCH_TYPE.MSG2C_VIP_EXP)
	{
	}
}
public class MSGS2C_VIP_UPDATEDUETIME : MSGS2C_VIPMATCH
{
	[MemberAttribute(0)]
	public uint nPlayerID;

	[MemberAttribute(1)]
	public uint nDueTime = 0u;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_VIP_UPDATEDUETIME() : base((byte)MSG2C_VIPMATCH_TYPE.MSG2C_VIP_DUETIME)
	{
	}
}
/// <summary>
/// Shared record type. MSGS2C_EVENTLOG_LIST carries an array of them and MSGS2C_EVENTLOG_ADD
/// carries a single one.
/// </summary>
public class stEventLog
{
	[MemberAttribute(0)]
	public int nTitleIndex = 0;

	[MemberAttribute(1)]
	public int nContextIndex = 0;

	/// <summary>
	/// The second attribute argument is 32, the size value that the other string fields in this
	/// document also use. With no initializer the string is null until it is assigned.
	/// </summary>
	[MemberAttribute(2, 32)]
	public string szContextParam;

	[MemberAttribute(3)]
	public uint nEventTime = 0u;
}
public class MSGS2C_EVENTLOG : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	/// <summary>
	/// The byte overload is declared before the parameterless one. Declaration order has no effect,
	/// because the parameterless constructor chains here with 0.
	/// </summary>
	public MSGS2C_EVENTLOG(byte type)
		: base((byte)EMGametoScenecmd.enumEVENT_LOG)
	{
		msgtype = type;
	}

	public MSGS2C_EVENTLOG()
		: this(0)
	{
	}
}
public class MSGS2C_EVENTLOG_LIST : MSGS2C_EVENTLOG
{
	/// <summary>
	/// This count is paired by name with data, the stEventLog array declared next.
	/// </summary>
	[MemberAttribute(0, "data")]
	public int num = 0;

	[MemberAttribute(1)]
	public stEventLog[] data;

	public MSGS2C_EVENTLOG_LIST()
		: base((byte)MSG2C_EVENTLOG_TYPE.MSG2C_EVENTLOG_LIST)
	{
	}
}
public class MSGS2C_EVENTLOG_ADD : MSGS2C_EVENTLOG
{
	/// <summary>
	/// Holds one stEventLog rather than an array, so this message has no count field. The reference
	/// is null until it is assigned.
	/// </summary>
	[MemberAttribute(0)]
	public stEventLog data;

	public MSGS2C_EVENTLOG_ADD()
		: base((byte)MSG2C_EVENTLOG_TYPE.MSG2C_EVENTLOG_ADD)
	{
	}
}
/// <summary>
/// Carries no fields of its own. Its only content is the MSGC2S_MISC subtype literal 24.
/// </summary>
public class MSGC2S_MISC_GETRECHARGELOCK : MSGC2S_MISC
{
	public MSGC2S_MISC_GETRECHARGELOCK()
		: base(24)
	{
	}
}
public class MSGS2C_MISC_RECHARGELOCKSTATE : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public byte state = 0;

	public MSGS2C_MISC_RECHARGELOCKSTATE()
		: base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_PAY_LOCK)
	{
	}
}
public class MSGS2C_MISC_VIPRECHARGE_INTERFACE : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int nOldVipVal = 0;

	[MemberAttribute(1)]
	public int nNowVipVal = 0;

	[MemberAttribute(2)]
	public int nRechargeGem = 0;

	[MemberAttribute(3)]
	public int nExtraCoupon = 0;

	[MemberAttribute(4)]
	public int nSumGem = 0;

	/// <summary>
	/// This is one of the string fields sized 64 rather than 32. It has no initializer, so it
	/// starts null.
	/// </summary>
	[MemberAttribute(5, 64)]
	public string orderID;

	public MSGS2C_MISC_VIPRECHARGE_INTERFACE()
		: base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_VIPRECHARGE_INTERFACE)
	{
	}
}
/// <summary>
/// Derives from MSGS2C_TARGET_INFO with subtype 5, not from MSGLOGIC2C directly.
/// </summary>
public class MSGS2C_COMPARE_OHTER_INFO : MSGS2C_TARGET_INFO
{
	[MemberAttribute(0)]
	public int nPlayerID = 0;

	[MemberAttribute(1)]
	public int nTotalFightPower = 0;

	[MemberAttribute(2)]
	public int nTotemFightPower = 0;

	[MemberAttribute(3)]
	public int nSuitFightPower = 0;

	[MemberAttribute(4)]
	public int nPlshFightPower = 0;

	[MemberAttribute(5, "data")]
	public int num = 0;

	/// <summary>
	/// The raw byte payload whose length is given by num. It holds bytes, not records.
	/// </summary>
	[MemberAttribute(6)]
	public byte[] data;

	public MSGS2C_COMPARE_OHTER_INFO()
		: base(5)
	{
	}
}
public class MSGS2C_COPYROOM : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_COPYROOM()
		: this(0)
	{
	}

	/// <summary>
	/// Copy-room messages share the command enumReCopyMapMsg. Most subclasses take their subtype
	/// from COPYROOM_MESSAGE, while BUYCOUNT, CLEARCOOLDOWN, FINALSCOREEND and START_TIME pass the
	/// literals 7, 9, 12 and 14.
	/// </summary>
	public MSGS2C_COPYROOM(byte type)
		: base((byte)EMGametoScenecmd.enumReCopyMapMsg)
	{
		msgtype = type;
	}
}
public class MSGS2C_COPYROOM_REENTER : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public int remaincount = 0;

	public MSGS2C_COPYROOM_REENTER()
		: base((byte)COPYROOM_MESSAGE.ROOMREENTER)
	{
	}
}
public class MSGS2C_COPYROOM_FASTRECORD : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public int index = 0;

	[MemberAttribute(1)]
	public uint roleid = 0u;

	/// <summary>
	/// Initialized to string.Empty, so this field is never null on a new instance. Other string
	/// fields without an initializer start as null.
	/// </summary>
	[MemberAttribute(2, 32)]
	public string name = string.Empty;

	[MemberAttribute(3)]
	public uint time = 0u;

	public MSGS2C_COPYROOM_FASTRECORD()
		: base((byte)COPYROOM_MESSAGE.FASTRECORD)
	{
	}
}
public class MSGS2C_COPYROOM_INFO : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public int roomindex = 0;

	[MemberAttribute(1)]
	public uint endtime = 0u;

	[MemberAttribute(2)]
	public byte isfirst = 0;

	public MSGS2C_COPYROOM_INFO()
		: base((byte)COPYROOM_MESSAGE.LIFETIME)
	{
	}
}
/// <summary>
/// The count num is paired with data, an array of ExpDDSkill entries.
/// </summary>
public class MSGS2C_COPYROOM_SKILLSCRIPTLIST : MSGS2C_COPYROOM
{
	[MemberAttribute(0, "data")]
	public int num = 0;

	[MemberAttribute(1)]
	public ExpDDSkill[] data;

	public MSGS2C_COPYROOM_SKILLSCRIPTLIST()
		: base((byte)COPYROOM_MESSAGE.EXPROOM)
	{
	}
}
/// <summary>
/// Element of the copy-room skill list. Its pos, canusetime, costtype and costvalue fields reappear
/// in MSGS2C_COPYROOM_UPDATESKILLSCRIPT.
/// </summary>
public class ExpDDSkill
{
	[MemberAttribute(0)]
	public byte pos = 0;

	[MemberAttribute(1)]
	public int totalcdtime = 0;

	[MemberAttribute(2)]
	public int canusetime = 0;

	[MemberAttribute(3, 32)]
	public string icon;

	[MemberAttribute(4)]
	public int tip = 0;

	[MemberAttribute(5)]
	public int costtype = 0;

	[MemberAttribute(6)]
	public int costvalue = 0;
}
/// <summary>
/// Carries only pos, canusetime, costtype and costvalue. Totalcdtime, icon and tip have no
/// counterpart here.
/// </summary>
public class MSGS2C_COPYROOM_UPDATESKILLSCRIPT : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public byte pos = 0;

	[MemberAttribute(1)]
	public int canusetime = 0;

	[MemberAttribute(2)]
	public int costtype = 0;

	[MemberAttribute(3)]
	public int costvalue = 0;

	public MSGS2C_COPYROOM_UPDATESKILLSCRIPT()
		: base((byte)COPYROOM_MESSAGE.EXPROOM_UPDATE)
	{
	}
}
/// <summary>
/// Has no fields. The subtype literal 7 is the whole message.
/// </summary>
public class MSGS2C_COPYROOM_BUYCOUNT : MSGS2C_COPYROOM
{
	public MSGS2C_COPYROOM_BUYCOUNT()
		: base(7)
	{
	}
}
public class MSGS2C_COPYROOM_UPDATESCORE : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public byte stageid = 0;

	[MemberAttribute(1)]
	public byte batchid = 0;

	[MemberAttribute(2)]
	public byte batchcount = 0;

	[MemberAttribute(3)]
	public byte laststageid = 0;

	[MemberAttribute(4, "data")]
	public int num = 0;

	[MemberAttribute(5)]
	public CopyRoomStageInfo[] data;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_COPYROOM_UPDATESCORE()
		: base((byte)COPYROOM_MESSAGE.UPDATESTAGE)
	{
	}
}
/// <summary>
/// Element of MSGS2C_COPYROOM_UPDATESCORE.data, pairing a byte stageid with an unsigned endtime.
/// </summary>
public class CopyRoomStageInfo
{
	[MemberAttribute(0)]
	public byte stageid = 0;

	[MemberAttribute(1)]
	public uint endtime = 0u;
}
public class MSGS2C_COPYROOM_CLEARCOOLDOWN : MSGS2C_COPYROOM
{
	public MSGS2C_COPYROOM_CLEARCOOLDOWN()
		: base(9)
	{
	}
}
public class MSGS2C_COPYROOM_SPACEMARKINFO : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public uint endtime = 0u;

	public MSGS2C_COPYROOM_SPACEMARKINFO()
		: base((byte)COPYROOM_MESSAGE.SPACEMARKINFO)
	{
	}
}
public class MSGS2C_COPYROOM_SPACEMARKANGER : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public uint anger = 0u;

	public MSGS2C_COPYROOM_SPACEMARKANGER()
		: base((byte)COPYROOM_MESSAGE.SPACEMARKANGER)
	{
	}
}
public class MSGS2C_COPYROOM_FINALSCOREEND : MSGS2C_COPYROOM
{
	public MSGS2C_COPYROOM_FINALSCOREEND()
		: base(12)
	{
	}
}
public class MSGS2C_COPYROOM_MGSM_LVTIME : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public int nextlevel = 0;

	[MemberAttribute(1)]
	public uint remaintime = 0u;

	public MSGS2C_COPYROOM_MGSM_LVTIME()
		: base((byte)COPYROOM_MESSAGE.UPDATAUPGRADES)
	{
	}
}
/// <summary>
/// Subtype literal 14. It is the only payload class here with a field named nStartTime that derives
/// from MSGS2C_COPYROOM.
/// </summary>
public class MSGS2C_COPYROOM_START_TIME : MSGS2C_COPYROOM
{
	[MemberAttribute(0)]
	public uint nStartTime = 0u;

	public MSGS2C_COPYROOM_START_TIME()
		: base(14)
	{
	}
}
public class MSGS2C_SEALEXCHANGE : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_SEALEXCHANGE()
		: this(0)
	{
	}

	/// <summary>
	/// Seal-exchange messages use the command enumAUGUR_MSG. RESULT selects its subtype from
	/// MSG2C_SEALEXCHANGE_TYPE.
	/// </summary>
	public MSGS2C_SEALEXCHANGE(byte type)
		: base((byte)EMGametoScenecmd.enumAUGUR_MSG)
	{
		msgtype = type;
	}
}
public class MSGS2C_SEALEXCHANGE_RESULT : MSGS2C_SEALEXCHANGE
{
	[MemberAttribute(0)]
	public byte nResult = 0;

	public MSGS2C_SEALEXCHANGE_RESULT()
		: base((byte)MSG2C_SEALEXCHANGE_TYPE.MSG2C_SEALEXCHANGE_RESULT)
	{
	}
}
public class MSGS2C_COUNTRY : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_COUNTRY()
		: this(0)
	{
	}

	public MSGS2C_COUNTRY(byte type)
		: base((byte)EMGametoScenecmd.enumCOUNTRYWAR)
	{
		msgtype = type;
	}
}
public class MSGS2C_COUNTRY_GETVAR : MSGS2C_COUNTRY
{
	[MemberAttribute(0)]
	public int countryid = 0;

	[MemberAttribute(1, 32)]
	public string szVarName;

	[MemberAttribute(2)]
	public int nValue = 0;

	[MemberAttribute(3)]
	public int clientparam = 0;

	/// <summary>
	/// The subtype comes from the MSGC2S_COUNTRY_TYPE enum, not from an MSG2C-named enum as in most
	/// other families.
	/// </summary>
	public MSGS2C_COUNTRY_GETVAR()
		: base((byte)MSGC2S_COUNTRY_TYPE.COUNTRY_GETVAR)
	{
	}
}
public class MSGS2C_FVF : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_FVF()
		: this(0)
	{
	}

	/// <summary>
	/// The command is the literal 82 rather than an EMGametoScenecmd member. Subclass subtypes are
	/// QUERYINFO 1, QUERYMEMBERLIST 2, APPOINT 3, WORSHIP 4, LEFTTIME 8, FAMILYOCCUPY 9 and
	/// QUERYCONWINTIMES 10.
	/// </summary>
	public MSGS2C_FVF(byte type)
		: base(82)
	{
		msgtype = type;
	}
}
public class MSGS2C_FVF_QUERYINFO : MSGS2C_FVF
{
	[MemberAttribute(0)]
	public byte myJob = 0;

	[MemberAttribute(1, 32)]
	public string familyName = string.Empty;

	[MemberAttribute(2)]
	public uint familyID = 0u;

	[MemberAttribute(3)]
	public uint familyRank = 0u;

	[MemberAttribute(4)]
	public uint worshipNum = 0u;

	[MemberAttribute(5)]
	public uint winTimes = 0u;

	/// <summary>
	/// This count is a uint, while most paired counts in this document are int.
	/// </summary>
	[MemberAttribute(6, "data")]
	public uint num = 0u;

	[MemberAttribute(7)]
	public TradeSantoMember[] data;

	public MSGS2C_FVF_QUERYINFO()
		: base(1)
	{
	}
}
public class MSGS2C_FVF_QUERYMEMBERLIST : MSGS2C_FVF
{
	[MemberAttribute(0, "data")]
	public uint num = 0u;

	[MemberAttribute(1)]
	public MemberListInfo[] data;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_FVF_QUERYMEMBERLIST()
		: base(2)
	{
	}
}
public class MSGS2C_FVF_APPOINT : MSGS2C_FVF
{
	/// <summary>
	/// Holds a single MemberListInfo, the same element type that QUERYMEMBERLIST carries as an
	/// array.
	/// </summary>
	[MemberAttribute(0)]
	public MemberListInfo MemberInfo;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_FVF_APPOINT() : base(3)
	{
	}
}
public class MSGS2C_FVF_WORSHIP : MSGS2C_FVF
{
	[MemberAttribute(0)]
	public uint worshipNum = 0u;

	public MSGS2C_FVF_WORSHIP()
		: base(4)
	{
	}
}
public class MSGS2C_FVF_LEFTTIME : MSGS2C_FVF
{
	/// <summary>
	/// leftTime is the only 64-bit field in the document. Every other time value is a 32-bit int or
	/// uint.
	/// </summary>
	[MemberAttribute(0)]
	public long leftTime = 0L;

	public MSGS2C_FVF_LEFTTIME()
		: base(8)
	{
	}
}
public class MSGS2C_FVF_FAMILYOCCUPY : MSGS2C_FVF
{
	[MemberAttribute(0, 32)]
	public string familyName;

	[MemberAttribute(1)]
	public uint countTime = 0u;

	public MSGS2C_FVF_FAMILYOCCUPY()
		: base(9)
	{
		// The constructor body sets familyName to string.Empty instead of using a field
		// initializer. A new instance ends with the same non-null value either way.
		familyName = string.Empty;
	}
}
public class MSGC2S_FVF_QUERYCONWINTIMES : MSGC2S_FVF
{
	/// <summary>
	/// Passes subtype 10 to MSGC2S_FVF, the same value MSGS2C_FVF_QUERYCONWINTIMES passes to
	/// MSGS2C_FVF.
	/// </summary>
	public MSGC2S_FVF_QUERYCONWINTIMES()
		: base(10)
	{
	}
}
public class MSGS2C_FVF_QUERYCONWINTIMES : MSGS2C_FVF
{
	[MemberAttribute(1)]
	public uint conWinTimes = 0u;

	public MSGS2C_FVF_QUERYCONWINTIMES()
		: base(10)
	{
	}
}
public class MSGS2C_SUIT : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_SUIT()
		: this(0)
	{
	}

	/// <summary>
	/// Suit messages use the command enumSMELT_MSG. RECAST takes SUIT_MESSAGE.SUITRECASTRIG as its
	/// subtype.
	/// </summary>
	public MSGS2C_SUIT(byte type)
		: base((byte)EMGametoScenecmd.enumSMELT_MSG)
	{
		msgtype = type;
	}
}
public class MSGS2C_SUIT_RECAST : MSGS2C_SUIT
{
	[MemberAttribute(0)]
	public uint nGoodID = 0u;

	public MSGS2C_SUIT_RECAST()
		: base((byte)SUIT_MESSAGE.SUITRECASTRIG)
	{
	}
}
public class MSGS2C_MISC_FIRSTRECHARGE_PERMONTH : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int nGemNum = 0;

	[MemberAttribute(1, "data")]
	public int num = 0;

	/// <summary>
	/// The array has length num and holds GoodsInfo entries.
	/// </summary>
	[MemberAttribute(2)]
	public GoodsInfo[] data;

	public MSGS2C_MISC_FIRSTRECHARGE_PERMONTH()
		: base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_MonthChargeRefresh)
	{
	}
}
public class MSGS2C_MISC_RECHARGEGUIDE : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public byte type = 0;

	[MemberAttribute(1, 64)]
	public string szTitle = string.Empty;

	[MemberAttribute(2, 64)]
	public string szContext = string.Empty;

	[MemberAttribute(3, "data")]
	public int num = 0;

	[MemberAttribute(4)]
	public ChargeGoodsInfo[] data;

	/// <summary>
	/// Passes the literal 26 as subtype. Its two strings start as string.Empty, while the matching
	/// strings in RECHARGEGIFT_KOR start null.
	/// </summary>
	public MSGS2C_MISC_RECHARGEGUIDE()
		: base(26)
	{
	}
}
public class MSGS2C_MISC_RECHARGEGIFT_KOR : MSGS2C_MISC
{
	[MemberAttribute(0, 64)]
	public string szTitle;

	[MemberAttribute(1, 64)]
	public string szContext;

	[MemberAttribute(2, "data")]
	public int num = 0;

	[MemberAttribute(3)]
	public RechargeRewaderInfo[] data;

	public MSGS2C_MISC_RECHARGEGIFT_KOR()
		: base(27)
	{
	}
}
public class MSGS2C_PRE : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	/// <summary>
	/// Messages in this family use the command enumACCUMULATE_MSG. Each subclass takes its subtype
	/// from an ADDPRESUBTYPE member.
	/// </summary>
	public MSGS2C_PRE(byte type)
		: base((byte)EMGametoScenecmd.enumACCUMULATE_MSG)
	{
		msgtype = type;
	}

	public MSGS2C_PRE()
		: this(0)
	{
	}
}
public class MSGS2C_CFG_CUMURECHARGE : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nDueDay = 0;

	[MemberAttribute(1)]
	public uint nTotalRecharge = 0u;

	/// <summary>
	/// This count is paired by name with Info, the AccumulateInfo array that follows it.
	/// </summary>
	[MemberAttribute(2, "Info")]
	public int num = 0;

	[MemberAttribute(3)]
	public AccumulateInfo[] Info;

	public MSGS2C_CFG_CUMURECHARGE()
		: base((byte)ADDPRESUBTYPE.RECVCUMURECHARGE)
	{
	}
}
public class AccumulateInfo
{
	[MemberAttribute(0)]
	public int nID = 0;

	[MemberAttribute(1)]
	public int flag = 0;

	[MemberAttribute(2)]
	public uint nNeedRecharge = 0u;

	/// <summary>
	/// The attribute size 6 matches the new uint[6] allocation. nGoodsCount is sized the same way,
	/// so both arrays exist with six zeroed slots on every new instance.
	/// </summary>
	[MemberAttribute(3, 6)]
	public uint[] nGoodsIndex = new uint[6];

	[MemberAttribute(4, 6)]
	public uint[] nGoodsCount = new uint[6];
}
public class MSGS2C_CFG_GETCUMURECHARGEREWARD : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID = 0;

	public MSGS2C_CFG_GETCUMURECHARGEREWARD()
		: base((byte)ADDPRESUBTYPE.GETCUMURECHARGEREWARD)
	{
	}
}
public class MSGS2C_CFG_UPDATECUMURECHARGE : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public uint nTotalRecharge = 0u;

	public MSGS2C_CFG_UPDATECUMURECHARGE()
		: base((byte)ADDPRESUBTYPE.updatecumurecharge)
	{
	}
}
/// <summary>
/// Shares its layout with MSGS2C_PRE_CUMUCOST: two unsigned times, a type, an unsigned total, then
/// a count paired with an AccumulateInfo array.
/// </summary>
public class MSGS2C_PRE_CUMURECHARGE : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public uint nStartTime = 0u;

	[MemberAttribute(1)]
	public uint nEndTime = 0u;

	[MemberAttribute(2)]
	public int nType = 0;

	[MemberAttribute(3)]
	public uint nTotalRecharge = 0u;

	[MemberAttribute(4, "Info")]
	public int num = 0;

	[MemberAttribute(5)]
	public AccumulateInfo[] Info;

	public MSGS2C_PRE_CUMURECHARGE()
		: base((byte)ADDPRESUBTYPE.recvcumurechargeactive)
	{
	}
}
public class MSGS2C_PRE_GETCUMURECHARGEREWARD : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nType = 0;

	[MemberAttribute(1)]
	public int nID = 0;

	public MSGS2C_PRE_GETCUMURECHARGEREWARD()
		: base((byte)ADDPRESUBTYPE.getcumurechargerewardactive)
	{
	}
}
public class MSGS2C_PRE_UPDATECUMURECHARGE : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nType = 0;

	[MemberAttribute(1)]
	public int nID = 0;

	[MemberAttribute(2)]
	public uint nRechargeNum = 0u;

	public MSGS2C_PRE_UPDATECUMURECHARGE()
		: base((byte)ADDPRESUBTYPE.updatecumurechargeactive)
	{
	}
}
public class MSGS2C_PRE_CUMUCOST : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public uint nStartTime = 0u;

	[MemberAttribute(1)]
	public uint nEndTime = 0u;

	[MemberAttribute(2)]
	public int nType = 0;

	[MemberAttribute(3)]
	public uint nTotalCostGem = 0u;

	[MemberAttribute(4, "Info")]
	public int num = 0;

	[MemberAttribute(5)]
	public AccumulateInfo[] Info;

	public MSGS2C_PRE_CUMUCOST()
		: base((byte)ADDPRESUBTYPE.recvcumucost)
	{
	}
}
public class MSGS2C_PRE_GETCUMUCOSTREWARD : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nType = 0;

	[MemberAttribute(1)]
	public int nID = 0;

	public MSGS2C_PRE_GETCUMUCOSTREWARD()
		: base((byte)ADDPRESUBTYPE.getcumucostreward)
	{
	}
}
public class MSGS2C_PRE_UPDATECUMUCOST : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nType = 0;

	[MemberAttribute(1)]
	public int nID = 0;

	[MemberAttribute(2)]
	public uint CostNum = 0u;

	public MSGS2C_PRE_UPDATECUMUCOST()
		: base((byte)ADDPRESUBTYPE.updatecumucost)
	{
	}
}
public class MSGS2C_MC_LOTTERY_NOTIFY_ACTIVE_BUFF : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int raiseTired = 0;

	[MemberAttribute(1)]
	public int raiseTiredPit = 0;

	/// <summary>
	/// Passes 31 as the MSGS2C_MC subtype. The other MSGS2C_MC classes here pass 19 to 26 and 32.
	/// </summary>
	public MSGS2C_MC_LOTTERY_NOTIFY_ACTIVE_BUFF()
		: base(31)
	{
	}
}
public class MSGS2C_MC_ACTIVITY_BUFF : MSGS2C_MC
{
	/// <summary>
	/// This list has no MemberAttribute. Only SetData fills it, from data.
	/// </summary>
	public System.Collections.Generic.List<ServerActiveBuffInfo> buffList = new System.Collections.Generic.List<ServerActiveBuffInfo>();

	[MemberAttribute(0, "data")]
	public int num;

	[MemberAttribute(1)]
	public ServerActiveBuffInfo[] data;

	public MSGS2C_MC_ACTIVITY_BUFF() : base(32)
	{
	}

	/// <summary>
	/// Appends each element of data to buffList in array order. The list is not cleared first, so
	/// entries already there stay in front.
	/// </summary>
	public void SetData()
	{
		// When data was never assigned, the method returns without touching buffList.
		if (data == null)
		{
			return;
		}
		for (int i = 0; i < data.Length; i++)
		{
			buffList.Add(data[i]);
		}
	}
}
public class ServerActiveBuffInfo
{
	[MemberAttribute(0)]
	public int buffID;

	[MemberAttribute(1)]
	public uint endTime;

	[MemberAttribute(2)]
	public int value1;

	[MemberAttribute(3)]
	public int value2;

	[MemberAttribute(4)]
	public int value3;
}
public class MSGS2C_MC_RECHARGERANK_INFO : MSGS2C_MC
{
	/// <summary>
	/// This list has no MemberAttribute. SetShowList rebuilds it from data.
	/// </summary>
	public System.Collections.Generic.List<MyRecRankActiveInfo> showList = new System.Collections.Generic.List<MyRecRankActiveInfo>();

	[MemberAttribute(0)]
	public uint nStartTime;

	[MemberAttribute(1)]
	public uint nEndTime;

	[MemberAttribute(2)]
	public uint nRewardStartTime;

	[MemberAttribute(3)]
	public uint nRewardEndTime;

	[MemberAttribute(4)]
	public int nMinValue;

	[MemberAttribute(5, "data")]
	public int num;

	[MemberAttribute(6)]
	public MyRecRankActiveInfo[] data;

	/// <summary>
	/// These assignments set the values fields would already have by default (zero). The resulting
	/// instance is the same as one with no body.
	/// </summary>
	public MSGS2C_MC_RECHARGERANK_INFO()
		: base(19)
	{
		nStartTime = 0u;
		nEndTime = 0u;
		nRewardStartTime = 0u;
		nRewardEndTime = 0u;
		nMinValue = 0;
		num = 0;
	}

	/// <summary>
	/// The method clears showList and then copies data into it in order. Trace: with three entries
	/// in data, showList holds those three after every call, so repeated calls do not add
	/// duplicates.
	/// </summary>
	public void SetShowList()
	{
		showList.Clear();
		// Because the clear runs first, a null data leaves showList empty rather than keeping
		// entries from an earlier call.
		if (data == null)
		{
			return;
		}
		for (int i = 0; i < data.Length; i++)
		{
			showList.Add(data[i]);
		}
	}
}
public class MyRecRankActiveInfo
{
	[MemberAttribute(0)]
	public int nMinRank = 0;

	[MemberAttribute(1)]
	public int nMaxRank = 0;

	/// <summary>
	/// Carries the size argument 5, but unlike AccumulateInfo's arrays this one is not allocated,
	/// so it is null until assigned.
	/// </summary>
	[MemberAttribute(2, 5)]
	public MyRecRankReward[] goods;
}
public class MyRecRankReward
{
	[MemberAttribute(0)]
	public uint index;

	[MemberAttribute(1)]
	public uint count;
}
public class MSGS2C_MC_RECHARGERANK_SELFRANK : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int rank = 0;

	[MemberAttribute(1)]
	public int rewardstate = 0;

	public MSGS2C_MC_RECHARGERANK_SELFRANK()
		: base(20)
	{
	}
}
public class MSGS2C_MC_RECHARGERANK_ROLELIST : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int selfGem = 0;

	[MemberAttribute(1, "data")]
	public int num = 0;

	[MemberAttribute(2)]
	public MyRECRankI[] data;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_MC_RECHARGERANK_ROLELIST()
		: base(21)
	{
	}
}
/// <summary>
/// A rank row shared by RECHARGERANK_ROLELIST and COSTRANK_ROLELIST. The explicit empty constructor
/// behaves like the default one.
/// </summary>
public class MyRECRankI
{
	[MemberAttribute(0)]
	public int rank;

	[MemberAttribute(1)]
	public uint roleid;

	[MemberAttribute(2, 32)]
	public string rolename;

	[MemberAttribute(3)]
	public int gem;

	public MyRECRankI()
	{
	}
}
public class MSGS2C_MC_COSTRANK_INFO : MSGS2C_MC
{
	[MemberAttribute(0)]
	public uint nStartTime;

	[MemberAttribute(1)]
	public uint nEndTime;

	[MemberAttribute(2)]
	public uint nRewardStartTime;

	[MemberAttribute(3)]
	public uint nRewardEndTime;

	[MemberAttribute(4)]
	public int nMinValue;

	[MemberAttribute(5, "data")]
	public int num;

	[MemberAttribute(6)]
	public MyRecRankActiveInfo[] data;

	/// <summary>
	/// Declared after the tagged fields here, but the position has no effect because the list
	/// carries no MemberAttribute.
	/// </summary>
	public System.Collections.Generic.List<MyRecRankActiveInfo> showList = new System.Collections.Generic.List<MyRecRankActiveInfo>();

	public MSGS2C_MC_COSTRANK_INFO()
		: base(22)
	{
		nStartTime = 0u;
		nEndTime = 0u;
		nRewardStartTime = 0u;
		nRewardEndTime = 0u;
		nMinValue = 0;
		num = 0;
	}

	/// <summary>
	/// Works the same way as MSGS2C_MC_RECHARGERANK_INFO.SetShowList: clear, return on null data,
	/// then copy each element in order.
	/// </summary>
	public void SetShowList()
	{
		showList.Clear();
		if (data == null)
		{
			return;
		}
		for (int i = 0; i < data.Length; i++)
		{
			showList.Add(data[i]);
		}
	}
}
public class MSGS2C_MC_COSTRANK_SELFRANK : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int rank = 0;

	[MemberAttribute(1)]
	public int rewardstate = 0;

	public MSGS2C_MC_COSTRANK_SELFRANK()
		: base(23)
	{
	}
}
public class MSGS2C_MC_COSTRANK_ROLELIST : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int selfGem = 0;

	[MemberAttribute(1, "data")]
	public int num = 0;

	[MemberAttribute(2)]
	public MyRECRankI[] data;

	public MSGS2C_MC_COSTRANK_ROLELIST()
		: base(24)
	{
	}
}
public class MSGS2C_MC_RECHARGEGIVE_INFO : MSGS2C_MC
{
	/// <summary>
	/// Unlike the other MSGS2C_MC time fields here, these start and end times are signed ints.
	/// </summary>
	[MemberAttribute(0)]
	public int nStartTime = 0;

	[MemberAttribute(1)]
	public int nEndTime = 0;

	[MemberAttribute(2, "SInfo")]
	public int num = 0;

	[MemberAttribute(3)]
	public SingleRechargeInfo[] SInfo;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_MC_RECHARGEGIVE_INFO() : base(25)
	{
	}
}
public class SingleRechargeInfo
{
	[MemberAttribute(0)]
	public int gem = 0;

	[MemberAttribute(1)]
	public int remaincount = 0;

	/// <summary>
	/// A ServerShowGood array with size argument 5. It has no initializer, so it is null until
	/// assigned.
	/// </summary>
	[MemberAttribute(2, 5)]
	public ServerShowGood[] goods;
}
public class MSGS2C_MC_RECHARGEGIVE_UPDATE : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int gem = 0;

	[MemberAttribute(1)]
	public int remaincount = 0;

	/// <summary>
	/// The constructor is private, so this type cannot be created with new outside the class.
	/// </summary>
	private MSGS2C_MC_RECHARGEGIVE_UPDATE() : base(26)
	{
	}
}
