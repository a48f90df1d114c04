/*
 * Declares server-to-client message classes that hold data only; each field's [Member] attribute
 * gives its position, and the numbering restarts at 0 in every class. The messages form two-level
 * hierarchies. A category base such as MSGS2C_FAMILY, MSGS2C_NEWMOVE, MSGS2C_POLISH, MSGS2C_NG or
 * MSGS2C_WING passes one EMGametoScenecmd command upward and stores a one-byte subtype as its own
 * Member(0). Each leaf class picks its subtype through the number or enum value it passes to base.
 * Variable-length payloads pair a count field, whose attribute names the array it counts, with
 * that array. Small record classes such as TradeMemberInfo, TradeCensorInfo and TradeSocialInfo
 * serve as array elements or single members, and only OutTime, GetNotice and relation compute
 * anything.
 */
using System;
using System.Text;

/* Class MSGS2C_ORNAMENT_STEP : Inherit MSGS2C_ORNAMENT*/
public class MSGS2C_ORNAMENT_STEP : MSGS2C_ORNAMENT
{
    /// <summary>
    /// Follows the same scheme as the family classes below: the number handed to the
    /// MSGS2C_ORNAMENT constructor selects this message within its category, and the class adds no
    /// fields.
    /// </summary>
    public MSGS2C_ORNAMENT_STEP() : base(2) { }
}

/*Class MSGS2C_FAMILY : Inherit MSGLOGIC2C*/
public class MSGS2C_FAMILY : MSGLOGIC2C
{
	/// <summary>
	/// Subtype byte shared by every family message; derived classes fix it through the number they
	/// pass to base, and their own Member indices start again at 0.
	/// </summary>
	[Member(0)]
	public byte msgsubtype;
    /// <summary>
    /// Delegates with subtype 0, which no derived class here uses, so an instance built this way
    /// names no leaf message until msgsubtype is assigned.
    /// </summary>
    public MSGS2C_FAMILY() : this(0)
    {
        
    }
	/// <summary>
	/// Every family message carries the same command, enumGC_TRADE, so msgsubtype alone tells them
	/// apart; the subtypes used below run from 1 to 54 with no repeats, and a new subclass needs an
	/// unused one.
	/// </summary>
	public MSGS2C_FAMILY(byte utype) : base((byte)EMGametoScenecmd.enumGC_TRADE)
	{
		msgsubtype = utype;
	}
}

/*Class MSGS2C_FAMILY_FAMILYLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_FAMILYLIST : MSGS2C_FAMILY
{
	/// <summary>
	/// type is sent ahead of the count, and data stays raw bytes that this class never interprets.
	/// </summary>
	[Member(0)]
	public byte type;
	/// <summary>
	/// The string argument names the array this count belongs to; a new instance has num 0 and data
	/// null, which is also how an empty list looks.
	/// </summary>
	[Member(1, "data")]
	public int num;
	[Member(2)]
	public byte[] data;
	public MSGS2C_FAMILY_FAMILYLIST() : base(1)
	{
		num = 0;
	}
}

/*Class MSGS2C_FAMILY_REFRESHINFO : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_REFRESHINFO : MSGS2C_FAMILY
{
	/// <summary>
	/// Family summary under subtype 2; both name strings use width 32, the width used by every name
	/// field in these records.
	/// </summary>
	[Member(0)]
	public uint familyid;
	[Member(1, 32)]
	public string szFamilyName;
	[Member(2)]
	public byte familylevel;
	[Member(3)]
	public uint leaderid;
	[Member(4, 32)]
	public string szLeaderName;
	[Member(5)]
	public byte number;
	[Member(6)]
	public byte maxnumber;
	[Member(7)]
	public int familyFightPower;
	[Member(8)]
	public int rank;
	[Member(9)]
	public int money;
	[Member(10)]
	public int maxmoney;
	[Member(11)]
	public byte ucautojoin;
	[Member(12)]
	public uint tradegrade;
    [Member(13)]
    public uint foodscount;
    [Member(14)]
    public uint flcontributeweek;
    /// <summary>
    /// Only the numeric fields are zeroed here, which C# already does by default; the two strings
    /// stay null and the last four fields keep their default 0.
    /// </summary>
    public MSGS2C_FAMILY_REFRESHINFO() : base(2)
	{
		familyid = 0;
		familylevel = 0;
		leaderid = 0;
		number = 0;
		maxnumber = 0;
		familyFightPower = 0;
		rank = 0;
		money = 0;
		maxmoney = 0;
	}
}

/*Class MSGS2C_FAMILY_ADDMEMBERLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ADDMEMBERLIST : MSGS2C_FAMILY
{
	/// <summary>
	/// Count for mInfos; the same int-count-then-array layout appears in every family list message
	/// below.
	/// </summary>
	[Member(0, "mInfos")]
	public int num;
	/// <summary>
	/// Elements are TradeMemberInfo records, the same type that subtype 4 sends one at a time.
	/// </summary>
	[Member(1)]
	public TradeMemberInfo[] mInfos;
	public MSGS2C_FAMILY_ADDMEMBERLIST() : base(3)
	{
		num = 0;
	}
}

/*Class TradeMemberInfo*/
public class TradeMemberInfo
{
	/// <summary>
	/// Per-member record with no base class or subtype; it travels only inside family messages, as
	/// an array element or a single field.
	/// </summary>
	[Member(0)]
	public uint roleid;
	[Member(1, 32)]
	public string szRoleName;
	[Member(2)]
	public uint level;
	[Member(3)]
	public byte occupation;
    [Member(4)]
    public byte occStage;
    [Member(5)]
	public byte job;
	[Member(6)]
	public uint laskWeekContribute;
	[Member(7)]
	public byte isonline;
	/// <summary>
	/// Zero marks a member with no offline timestamp, and OutTime reports 0 for it instead of doing
	/// the subtraction.
	/// </summary>
	[Member(8)]
	public uint offlinetime;
    [Member(9)]
    public byte vipLevel;
    [Member(10)]
    public uint knightID;
	/// <summary>
	/// Elapsed time since going offline: ServerTime is divided by 1000 and offlinetime is
	/// subtracted from that, so offlinetime is counted in units 1000 times coarser than ServerTime.
	/// Example: ServerTime 5,000,000 gives 5000, and with offlinetime 4400 the result is 600.
	/// </summary>
	public uint OutTime
	{
		get
		{
			if (offlinetime == 0)
			{
				return 0;
			}
			// The subtraction runs in float and is then cast to uint, which drops the fraction, so
			// 600.9 becomes 600.
			return (uint)((Global.ServerTime / 1000f) - offlinetime);
		}
	}
}

/*Class MSGS2C_FAMILY_REFRESHFAMILYMEMBERINFO : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_REFRESHFAMILYMEMBERINFO : MSGS2C_FAMILY
{
	/// <summary>
	/// Single updated member record; the constructor leaves it null, unlike upSkill in
	/// MSGS2C_FAMILY_UPDATESKILL.
	/// </summary>
	[Member(0)]
	public TradeMemberInfo menberInfo;
	public MSGS2C_FAMILY_REFRESHFAMILYMEMBERINFO() : base(4) {}
}

/*Class MSGS2C_FAMILY_APPLYLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_APPLYLIST : MSGS2C_FAMILY
{
	[Member(0, "censorInfo")]
	public int num;
	/// <summary>
	/// Applicant records, sent as a whole list here, while subtype 6 adds one and subtype 7 removes
	/// one by roleid.
	/// </summary>
	[Member(1)]
	public TradeCensorInfo[] censorInfo;
	public MSGS2C_FAMILY_APPLYLIST() : base(5)
	{
		num = 0;
	}
}

/*Class TradeCensorInfo*/
public class TradeCensorInfo
{
	/// <summary>
	/// Applicant record, a shorter form of TradeMemberInfo without job, contribution or online
	/// fields.
	/// </summary>
	[Member(0)]
	public uint roleid;
	[Member(1, 32)]
	public string szRoleName;
	[Member(2)]
	public uint level;
	[Member(3)]
	public byte occupation;
    [Member(4)]
    public byte occStage;
    [Member(5)]
    public byte vipLevel;
    [Member(6)]
    public byte knightID;
}

/*Class MSGS2C_FAMILY_HUNT_STATUS : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_HUNT_STATUS : MSGS2C_FAMILY
{
	[Member(0)]
	public byte count;
	[Member(1)]
	public byte status;
	/// <summary>
	/// Subtype 53 lies far from its neighbours 5 to 8; the number, not the order of classes in this
	/// file, identifies the message.
	/// </summary>
	public MSGS2C_FAMILY_HUNT_STATUS() : base(53)
	{
		count = 0;
		status = 0;
	}
}

/*Class MSGS2C_FAMILY_ADDTO_APPLYLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ADDTO_APPLYLIST : MSGS2C_FAMILY
{
	/// <summary>
	/// Single applicant appended to the list sent by subtype 5; left null by the constructor.
	/// </summary>
	[Member(0)]
	public TradeCensorInfo cInfos;
	public MSGS2C_FAMILY_ADDTO_APPLYLIST() : base(6) {}
}

/*Class MSGS2C_FAMILY_REMOVEFROM_APPLYLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_REMOVEFROM_APPLYLIST : MSGS2C_FAMILY
{
	/// <summary>
	/// Removal goes by roleid alone, the same key that TradeCensorInfo carries first.
	/// </summary>
	[Member(0)]
	public uint roleid;
	public MSGS2C_FAMILY_REMOVEFROM_APPLYLIST() : base(7)
	{
		roleid = 0;
	}
}

/*Class MSGS2C_FAMILY_INVITE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_INVITE : MSGS2C_FAMILY
{
	[Member(0)]
	public uint familyid;
	[Member(1, 32)]
	public string szFamilyName;
	[Member(2)]
	public uint inviterid;
	[Member(3, 32)]
	public string szInviterName;
	[Member(4)]
	public byte famliyLevel;
	public MSGS2C_FAMILY_INVITE() : base(8) {}
}

/*Class MSGS2C_FAMILY_DESTROY : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_DESTROY : MSGS2C_FAMILY
{
	/// <summary>
	/// No fields: the subtype 10 on its own is the whole message.
	/// </summary>
	public MSGS2C_FAMILY_DESTROY() : base(10) {}
}

/*Class MSGS2C_FAMILY_CLUMP : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_CLUMP : MSGS2C_FAMILY
{
	[Member(0)]
	public int mapid;
	[Member(1)]
	public uint endtime;
	[Member(2)]
	public uint roleid;
	[Member(3)]
	public byte job;
	/// <summary>
	/// All four fields are zeroed, so a new instance reports map 0, end time 0 and role 0.
	/// </summary>
	public MSGS2C_FAMILY_CLUMP() : base(26)
	{
		mapid = 0;
		endtime = 0;
		roleid = 0;
		job = 0;
	}
}

/*Class MSGS2C_FAMILY_QUESTCHANGESHAIKH : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_QUESTCHANGESHAIKH : MSGS2C_FAMILY
{
	/// <summary>
	/// Same id-and-name pair as leaderid and szLeaderName in the refresh message, sent here on its
	/// own under subtype 11.
	/// </summary>
	[Member(0)]
	public uint leaderid;
	[Member(1, 32)]
	public string szLeaderName;
	public MSGS2C_FAMILY_QUESTCHANGESHAIKH() : base(11)
	{
		leaderid = 0;
	}
}

/*Class MSGS2C_FAMILY_MEMBERONLINE: Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_MEMBERONLINE : MSGS2C_FAMILY
{
	[Member(0)]
	public uint roleid;
	/// <summary>
	/// Carries only the roleid whose online state changed; the offline counterpart under subtype 13
	/// has the same shape.
	/// </summary>
	public MSGS2C_FAMILY_MEMBERONLINE() : base(12) {}
}

/*Class MSGS2C_FAMILY_MEMBEROFFLINE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_MEMBEROFFLINE : MSGS2C_FAMILY
{
	[Member(0)]
	public uint roleid;
	public MSGS2C_FAMILY_MEMBEROFFLINE() : base(13) {}
}

/*Class MSGS2C_FAMILY_REMOVEMEMBER : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_REMOVEMEMBER : MSGS2C_FAMILY
{
	[Member(0)]
	public uint roleid;
	public MSGS2C_FAMILY_REMOVEMEMBER() : base(14)
	{
		roleid = 0;
	}
}

/*Class MSGS2C_FAMILY_CHANGENOTICE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_CHANGENOTICE : MSGS2C_FAMILY
{
	/// <summary>
	/// Byte length of strNotice, named by the attribute; GetNotice does not read it.
	/// </summary>
	[Member(0, "strNotice")]
	public int num;
	[Member(1)]
	public byte[] strNotice;
	public MSGS2C_FAMILY_CHANGENOTICE() : base(15)
	{
		num = 0;
	}
	/// <summary>
	/// Decodes the whole strNotice array with CONST.MyEncoding, whatever num holds, and returns an
	/// empty string instead of null when no array is set.
	/// </summary>
	public string GetNotice()
	{
		if (strNotice == null)
		{
			return String.Empty;
		}
		return CONST.MyEncoding.GetString(strNotice);
	}
}

/*Class MSGS2C_FAMILY_BUILDINGLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_BUILDINGLIST : MSGS2C_FAMILY
{
	[Member(0, "builds")]
	public int num;
	/// <summary>
	/// Each element is a two-byte type and level pair; subtype 17 sends one such pair for a single
	/// building change.
	/// </summary>
	[Member(1)]
	public TradeBuildInfo[] builds;
	public MSGS2C_FAMILY_BUILDINGLIST() : base(16)
	{
		num = 0;
	}
}

/*Class TradeBuildInfo*/
public class TradeBuildInfo
{
	[Member(0)]
	public byte type;
	[Member(1)]
	public byte level;
}

/*Class MSGS2C_FAMILY_BUILDLEVELCHANGE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_BUILDLEVELCHANGE : MSGS2C_FAMILY
{
	[Member(0)]
	public TradeBuildInfo bInfo;
	public MSGS2C_FAMILY_BUILDLEVELCHANGE() : base(17) {}
}

/*Class MSGS2C_FAMILY_APPLYRESULT : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_APPLYRESULT : MSGS2C_FAMILY
{
	[Member(0)]
	public uint familyid;
	/// <summary>
	/// Subtype 22 sits between 21 and 23 in number, though the class appears before 18 to 21 in
	/// this file.
	/// </summary>
	public MSGS2C_FAMILY_APPLYRESULT() : base(22)
	{
		familyid = 0;
	}
}

/*Class MSGS2C_FAMILY_RECORDLOGLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_RECORDLOGLIST : MSGS2C_FAMILY
{
	[Member(0, "data")]
	public int num;
	[Member(1)]
	public byte[] data;
	public MSGS2C_FAMILY_RECORDLOGLIST() : base(18)
	{
		num = 0;
	}
}

/*Class MSGS2C_FAMILY_ADDRECORDLOG : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ADDRECORDLOG : MSGS2C_FAMILY
{
	[Member(0, "data")]
	public int num;
	[Member(1)]
	public byte[] data;
	/// <summary>
	/// Same count-and-bytes layout as RECORDLOGLIST, but this constructor does not set num, so it
	/// keeps the C# default of 0.
	/// </summary>
	public MSGS2C_FAMILY_ADDRECORDLOG() : base(19) {}
}

/*Class MSGS2C_FAMILY_CREATERESULT : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_CREATERESULT : MSGS2C_FAMILY
{
	[Member(0)]
	public byte result;
	[Member(1)]
	public uint familyid;
	/// <summary>
	/// Only result is zeroed; familyid keeps its default 0.
	/// </summary>
	public MSGS2C_FAMILY_CREATERESULT() : base(20)
	{
		result = 0;
	}
}

/*Class MSGS2C_FAMILY_FAMILY_JOINRESULT : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_FAMILY_JOINRESULT : MSGS2C_FAMILY
{
	[Member(0)]
	public uint familyid;
	public MSGS2C_FAMILY_FAMILY_JOINRESULT() : base(21) {}
}

/*Class MSGS2C_FAMILY_PRAYINFO : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_PRAYINFO : MSGS2C_FAMILY
{
	[Member(0)]
	public uint prayscore;
	[Member(1)]
	public uint goldcount;
	[Member(2)]
	public uint gemcount;
	[Member(3)]
	public byte mType;
	/// <summary>
	/// The three counters are zeroed, and mType keeps its default 0.
	/// </summary>
	public MSGS2C_FAMILY_PRAYINFO() : base(23)
	{
		prayscore = 0;
		goldcount = 0;
		gemcount = 0;
	}
}

/*Class MSGS2C_FAMILY_SKILLLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_SKILLLIST : MSGS2C_FAMILY
{
	[Member(0, "data")]
	public int num;
	[Member(1)]
	public TradeServerskill[] data;
	public MSGS2C_FAMILY_SKILLLIST() : base(24)
	{
		num = 0;
	}
}

/*Class MSGS2C_FAMILY_UPDATESKILL : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_UPDATESKILL : MSGS2C_FAMILY
{
	[Member(0)]
	public TradeServerskill upSkill;
	/// <summary>
	/// Allocated up front, so upSkill is never null on a new instance, unlike the single-record
	/// fields of the other family messages.
	/// </summary>
	public MSGS2C_FAMILY_UPDATESKILL() : base(25)
	{
		upSkill = new TradeServerskill();
	}
}

/*Class MSGS2C_FAMILY_WINEDATA : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_WINEDATA : MSGS2C_FAMILY
{
	/// <summary>
	/// Same cumuexp and cumulilian types as WINERESULT (ulong and int), but paired with the current
	/// level and reward factor instead of maximums.
	/// </summary>
	[Member(0)]
	public int level;
	[Member(1)]
	public float rewardfactor;
	[Member(2)]
	public ulong cumuexp;
	[Member(3)]
	public int cumulilian;
	public MSGS2C_FAMILY_WINEDATA() : base(27)
	{
		level = 0;
		rewardfactor = 0;
		cumuexp = 0;
		cumulilian = 0;
	}
}

/*Class MSGS2C_FAMILY_WINERESULT : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_WINERESULT : MSGS2C_FAMILY
{
	[Member(0)]
	public int maxplayernum;
	[Member(1)]
	public float maxrewardfactor;
	[Member(2)]
	public ulong cumuexp;
	[Member(3)]
	public int cumulilian;
	public MSGS2C_FAMILY_WINERESULT() : base(28)
	{
		maxplayernum = 0;
		maxrewardfactor = 0;
		cumuexp = 0;
		cumulilian = 0;
	}
}

/*Class MSGS2C_FAMILY_DICE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_DICE : MSGS2C_FAMILY
{
	[Member(0)]
	public int nRandNumber;
	[Member(1)]
	public int nReplayGem;
	[Member(2)]
	public int nRewardType;
	public MSGS2C_FAMILY_DICE() : base(29)
	{
		nRandNumber = 0;
		nReplayGem = 0;
		nRewardType = 0;
	}
}

/*Class MSG_LOGIC2C_FAMILYDICE_SCOREINFO : Inherit MSGS2C_FAMILY*/
public class MSG_LOGIC2C_FAMILYDICE_SCOREINFO : MSGS2C_FAMILY
{
	/// <summary>
	/// Despite its different prefix this is a family message, subtype 30, and it is built the same
	/// way as its neighbours.
	/// </summary>
	[Member(0)]
	public byte type;
	[Member(1)]
	public int selfscore;
	public MSG_LOGIC2C_FAMILYDICE_SCOREINFO() : base(30) {}
}

/*Class MSGS2C_DICE_WEEKRETURN : Inherit MSGS2C_FAMILY*/
public class MSGS2C_DICE_WEEKRETURN : MSGS2C_FAMILY
{
	/// <summary>
	/// No fields; subtype 38 alone carries the meaning.
	/// </summary>
	public MSGS2C_DICE_WEEKRETURN() : base(38) {}
}

/*Class MSGS2C_FAMILY_DICE_STAGEREWARD : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_DICE_STAGEREWARD : MSGS2C_FAMILY
{
	[Member(0)]
	public byte stage;
	[Member(1)]
	public byte isget;
	public MSGS2C_FAMILY_DICE_STAGEREWARD() : base(32)
	{
		stage = 0;
		isget = 0;
	}
}

/*Class MSGS2C_FAMILY_GETDAYREWARD : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_GETDAYREWARD : MSGS2C_FAMILY
{
	public MSGS2C_FAMILY_GETDAYREWARD() : base(33) {}
}

/*Class MSGS2C_FAMILY_HUNT_TOTALSTATE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_HUNT_TOTALSTATE : MSGS2C_FAMILY
{
	[Member(0)]
	public byte id;
	public MSGS2C_FAMILY_HUNT_TOTALSTATE() : base(34)
	{
		id = 0;
	}
}

/*Class MSGS2C_FAMILY_HUNT_OPEN : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_HUNT_OPEN : MSGS2C_FAMILY
{
	/// <summary>
	/// The count is a uint here, while the other family lists use int.
	/// </summary>
	[Member(0, "data")]
	public uint num;
	[Member(1)]
	public OwnBossState[] data;
	public MSGS2C_FAMILY_HUNT_OPEN() : base(35)
	{
		num = 0;
	}
}

/*Class OwnBossState*/
public class OwnBossState
{
	/// <summary>
	/// Two-byte id and state pair used as the elements of the hunt-open list.
	/// </summary>
	[Member(0)]
	public byte id;
	[Member(1)]
	public byte state;
}

/*Class MSGS2C_FAMILY_HUNT_STARTTIME : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_HUNT_STARTTIME : MSGS2C_FAMILY
{
	[Member(0)]
	public uint starttime;
	public MSGS2C_FAMILY_HUNT_STARTTIME() : base(36) {}
}

/*Class MSGS2C_FAMILY_HUNT_STARTRESULT : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_HUNT_STARTRESULT : MSGS2C_FAMILY
{
	public MSGS2C_FAMILY_HUNT_STARTRESULT() : base(37) {}
}

/*Class MSGS2C_FAMILY_ALLLIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ALLLIST : MSGS2C_FAMILY
{
	[Member(0, "data")]
	public int num;
	[Member(1)]
	public TradeSocialInfo[] data;
	public MSGS2C_FAMILY_ALLLIST() : base(39)
	{
		num = 0;
	}
}

/*Class TradeSocialInfo*/
public class TradeSocialInfo
{
	/// <summary>
	/// Per-family entry of the all-families list under subtype 39.
	/// </summary>
	[Member(0)]
	public uint familyid;
	[Member(1, 32)]
	public string familyName;
	[Member(2)]
	public uint LeaderID;
	[Member(3, 32)]
	public string szLeaderName;
	[Member(4)]
	public uint knightID;
	[Member(5)]
	public uint fightpower;
	[Member(6)]
	public byte familylevel;
	[Member(7)]
	public byte number;
	[Member(8)]
	public byte maxnumber;
	[Member(9)]
	public uint tradeGrade;
	[Member(10)]
	public uint rank;
	/// <summary>
	/// Carries no Member attribute, unlike the numbered fields above it, so it is not one of this
	/// record's listed members.
	/// </summary>
	public byte _relation;
	/// <summary>
	/// Plain cast of _relation to TradeSocialType, so any byte value passes through, including
	/// values with no named enum member.
	/// </summary>
	public TradeSocialType relation
	{
	    get { return (TradeSocialType)_relation; }
	}
}

/*Class MSGS2C_FAMILY_APPLY_ALLIANCE : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_APPLY_ALLIANCE : MSGS2C_FAMILY
{
	[Member(0)]
	public uint srcfamilyid;
    /// <summary>
    /// Name field of width 32 that comes after the requesting family's id.
    /// </summary>
    [Member(1, 32)]
    public string srcfamilyname;
    public MSGS2C_FAMILY_APPLY_ALLIANCE() : base(40)
	{
		srcfamilyid = 0;
	}
}

/*Class MSGS2C_FAMILY_RELATION : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_RELATION : MSGS2C_FAMILY
{
	/// <summary>
	/// Two ids come before the list, so the foe count is member 2 and foeList member 3; the count
	/// names foeList through the attribute.
	/// </summary>
	[Member(0)]
	public uint allianceid;
	[Member(1)]
	public uint alliancefamilyid;
	[Member(2, "foeList")]
	public int num;
	[Member(3)]
	public uint[] foeList;
	public MSGS2C_FAMILY_RELATION() : base(41)
	{
		allianceid = 0;
		alliancefamilyid = 0;
		num = 0;
	}
}

/*Class MSGS2C_FAMILY_ALLIANCEINFO : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ALLIANCEINFO : MSGS2C_FAMILY
{
	[Member(0)]
	public uint allianceid;
	[Member(1)]
	public uint alliancefamilyid;
	public MSGS2C_FAMILY_ALLIANCEINFO() : base(42)
	{
		allianceid = 0;
		alliancefamilyid = 0;
	}
}

/*Class MSGS2C_FAMILY_ADD_ENMITY : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_ADD_ENMITY : MSGS2C_FAMILY
{
	[Member(0)]
	public uint familyid;
    /// <summary>
    /// Subtype 43 adds a family id, and subtype 44 below removes one with the same single-field
    /// shape.
    /// </summary>
    private MSGS2C_FAMILY_ADD_ENMITY() : base(43)
	{
		familyid = 0;
	}
}

/*Class MSGS2C_FAMILY_DEL_ENMITY : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_DEL_ENMITY : MSGS2C_FAMILY
{
	[Member(0)]
	public uint familyid;
    public MSGS2C_FAMILY_DEL_ENMITY() : base(44)
	{
		familyid = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_LIST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_VITALITY_LIST : MSGS2C_FAMILY
{
	/// <summary>
	/// Raw bytes again; this family vitality group (45 to 50) has MISC counterparts below that use
	/// MSG2C_MISC_TYPE values instead.
	/// </summary>
	[Member(0, "data")]
	public int num;
	[Member(1)]
	public byte[] data;
	public MSGS2C_FAMILY_VITALITY_LIST() : base(45)
	{
		num = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_REACH : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_VITALITY_REACH : MSGS2C_FAMILY
{
	[Member(0)]
	public int nVitalityID;
	[Member(1)]
	public int nCurPoint;
	public MSGS2C_FAMILY_VITALITY_REACH() : base(46)
	{
		nVitalityID = 0;
		nCurPoint = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_STAGE_REACH : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_VITALITY_STAGE_REACH : MSGS2C_FAMILY
{
	[Member(0)]
	public int nStageID;
	public MSGS2C_FAMILY_VITALITY_STAGE_REACH() : base(47)
	{
		nStageID = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_REWARD : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_VITALITY_REWARD : MSGS2C_FAMILY
{
	[Member(0)]
	public int nVitalityID;
	[Member(1)]
	public int nType;
	public MSGS2C_FAMILY_VITALITY_REWARD() : base(48)
	{
		nVitalityID = 0;
		nType = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_REFRESH : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_VITALITY_REFRESH : MSGS2C_FAMILY
{
	[Member(0)]
	public int nVitalityID;
	[Member(1)]
	public int nCurVal;
	public MSGS2C_FAMILY_VITALITY_REFRESH() : base(49)
	{
		nVitalityID = 0;
		nCurVal = 0;
	}
}

/*Class MSGS2C_FAMILY_VITALITY_CLEAR : Inherit MSGS2C_FAMILY */
public class MSGS2C_FAMILY_VITALITY_CLEAR : MSGS2C_FAMILY
{
	public MSGS2C_FAMILY_VITALITY_CLEAR() : base(50) {}
}

/*Class MSGS2C_FAMILY_TURNTABLEQUEST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_TURNTABLEQUEST : MSGS2C_FAMILY
{
	[Member(0)]
	public uint nFamilyExp;
	public MSGS2C_FAMILY_TURNTABLEQUEST() : base(52)
	{
		nFamilyExp = 0;
	}
}

/*Class MSGS2C_FAMILY_QFINSHQUEST : Inherit MSGS2C_FAMILY*/
public class MSGS2C_FAMILY_QFINSHQUEST : MSGS2C_FAMILY
{
	/// <summary>
	/// No fields; subtype 54 is the highest family subtype used here.
	/// </summary>
	public MSGS2C_FAMILY_QFINSHQUEST() : base(54) {}
}

/* Class MSGS2C_MISC_RECHARGE_GOODS : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_RECHARGE_GOODS : MSGS2C_MISC
{
	[Member(0)]
	public int nSumGem;
    /// <summary>
    /// Width 64 here; every other string in these classes uses 32.
    /// </summary>
    [Member(1, 64)]
    public string orderid;
    /// <summary>
    /// MISC subtypes come from MSG2C_MISC_TYPE, except VITALITY_CLEAR and OCCSTAGE_CONSTELLATION,
    /// which pass literal numbers.
    /// </summary>
    public MSGS2C_MISC_RECHARGE_GOODS() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_RECHARGE_GOODS)
	{
		nSumGem = 0;
	}
}

/*Class MSGS2C_MISC_VITALITY_REACH : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_VITALITY_REACH : MSGS2C_MISC
{
    [Member(0)]
    public int nVitalityID;
    [Member(1)]
    public int nCurPoint;
    /// <summary>
    /// doNum and isRealReach are fields the family version under subtype 46 does not have.
    /// </summary>
    [Member(2)]
    public int doNum;
    [Member(3)]
    public byte isRealReach;
    /// <summary>
    /// Only nVitalityID is zeroed; the other three fields keep their C# default of 0.
    /// </summary>
    public MSGS2C_MISC_VITALITY_REACH() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REACH)
	{
		nVitalityID = 0;
	}
}

/* Class MSGS2C_MISC_VITALITY_STAGE_REACH : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_VITALITY_STAGE_REACH : MSGS2C_MISC
{
	[Member(0)]
	public int nStageID;
	public MSGS2C_MISC_VITALITY_STAGE_REACH() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_STAGE_REACH)
	{
		nStageID = 0;
	}
}

/*Class MSGS2C_MISC_VITALITY_REWARD : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_VITALITY_REWARD : MSGS2C_MISC
{
	[Member(0)]
	public int nVitalityID;
	[Member(1)]
	public int nType;
	public MSGS2C_MISC_VITALITY_REWARD() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REWARD)
	{
		nVitalityID = 0;
	}
}

/*Class MSGS2C_MISC_VITALITY_REFRESH : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_VITALITY_REFRESH : MSGS2C_MISC
{
	[Member(0)]
	public int nVitalityID;
	[Member(1)]
	public int nCurVal;
	public MSGS2C_MISC_VITALITY_REFRESH() : base((byte)MSG2C_MISC_TYPE.MSG2C_MISC_VITALITY_REFRESH)
	{
		nVitalityID = 0;
		nCurVal = 0;
	}
}

/*Class MSGS2C_MISC_VITALITY_CLEAR : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_VITALITY_CLEAR : MSGS2C_MISC
{
	/// <summary>
	/// Passes the literal 40 instead of an MSG2C_MISC_TYPE member.
	/// </summary>
	public MSGS2C_MISC_VITALITY_CLEAR() : base(40) {}
}

/*Class MSGS2C_NEWMOVE : Inherit MSGLOGIC2C*/
public class MSGS2C_NEWMOVE : MSGLOGIC2C
{
	[Member(0)]
	public byte byType;
    /// <summary>
    /// Same delegate-with-zero pattern as MSGS2C_FAMILY, here under the enumGC_NEWMOVE command.
    /// </summary>
    public MSGS2C_NEWMOVE() : this(0)
	{
	}
    public MSGS2C_NEWMOVE(byte type) : base((byte)EMGametoScenecmd.enumGC_NEWMOVE)
	{
		byType = type;
	}
}

/* Class MSGS2C_PLAYERLEVELUP : Inherit MSGS2C_BASEMSG*/
public class MSGS2C_PLAYERLEVELUP : MSGS2C_BASEMSG
{
	/// <summary>
	/// Each level-up message names the player by nPlayerID and carries current, previous and next
	/// experience values.
	/// </summary>
	[Member(0)]
	public uint nPlayerID;
	[Member(1)]
	public int ucChangeLevel;
	[Member(2)]
	public ulong unExp;
	[Member(3)]
	public ulong unPrvExp;
	[Member(4)]
	public ulong unNextExp;
	[Member(5)]
	public ulong usBaseMaxHp;
	[Member(6)]
	public ushort usBaseMaxMp;
	public MSGS2C_PLAYERLEVELUP() : base(MSGPARAM.BASEMSG_LVUP)
	{
		nPlayerID = 0;
		ucChangeLevel = 0;
		unExp = 0;
		unPrvExp = 0;
		unNextExp = 0;
		usBaseMaxHp = 0;
		usBaseMaxMp = 0;
	}
}

/* Class MSGS2C_SETPLAYERLEVEL : Inherit MSGS2C_BASEMSG*/
public class MSGS2C_SETPLAYERLEVEL : MSGS2C_BASEMSG
{
	[Member(0)]
	public uint ucLevel;
	[Member(1)]
	public ulong unExp;
	[Member(2)]
	public ulong unNextExp;
	/// <summary>
	/// Carries the level together with the current and next experience values.
	/// </summary>
	public MSGS2C_SETPLAYERLEVEL() : base(MSGPARAM.BASEMSG_DEDUCTEXP)
	{
		ucLevel = 0;
		unExp = 0;
		unNextExp = 0;
	}
}

/* Class MSGS2C_PLAYER_RELOGIN : Inherit MSGS2C_BASEMSG */
public class MSGS2C_PLAYER_RELOGIN : MSGS2C_BASEMSG
{
	/// <summary>
	/// No fields; the literal 185 is the whole content beyond the base header.
	/// </summary>
	public MSGS2C_PLAYER_RELOGIN() : base(185) {}
};

/*Class MSGS2C_POLISH : Inherit MSGLOGIC2C*/
public class MSGS2C_POLISH : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;
    public MSGS2C_POLISH() : this(0)
	{
	}
	/// <summary>
	/// Recast messages share enumEQUIP_RECAST; derived classes set msgtype to 1 (drill) or 2
	/// (goods).
	/// </summary>
	public MSGS2C_POLISH(byte type) : base((byte)EMGametoScenecmd.enumEQUIP_RECAST)
	{
		msgtype = type;
	}
}

/*Class MSGS2C_POLISH_DRILL : Inherit MSGS2C_POLISH*/
public class MSGS2C_POLISH_DRILL : MSGS2C_POLISH
{
	[Member(0)]
	public uint goodid;
	[Member(1)]
	public int addon_prop;
	[Member(2)]
	public int addon_val;
	[Member(3)]
	public int addon_Num;
	/// <summary>
	/// All four result fields are zeroed, so a new instance reports goods 0 with no addon.
	/// </summary>
	public MSGS2C_POLISH_DRILL() : base(1)
	{
		goodid = 0;
		addon_prop = 0;
		addon_val = 0;
		addon_Num = 0;
	}
}

/*Class MSGS2C_POLISH_GOODS : Inherit MSGS2C_POLISH*/
public class MSGS2C_POLISH_GOODS : MSGS2C_POLISH
{
	/// <summary>
	/// No fields; subtype 2 alone is sent.
	/// </summary>
	public MSGS2C_POLISH_GOODS() : base(2)
	{
	}
}

/*Class MSGS2C_SETOFFLINEAF : Inherit MSGS2C_BASEMSG*/
public class MSGS2C_SETOFFLINEAF : MSGS2C_BASEMSG
{
	[Member(0)]
	public int _autohp_prop;
	[Member(1)]
	public int _automp_prop;
	[Member(2)]
	public int _autobuy;
	[Member(3)]
	public int _autosell;
	[Member(4)]
	public int _autodevour;
	[Member(5)]
	public int _autorelive;
	/// <summary>
	/// The 8 in the attribute matches the length allocated here and again in the constructor, so
	/// the attribute and both allocations have to be changed together.
	/// </summary>
	[Member(6, 8)]
	public int[] _autopickuplist = new int[8];
	public MSGS2C_SETOFFLINEAF() : base(MSGPARAM.BASEMSG_SETOFFLINEAF)
	{
		_autohp_prop = 0;
		_automp_prop = 0;
		_autobuy = 0;
		_autosell = 0;
		_autodevour = 0;
		_autorelive = 0;
		// Allocates a second time, replacing the array from the field initializer with a fresh
		// zeroed int[8].
		_autopickuplist = new int[8];
	}
}

/* Class MSGS2C_SETTLEMENTOFFLINEAF : Inherit MSGS2C_BASEMSG*/
public class MSGS2C_SETTLEMENTOFFLINEAF : MSGS2C_BASEMSG
{
	[Member(0)]
	public uint _costaf_time;
	[Member(1)]
	public uint _offlineaf_time;
	[Member(2)]
	public int _playerlevel;
	[Member(3)]
	public int _levelup;
	[Member(4)]
	public ulong _totalexp;
	[Member(5)]
	public int _totalcostgem;
	[Member(6)]
	public int _totalcostcoupons;
	[Member(7)]
	public uint _starttime;
	[Member(8)]
	public uint _lastdietime;
	[Member(9)]
	public int _dienum;
	[Member(10)]
	public int _killertype;
	/// <summary>
	/// The constructor does not allocate pickinfo, so it stays null on a new instance even though
	/// the attribute gives 6.
	/// </summary>
	[Member(11, 6)]
	public int[] pickinfo;
	public MSGS2C_SETTLEMENTOFFLINEAF() : base(MSGPARAM.BASEMSG_OFFLINEAFDATA)
	{
		_costaf_time = 0;
		_offlineaf_time = 0;
		_playerlevel = 0;
		_totalexp = 0;
		_levelup = 0;
		_totalcostgem = 0;
		_totalcostcoupons = 0;
		_starttime = 0;
		_lastdietime = 0;
		_dienum = 0;
		_killertype = 0;
	}
}

/*Class MSGS2C_NG : Inherit MSGLOGIC2C*/
public class MSGS2C_NG : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;
    public MSGS2C_NG() : this(0)
	{
	}
	/// <summary>
	/// Talent messages share enumSKILL_TALENT; derived classes choose msgtype from EMNGMSGType.
	/// </summary>
	public MSGS2C_NG(byte type) : base((byte)EMGametoScenecmd.enumSKILL_TALENT)
	{
		msgtype = type;
	}
}

/*Class MSGS2C_NG_POINT : Inherit MSGS2C_NG*/
public class MSGS2C_NG_POINT : MSGS2C_NG
{
	[Member(0)]
	public uint nPoint;
	public MSGS2C_NG_POINT() : base((byte)EMNGMSGType.NG_POINT)
	{
		nPoint = 0;
	}
}

/*Class MSGS2C_NG_ADD_POINT : Inherit MSGS2C_NG*/
public class MSGS2C_NG_ADD_POINT : MSGS2C_NG
{
	[Member(0)]
	public uint nID;
	/// <summary>
	/// nPoint is signed, unlike the uint point counts around it.
	/// </summary>
	[Member(1)]
	public int nPoint;
	[Member(2)]
	public uint nSurplusPoint;
	public MSGS2C_NG_ADD_POINT() : base((byte)EMNGMSGType.NG_ADD_POINT)
	{
		nID = 0;
		nPoint = 0;
		nSurplusPoint = 0;
	}
}

/*Class MSGS2C_NG_RESET : Inherit MSGS2C_NG*/
public class MSGS2C_NG_RESET : MSGS2C_NG
{
	[Member(0)]
	public uint nSurplusPoint;
	public MSGS2C_NG_RESET() : base((byte)EMNGMSGType.NG_RESET)
	{
		nSurplusPoint = 0;
	}
}

/*Class MSGS2C_WING : Inherit MSGLOGIC2C*/
public class MSGS2C_WING : MSGLOGIC2C
{
	[Member(0)]
	public byte msgtype;
    public MSGS2C_WING() : this(0)
	{
	}
    /// <summary>
    /// Wing messages share enumMSG_WING; derived classes choose msgtype from EMWingSystem.
    /// </summary>
    public MSGS2C_WING(byte type) : base((byte)EMGametoScenecmd.enumMSG_WING)
	{
		msgtype = type;
	}
}

/*Class MSGS2C_WING_COMPOSE : Inherit MSGS2C_WING*/
public class MSGS2C_WING_COMPOSE : MSGS2C_WING
{
	[Member(0)]
	public byte nResult;
	public MSGS2C_WING_COMPOSE() : base((byte)EMWingSystem.WING_COMPOSE_RESULT)
	{
		nResult = 0;
	}
}

/*Class MSGS2C_WING_EVOLUTION : Inherit MSGS2C_WING*/
public class MSGS2C_WING_EVOLUTION : MSGS2C_WING
{
	[Member(0)]
	public uint nEquipID;
	[Member(1)]
	public int nResult;
	/// <summary>
	/// Result code paired with the equipment id it applies to.
	/// </summary>
	private MSGS2C_WING_EVOLUTION() : base((byte)EMWingSystem.WING_EVOLUTION_RESULT)
	{
		nEquipID = 0;
		nResult = 0;
	}
}

/*Class MSGS2C_WING_LEVELUP : Inherit MSGS2C_WING*/
public class MSGS2C_WING_LEVELUP : MSGS2C_WING
{
	[Member(0)]
	public uint nLevel;
	/// <summary>
	/// The level comes with the experience held inside that level.
	/// </summary>
	[Member(1)]
	public ulong lCurExp;
	public MSGS2C_WING_LEVELUP() : base((byte)EMWingSystem.WING_LEVELUP)
	{
		nLevel = 0;
		lCurExp = 0;
	}
}

/*Class MSGS2C_WING_FEED_SOUL : Inherit MSGS2C_WING*/
public class MSGS2C_WING_FEED_SOUL : MSGS2C_WING
{
	[Member(0)]
	public uint nSoulID;
	[Member(1)]
	public int nCurCount;
	public MSGS2C_WING_FEED_SOUL() : base((byte)EMWingSystem.WING_FEED_SOUL)
	{
		nSoulID = 0;
		nCurCount = 0;
	}
}

/*Class MSGS2C_WING_JINGLIAN : Inherit MSGS2C_WING*/
public class MSGS2C_WING_JINGLIAN : MSGS2C_WING
{
	[Member(0)]
	public uint listid;
	/// <summary>
	/// The refine message carries exp alongside level; the activation message under WING_JIHUO
	/// carries only listid and level.
	/// </summary>
	[Member(1)]
	public ulong exp;
	[Member(2)]
	public uint level;
	public MSGS2C_WING_JINGLIAN() : base((byte)EMWingSystem.WING_JINGLIAN)
	{
		listid = 0;
		exp = 0;
		level = 0;
	}
}

/*Class MSGS2C_WING_JIHUO : Inherit MSGS2C_WING*/
public class MSGS2C_WING_JIHUO : MSGS2C_WING
{
	[Member(0)]
	public uint listid;
	[Member(1)]
	public uint level;
	public MSGS2C_WING_JIHUO() : base((byte)EMWingSystem.WING_JIHUO)
	{
		listid = 0;
		level = 0;
	}
}

/*Class MSGS2C_MISC_OCCSTAGEUP : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_OCCSTAGEUP : MSGS2C_MISC
{
	[Member(0)]
	public byte nOccStage;
	[Member(1)]
	public uint nPlayerID;
	/// <summary>
	/// The subtype is taken from SubMSG2C_MISC_GODSOCCUPY_STAGE, and the player id follows the
	/// stage byte.
	/// </summary>
	public MSGS2C_MISC_OCCSTAGEUP() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GODSOCCUPY_STAGE)
	{
		nOccStage = 0;
		nPlayerID = 0;
	}
}

/*Class MSGS2C_MISC_OCCSTAGE_CONSTELLATION : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_OCCSTAGE_CONSTELLATION : MSGS2C_MISC
{
	/// <summary>
	/// No fields; the literal 105 alone identifies the message.
	/// </summary>
	public MSGS2C_MISC_OCCSTAGE_CONSTELLATION() : base(105) {}
}

/*Class MSGS2C_MISC_FIVEOCCSTAGE_INFO : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_FIVEOCCSTAGE_INFO : MSGS2C_MISC
{
    /// <summary>
    /// Zeroed in the constructor along with both counters, so a new instance reads as not a login
    /// push.
    /// </summary>
    [Member(0)]
    public byte bIsLogin;
    [Member(1)]
    public int nOpened;
    [Member(2)]
    public int nReadyOpen;
    public MSGS2C_MISC_FIVEOCCSTAGE_INFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_PLAYER_SW_NUM_INFO)
    {
        bIsLogin = 0;
        nOpened = 0;
        nReadyOpen = 0;
    }
}

/*Class MSGS2C_MISC_CRYSTALDIAL_RESULT : Inherit MSGS2C_MISC*/
public class MSGS2C_MISC_CRYSTALDIAL_RESULT : MSGS2C_MISC
{
	[Member(0)]
	public byte rindex;
	[Member(1)]
	public uint gembeforeadd;
	/// <summary>
	/// Only rindex is zeroed; gembeforeadd keeps its C# default of 0.
	/// </summary>
	public MSGS2C_MISC_CRYSTALDIAL_RESULT() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_TURN_TABLE)
	{
		rindex = 0;
	}
}
