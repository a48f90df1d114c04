/*
 * Declares server-to-client message classes whose public fields form the message payload, each
 * field tagged with a MemberAttribute index. The family bases MSGS2C_NEWPET, MSGS2C_BATTLE,
 * MSGS2C_COLLECT, MSGS2C_SIGN and MSGS2C_MC pass a fixed command byte to MSGLOGIC2C and store a
 * subtype byte that each derived constructor supplies. MSGS2C_PRE and MSGS2C_MISC subclasses pass
 * their subtype straight to their base. A variable-length array is preceded by an int count whose
 * attribute names that array, while other arrays and strings carry a numeric size argument
 * instead. Two list messages add a ChangeData step that moves the received array into a sorted
 * showList, and FirstRechargeInfo builds its reward list lazily through reflection over its
 * numbered fields.
 */
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Privilege-goods offer with an ID, start and end times, two gem prices, four display strings, and
/// a GoodsInfo array with its count. The constructor passes ADDPRESUBTYPE.PREPRIVILEGEGOODS to
/// MSGS2C_PRE. The string and array fields stay null until filled.
/// </summary>
public class MSGS2C_PRE_PRIVILEGEGOODS : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID;
	[MemberAttribute(1)]
	public uint nStartTime;
	[MemberAttribute(2)]
	public uint nEndTime;
	[MemberAttribute(3)]
	public uint nGemPrice;
	[MemberAttribute(4)]
	public uint nGemPriceNow;
	[MemberAttribute(5, 32)]
	public string szLeftStr;
	[MemberAttribute(6, 32)]
	public string szMiddleStr;
	[MemberAttribute(7, 32)]
	public string szRightStr;
	[MemberAttribute(8, 32)]
	public string szBottomStr;
	/// <summary>
	/// The attribute names the data field, pairing this count with the GoodsInfo array at index 10.
	/// </summary>
	[MemberAttribute(9, "data")]
	public int num;
	[MemberAttribute(10)]
	public GoodsInfo[] data;

	public MSGS2C_PRE_PRIVILEGEGOODS() : base((byte)ADDPRESUBTYPE.PREPRIVILEGEGOODS)
	{
		nID = 0;
		nStartTime = 0;
		nEndTime = 0;
		nGemPrice = 0;
		nGemPriceNow = 0;
		num = 0;
	}
}

public class MSGS2C_PRE_PRIVILEGEGOODSREWARD : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID;

	public MSGS2C_PRE_PRIVILEGEGOODSREWARD() : base((byte)ADDPRESUBTYPE.PREPRIVILEGEGOODSREWARD)
	{
		nID = 0;
	}
}

/// <summary>
/// Pet message base: sends EMGametoScenecmd.enumPET_MSG as the command byte and keeps the subtype
/// in PET_MSGTYPE. Derived classes pass subtypes 1 through 18 through the byte constructor.
/// </summary>
public class MSGS2C_NEWPET : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte PET_MSGTYPE;

	/// <summary>
	/// The parameterless constructor chains to the byte constructor with subtype 0.
	/// </summary>
	public MSGS2C_NEWPET() : this(0)
	{
	}

	public MSGS2C_NEWPET(byte utype) : base((byte)EMGametoScenecmd.enumPET_MSG)
	{
		PET_MSGTYPE = utype;
	}
}

/// <summary>
/// Added pets arrive as a raw byte array paired with num. Indices restart at 0 here even though
/// PET_MSGTYPE in the base class also uses index 0.
/// </summary>
public class MSGS2C_NEWPETADD : MSGS2C_NEWPET
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public byte[] data;

	public MSGS2C_NEWPETADD() : base(1)
	{
		num = 0;
	}
}

public class MSGS2C_NEWPETDEL : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetID;

	public MSGS2C_NEWPETDEL() : base(2)
	{
		nPetID = 0;
	}
}

/// <summary>
/// Subtype 12. nPetIndex is not assigned in the constructor and keeps the uint default of zero.
/// </summary>
public class MSGS2C_RANKQUALITY_REFRESH_NEWPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetIndex;
	[MemberAttribute(1)]
	public uint nPetID;
	[MemberAttribute(2)]
	public uint nQuality;
	[MemberAttribute(3)]
	public uint nRank;

	public MSGS2C_RANKQUALITY_REFRESH_NEWPET() : base(12)
	{
		nPetID = 0;
		nQuality = 0;
		nRank = 0;
	}
}

public class MSGS2C_PUTOUTNEWPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint petid;

	public MSGS2C_PUTOUTNEWPET() : base(3)
	{
		petid = 0;
	}
}

/// <summary>
/// Talent result, subtype 4, carrying a pet ID and a talent ID. Only nPetID is zeroed explicitly.
/// </summary>
public class MSGS2C_TALENTUPRESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetID;
	[MemberAttribute(1)]
	public uint TalentID;

	public MSGS2C_TALENTUPRESULT() : base(4)
	{
		nPetID = 0;
	}
}

public class MSGS2C_REVOKETALENTPOINTRESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetID;

	public MSGS2C_REVOKETALENTPOINTRESULT() : base(5)
	{
		nPetID = 0;
	}
}

/// <summary>
/// Subtype 6, carrying a pet ID plus two equipment IDs, one for on and one for off.
/// </summary>
public class MSGS2C_EQUIPNEWPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint petid;
	[MemberAttribute(1)]
	public uint onequipid;
	[MemberAttribute(2)]
	public uint offequipid;

	public MSGS2C_EQUIPNEWPET() : base(6)
	{
		petid = 0;
		onequipid = 0;
		offequipid = 0;
	}
}

public class MSGS2C_UNEQUIPNEWPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint petid;
	[MemberAttribute(1)]
	public uint offequipid;

	public MSGS2C_UNEQUIPNEWPET() : base(7)
	{
		petid = 0;
		offequipid = 0;
	}
}

public class MSGS2C_EQUIPUPUPLEVELNEWPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint equipid;
	[MemberAttribute(1)]
	public uint uplevel;

	public MSGS2C_EQUIPUPUPLEVELNEWPET() : base(8)
	{
		equipid = 0;
		uplevel = 0;
	}
}

public class MSGS2C_EQUIPSELLRESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nEquipID;

	public MSGS2C_EQUIPSELLRESULT() : base(9)
	{
		nEquipID = 0;
	}
}

public class MSGS2C_FRAGMENTCOMPOSERESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetIndex;
	[MemberAttribute(1)]
	public uint nCount;

	public MSGS2C_FRAGMENTCOMPOSERESULT() : base(10)
	{
		nPetIndex = 0;
		nCount = 0;
	}
}

public class MSGS2C_RANKUPRESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint nPetID;

	public MSGS2C_RANKUPRESULT() : base(11)
	{
		nPetID = 0;
	}
}

/// <summary>
/// Subtype 13. Pet IDs are held in an array with size argument 10 and no count field. The
/// constructor is private, so only code inside this class can create an instance.
/// </summary>
public class MSGS2C_DECOMPOSERESULT : MSGS2C_NEWPET
{
	[MemberAttribute(0, 10)]
	public uint[] nPetList;

	private MSGS2C_DECOMPOSERESULT() : base(13)
	{
	}
}

public class MSGS2C_FEEDCOUNTCHANGEPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint feedid;
	[MemberAttribute(1)]
	public uint count;

	public MSGS2C_FEEDCOUNTCHANGEPET() : base(14)
	{
		feedid = 0;
		count = 0;
	}
}

/// <summary>
/// Subtype 15 carries raw bytes paired with num, the same layout as the add message.
/// </summary>
public class MSGS2C_UPDATEPET : MSGS2C_NEWPET
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public byte[] data;

	public MSGS2C_UPDATEPET() : base(15)
	{
		num = 0;
	}
}

public class MSGS2C_FRAGMENTCOUNTCHANGEPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint fragmentid;
	[MemberAttribute(1)]
	public uint count;

	public MSGS2C_FRAGMENTCOUNTCHANGEPET() : base(16)
	{
		fragmentid = 0;
		count = 0;
	}
}

public class MSGS2C_ADDEQUIPPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public uint equipid;
	[MemberAttribute(1)]
	public uint equipindex;
	[MemberAttribute(2)]
	public uint uplevel;
	[MemberAttribute(3)]
	public uint equipos;

	public MSGS2C_ADDEQUIPPET() : base(17)
	{
		equipid = 0;
		equipindex = 0;
		uplevel = 0;
		equipos = 0;
	}
}

/// <summary>
/// Subtype 18, holding three int values that all start at zero.
/// </summary>
public class MSGS2C_OPENINTERFACEPET : MSGS2C_NEWPET
{
	[MemberAttribute(0)]
	public int nIndex;
	[MemberAttribute(1)]
	public int nQuality;
	[MemberAttribute(2)]
	public int nStarlv;

	public MSGS2C_OPENINTERFACEPET() : base(18)
	{
		nIndex = 0;
		nQuality = 0;
		nStarlv = 0;
	}
}

/// <summary>
/// Quick-battle base using EMGametoScenecmd.enumQuickBattleMsg, with the subtype kept in msgtype.
/// Derived classes use subtypes 1 to 5 and 7 to 12.
/// </summary>
public class MSGS2C_BATTLE : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_BATTLE() : this(0)
	{
	}

	public MSGS2C_BATTLE(byte type) : base((byte)EMGametoScenecmd.enumQuickBattleMsg)
	{
		msgtype = type;
	}
}

public class MSGS2C_BATTLE_MATCHINFO : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;
	[MemberAttribute(1)]
	public int playernum;
	[MemberAttribute(2)]
	public uint begintime;
	[MemberAttribute(3)]
	public int minlevel;
	[MemberAttribute(4)]
	public int maxlevel;

	public MSGS2C_BATTLE_MATCHINFO() : base(1)
	{
		mapid = 0;
		playernum = 0;
		begintime = 0;
		minlevel = 0;
		maxlevel = 0;
	}
}

public class MSGS2C_BATTLE_INVITEENTER : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;
	[MemberAttribute(1)]
	public int minlevel;
	[MemberAttribute(2)]
	public int maxlevel;

	public MSGS2C_BATTLE_INVITEENTER() : base(2)
	{
		mapid = 0;
		minlevel = 0;
		maxlevel = 0;
	}
}

public class MSGS2C_BATTLE_ENDMATCH : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;

	public MSGS2C_BATTLE_ENDMATCH() : base(3)
	{
		mapid = 0;
	}
}

/// <summary>
/// Team sync, subtype 4. It holds a count and an array of the nested CurTemInfo struct, each with a
/// player ID, a team number and a name.
/// </summary>
public class MSGS2C_BATTLE_SYNC_TEAMINFO : MSGS2C_BATTLE
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public CurTemInfo[] data;

	public MSGS2C_BATTLE_SYNC_TEAMINFO() : base(4)
	{
		num = 0;
	}

	public struct CurTemInfo
	{
		[MemberAttribute(0)]
		public uint playerid;
		[MemberAttribute(1)]
		public int team;
		[MemberAttribute(2, 32)]
		public string name;
	}
}

/// <summary>
/// Match result, subtype 5. It carries two kill totals, an MVP ID, own kills, assists, deaths and
/// exploit, two generic params, and a BattlePlayerRecord array paired with num.
/// </summary>
public class MSGS2C_BATTLE_RESULT : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int totalkills1;
	[MemberAttribute(1)]
	public int totalkills2;
	[MemberAttribute(2)]
	public uint mvpid;
	[MemberAttribute(3)]
	public int selfkills;
	[MemberAttribute(4)]
	public int selfassists;
	[MemberAttribute(5)]
	public int selfdies;
	[MemberAttribute(6)]
	public int selfexploit;
	[MemberAttribute(7)]
	public int param1;
	[MemberAttribute(8)]
	public int param2;
	[MemberAttribute(9, "data")]
	public int num;
	[MemberAttribute(10)]
	public BattlePlayerRecord[] data;

	public MSGS2C_BATTLE_RESULT() : base(5)
	{
		totalkills1 = 0;
		totalkills2 = 0;
		mvpid = 0;
		selfkills = 0;
		selfassists = 0;
		selfdies = 0;
		selfexploit = 0;
		param1 = 0;
		param2 = 0;
		num = 0;
	}
}

public class MSGS2C_BATTLE_KILLORASSISTNOTIFY : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public byte type;

	public MSGS2C_BATTLE_KILLORASSISTNOTIFY() : base(7)
	{
		type = 0;
	}
}

/// <summary>
/// Subtype 8 syncs positions as a counted array of BattleTeamPos.
/// </summary>
public class MSGS2C_BATTLE_SYNCPLAYERPOS : MSGS2C_BATTLE
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public BattleTeamPos[] data;

	public MSGS2C_BATTLE_SYNCPLAYERPOS() : base(8)
	{
		num = 0;
	}
}

/// <summary>
/// Position record with only the x and z floats, with no y component.
/// </summary>
public class BattleTeamPos
{
	[MemberAttribute(0)]
	public uint playerid;
	[MemberAttribute(1)]
	public float posx;
	[MemberAttribute(2)]
	public float posz;
}

/// <summary>
/// PVP messages reuse the battle base with subtypes 9 to 12.
/// </summary>
public class MSGS2C_PVP_MATCHINFO : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;
	[MemberAttribute(1)]
	public int playernum;
	[MemberAttribute(2)]
	public uint begintime;

	public MSGS2C_PVP_MATCHINFO() : base(9)
	{
		mapid = 0;
		playernum = 0;
		begintime = 0;
	}
}

public class MSGS2C_PVP_INVITEENTER : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;

	public MSGS2C_PVP_INVITEENTER() : base(10)
	{
		mapid = 0;
	}
}

public class MSGS2C_PVP_ENDMATCH : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;

	public MSGS2C_PVP_ENDMATCH() : base(11)
	{
		mapid = 0;
	}
}

public class MSGS2C_PVP_PLAYERLIST : MSGS2C_BATTLE
{
	[MemberAttribute(0)]
	public int mapid;
	/// <summary>
	/// The player list uses size argument 6 and has no count field, unlike the num-paired arrays
	/// elsewhere.
	/// </summary>
	[MemberAttribute(1, 6)]
	public MatchPlayerInfo[] data;

	public MSGS2C_PVP_PLAYERLIST() : base(12)
	{
		mapid = 0;
	}

	public struct MatchPlayerInfo
	{
		[MemberAttribute(0)]
		public uint id;
		[MemberAttribute(1)]
		public byte result;
		[MemberAttribute(2)]
		public byte occ;
		[MemberAttribute(3, 32)]
		public string szName;
	}
}

/// <summary>
/// Chat-link content sent with MSG2C_MISC_TYPE.SubMSG2C_MISC_SHARECONTENT, as raw bytes paired with
/// num. The constructor is private.
/// </summary>
public class MSGS2C_MISCCHATCLICK : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public uint nLinkType;
	[MemberAttribute(1, "data")]
	public int num;
	[MemberAttribute(2)]
	public byte[] data;

	private MSGS2C_MISCCHATCLICK() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_SHARECONTENT)
	{
		nLinkType = 0;
		num = 0;
	}
}

public class MSGS2C_MISC_FQA_STATE : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public byte state;

	public MSGS2C_MISC_FQA_STATE() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_FQA_STATE)
	{
		state = 0;
	}
}

/// <summary>
/// Carries a single zone ID. The constructor is private, so only code inside the class can create
/// an instance.
/// </summary>
public class MSGS2C_MISC_GETZONEINFO : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public int zoneid;

	private MSGS2C_MISC_GETZONEINFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GETSERVERSUBZONE)
	{
		zoneid = 0;
	}
}

/// <summary>
/// Passes the literal 201 as its MSGS2C_PRE subtype rather than an ADDPRESUBTYPE member. Its
/// strings start as string.Empty instead of null.
/// </summary>
public class MSGS2C_PRE_SPECIALQUESTLIST : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID;
	[MemberAttribute(1, 32)]
	public string szTitle;
	[MemberAttribute(2, 32)]
	public string szDesc;
	[MemberAttribute(3)]
	public byte nTotalRewardsState;
	/// <summary>
	/// Total rewards use size argument 6, while the quest entries that follow are counted by num.
	/// </summary>
	[MemberAttribute(4, 6)]
	public EverQuestTotalRewards[] goods;
	[MemberAttribute(5, "data")]
	public int num;
	[MemberAttribute(6)]
	public EverQuestList[] data;

	public MSGS2C_PRE_SPECIALQUESTLIST() : base(201)
	{
		nID = 0;
		szTitle = string.Empty;
		szDesc = string.Empty;
		nTotalRewardsState = 0;
	}
}

/// <summary>
/// One quest entry holding target and current values, a state byte, three strings, a type, and up
/// to six reward goods under size argument 6.
/// </summary>
public class EverQuestList
{
	[MemberAttribute(0)]
	public int nQuestID;
	[MemberAttribute(1)]
	public int nFinalValue;
	[MemberAttribute(2)]
	public int nCurValue;
	[MemberAttribute(3)]
	public byte nState;
	[MemberAttribute(4, 32)]
	public string szQuestDesc;
	[MemberAttribute(5, 32)]
	public string szGetDesc;
	[MemberAttribute(6, 32)]
	public string szRewardDesc;
	[MemberAttribute(7)]
	public int nType;
	[MemberAttribute(8, 6)]
	public EverQuestTotalRewards[] goods;
}

public class EverQuestTotalRewards
{
	[MemberAttribute(0)]
	public int nGoodsIndex;
	[MemberAttribute(1)]
	public int nGoodsNum;
}

/// <summary>
/// Progress update for a single quest, sent with ADDPRESUBTYPE.EVERQUESTREWARD.
/// </summary>
public class MSGS2C_PRE_SPECIALQUEST_CHANGENOTIFY : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID;
	[MemberAttribute(1)]
	public int nQuestID;
	[MemberAttribute(2)]
	public int nFinalValue;
	[MemberAttribute(3)]
	public int nCurValue;
	[MemberAttribute(4)]
	public byte nState;

	public MSGS2C_PRE_SPECIALQUEST_CHANGENOTIFY() : base((byte)ADDPRESUBTYPE.EVERQUESTREWARD)
	{
		nID = 0;
		nQuestID = 0;
		nFinalValue = 0;
		nCurValue = 0;
		nState = 0;
	}
}

public class MSGS2C_PRE_SPECIALQUEST_TOTALREWARDSSTATE : MSGS2C_PRE
{
	[MemberAttribute(0)]
	public int nID;
	[MemberAttribute(1)]
	public byte nTotalRewardsState;

	public MSGS2C_PRE_SPECIALQUEST_TOTALREWARDSSTATE() : base((byte)ADDPRESUBTYPE.EVERQUESTTOTALREWARD)
	{
		nID = 0;
		nTotalRewardsState = 0;
	}
}

/// <summary>
/// Field-less clear message that passes MSGS2C_PRE subtype 5.
/// </summary>
public class MSGS2C_PRE_SPECIALQUEST_CLEAR : MSGS2C_PRE
{
	public MSGS2C_PRE_SPECIALQUEST_CLEAR() : base(5)
	{
	}
}

/// <summary>
/// Collection base that passes the literal 89 as its command byte. Derived classes use subtypes 1
/// and 2.
/// </summary>
public class MSGS2C_COLLECT : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_COLLECT() : this(0)
	{
	}

	public MSGS2C_COLLECT(byte utype) : base(89)
	{
		msgtype = utype;
	}
}

public class MSGS2C_COLLECT_GETREWARD : MSGS2C_COLLECT
{
	[MemberAttribute(0)]
	public int id;
	[MemberAttribute(1)]
	public byte state;

	public MSGS2C_COLLECT_GETREWARD() : base(1)
	{
		id = 0;
		state = 0;
	}
}

public class MSGS2C_COLLECT_CHANGEVAR : MSGS2C_COLLECT
{
	[MemberAttribute(0)]
	public int id;
	[MemberAttribute(1)]
	public int subid;
	[MemberAttribute(2)]
	public int curvalue;
	[MemberAttribute(3)]
	public int collectstar;

	public MSGS2C_COLLECT_CHANGEVAR() : base(2)
	{
		id = 0;
		subid = 0;
		curvalue = 0;
		collectstar = 0;
	}
}

/// <summary>
/// Monthly sign-in base using EMGametoScenecmd.enumMONTHSIGN_MSG. Derived constructors pass SIGN
/// enum members, except the clear message, which passes 6.
/// </summary>
public class MSGS2C_SIGN : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_SIGN() : this(0)
	{
	}

	public MSGS2C_SIGN(byte type) : base((byte)EMGametoScenecmd.enumMONTHSIGN_MSG)
	{
		msgtype = type;
	}
}

public class MSGS2C_MONTHSIGN_GETINFO : MSGS2C_SIGN
{
	[MemberAttribute(0, 32)]
	public string szTitle;
	[MemberAttribute(1, 32)]
	public string szDesc;
	[MemberAttribute(2)]
	public byte ucMaxSignCount;
	[MemberAttribute(3)]
	public byte ucSignCount;
	[MemberAttribute(4)]
	public uint nBeginTime;
	[MemberAttribute(5)]
	public uint nEndTime;
	/// <summary>
	/// Day rewards use size argument 30 and extra rewards use the num count. Each ExtraReward in
	/// turn holds goods with size argument 4.
	/// </summary>
	[MemberAttribute(6, 30)]
	public SignDayReward[] nDayReward;
	[MemberAttribute(7, "data")]
	public int num;
	[MemberAttribute(8)]
	public ExtraReward[] data;

	public MSGS2C_MONTHSIGN_GETINFO() : base((byte)SIGN.SC_MONTHSIGN_GETINFO)
	{
		szTitle = string.Empty;
		szDesc = string.Empty;
		ucMaxSignCount = 0;
		ucSignCount = 0;
		nBeginTime = 0;
		nEndTime = 0;
		num = 0;
	}
}

public class SignDayReward
{
	[MemberAttribute(0)]
	public uint nGoodsIndex;
	[MemberAttribute(1)]
	public uint nGoodsNum;
	[MemberAttribute(2)]
	public byte ucVipLevel;
	[MemberAttribute(3)]
	public int nFactor;
}

public class ExtraReward
{
	[MemberAttribute(0)]
	public byte ucCount;
	[MemberAttribute(1)]
	public byte ucIsGet;
	[MemberAttribute(2, 4)]
	public ExtraRewardGoods[] RewardGoodsList;
}

public class ExtraRewardGoods
{
	[MemberAttribute(0)]
	public uint nGoodsIndex;
	[MemberAttribute(1)]
	public uint nGoodsNum;
}

/// <summary>
/// The constructor sets neither ucType nor ucSignCount, so both start at 0.
/// </summary>
public class MSGS2C_MONTHSIGN_DONE : MSGS2C_SIGN
{
	[MemberAttribute(0)]
	public byte ucType;
	[MemberAttribute(1)]
	public byte ucSignCount;

	public MSGS2C_MONTHSIGN_DONE() : base((byte)SIGN.SC_MONTHSIGN_DONE)
	{
	}
}

public class MSGS2C_MONTHSIGN_GETEXTRAREWARD : MSGS2C_SIGN
{
	[MemberAttribute(0)]
	public byte ucCount;
	[MemberAttribute(1)]
	public byte ucIsGet;

	public MSGS2C_MONTHSIGN_GETEXTRAREWARD() : base((byte)SIGN.SC_MONTHSIGN_GETEXTRAREWARD)
	{
		ucCount = 0;
		ucIsGet = 0;
	}
}

public class MSGS2C_MONTHSIGN_CLEAR : MSGS2C_SIGN
{
	public MSGS2C_MONTHSIGN_CLEAR() : base(6)
	{
	}
}

/// <summary>
/// Online-reward info: a description with size argument 128 and a rewards array paired with num.
/// showList holds the sorted copy that ChangeData produces.
/// </summary>
public class MSGS2C_MISC_ONLINEREWARDINFO : MSGS2C_MISC
{
	[MemberAttribute(0, 128)]
	public string desc;
	[MemberAttribute(1, "rewards")]
	public int num;
	[MemberAttribute(2)]
	public OnlineWelfareReward[] rewards;
	public List<OnlineWelfareReward> showList = new List<OnlineWelfareReward>();

	public MSGS2C_MISC_ONLINEREWARDINFO() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_ONLINEREWARDRESULT)
	{
		num = 0;
		desc = string.Empty;
	}

	/// <summary>
	/// Copies rewards into showList, sets rewards to null, and sorts by ascending uTime. Because
	/// rewards is nulled, a second call without new data clears showList and leaves it empty. For
	/// example, uTime values 600, 60 and 300 end up as 60, 300 and 600. Entries with equal uTime
	/// may end in any order because List.Sort is not stable.
	/// </summary>
	public void ChangeData()
	{
		showList.Clear();
		if (rewards != null)
		{
			for (int i = 0; i < rewards.Length; i++)
			{
				showList.Add(rewards[i]);
			}
		}
		rewards = null;
		showList.Sort(_SortL);
	}

	/// <summary>
	/// Returns 1 when rA is later, 0 when the two are equal, and -1 otherwise. Comparing directly
	/// keeps the result correct for any pair of uint values, where a subtraction could wrap.
	/// </summary>
	private int _SortL(OnlineWelfareReward rA, OnlineWelfareReward rB)
	{
		if (rA.uTime > rB.uTime)
			return 1;
		if (rA.uTime == rB.uTime)
			return 0;
		return -1;
	}
}

public class OnlineWelfareReward
{
	[MemberAttribute(0)]
	public uint uTime;
	[MemberAttribute(1)]
	public uint nRwdID;
	[MemberAttribute(2)]
	public uint nRwdCount;
	[MemberAttribute(3)]
	public byte nState;
}

public class MSGS2C_MISC_GETONLINERESULT : MSGS2C_MISC
{
	[MemberAttribute(0)]
	public uint time;
	[MemberAttribute(1)]
	public uint isget;

	public MSGS2C_MISC_GETONLINERESULT() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_GETONLINERTIME)
	{
		time = 0;
		isget = 0;
	}
}

/// <summary>
/// Level-welfare base using EMGametoScenecmd.enumMSG_LEVEL_REFARE. Subtypes 1 to 6 cover level
/// reward, first recharge and level fund, and subtypes 43 to 51 cover cloud buy.
/// </summary>
public class MSGS2C_MC : MSGLOGIC2C
{
	[MemberAttribute(0)]
	public byte msgtype;

	public MSGS2C_MC() : this(0)
	{
	}

	public MSGS2C_MC(byte type) : base((byte)EMGametoScenecmd.enumMSG_LEVEL_REFARE)
	{
		msgtype = type;
	}
}

/// <summary>
/// Cloud-buy activity, subtype 43. It carries times, the server remaining count, a special prize
/// index, count and price, a buy price, and up to 4 CouldGoods. activeEndTime is not assigned in
/// the constructor.
/// </summary>
public class MSGS2C_MC_CLOUDBUY_ACTIVITYINFO : MSGS2C_MC
{
	[MemberAttribute(0)]
	public uint activeEndTime;
	[MemberAttribute(1)]
	public uint nextrewardtime;
	[MemberAttribute(2)]
	public int serverremaincount;
	[MemberAttribute(3)]
	public uint speindex;
	[MemberAttribute(4)]
	public uint specount;
	[MemberAttribute(5)]
	public int spepricetype;
	[MemberAttribute(6)]
	public int speprice;
	[MemberAttribute(7)]
	public int buypricetype;
	[MemberAttribute(8)]
	public int buyprice;
	[MemberAttribute(9, 4)]
	public CouldGoods[] goods;

	public MSGS2C_MC_CLOUDBUY_ACTIVITYINFO() : base(43)
	{
		nextrewardtime = 0;
		serverremaincount = 0;
		speindex = 0;
		specount = 0;
		spepricetype = 0;
		speprice = 0;
		buypricetype = 0;
		buyprice = 0;
	}
}

public class CouldGoods
{
	[MemberAttribute(0)]
	public int goodsindex;
	[MemberAttribute(1)]
	public int goodscount;
}

public class MSGS2C_MC_CLOUDBUY_DELETEACTIVITY : MSGS2C_MC
{
	public MSGS2C_MC_CLOUDBUY_DELETEACTIVITY() : base(44)
	{
	}
}

/// <summary>
/// The count is paired with the rolename array, whose BuyCloudLogInfo entries each hold one name.
/// </summary>
public class MSGS2C_MC_CLOUDBUY_BUYRECORDLIST : MSGS2C_MC
{
	[MemberAttribute(0, "rolename")]
	public int num;
	[MemberAttribute(1)]
	public BuyCloudLogInfo[] rolename;

	public MSGS2C_MC_CLOUDBUY_BUYRECORDLIST() : base(45)
	{
		num = 0;
	}
}

public class BuyCloudLogInfo
{
	[MemberAttribute(0, 32)]
	public string RoleName;
}

public class MSGS2C_MC_CLOUDBUY_ADDBUYRECORD : MSGS2C_MC
{
	[MemberAttribute(0, 32)]
	public string rolename;

	public MSGS2C_MC_CLOUDBUY_ADDBUYRECORD() : base(46)
	{
	}
}

public class MSGS2C_MC_CLOUDBUY_CLEARBUYRECORD : MSGS2C_MC
{
	public MSGS2C_MC_CLOUDBUY_CLEARBUYRECORD() : base(47)
	{
	}
}

public class MSGS2C_MC_CLOUDBUY_REMAINCOUNT : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int serverremaincount;

	public MSGS2C_MC_CLOUDBUY_REMAINCOUNT() : base(48)
	{
		serverremaincount = 0;
	}
}

public class MSGS2C_MC_CLOUDBUY_BUYRETURN : MSGS2C_MC
{
	public MSGS2C_MC_CLOUDBUY_BUYRETURN() : base(49)
	{
	}
}

/// <summary>
/// Reward records are counted by num, which is paired with the logs array.
/// </summary>
public class MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST : MSGS2C_MC
{
	[MemberAttribute(0, "logs")]
	public int num;
	[MemberAttribute(1)]
	public CloudBuyLogInfo[] logs;

	public MSGS2C_MC_CLOUDBUY_REWARDRECORDLIST() : base(50)
	{
		num = 0;
	}
}

/// <summary>
/// Subtype 51 carries a single CloudBuyLogInfo rather than an array.
/// </summary>
public class MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD : MSGS2C_MC
{
	[MemberAttribute(0)]
	public CloudBuyLogInfo LogInfo;

	public MSGS2C_MC_CLOUDBUY_ADDREWARDRECORD() : base(51)
	{
	}
}

public class CloudBuyLogInfo
{
	[MemberAttribute(0)]
	public uint speindex;
	[MemberAttribute(1)]
	public uint specount;
	[MemberAttribute(2)]
	public uint rewardtime;
	[MemberAttribute(3, 32)]
	public string rolename;
}

/// <summary>
/// Level reward query, subtype 1. data is paired with num, and ChangeData turns it into the sorted
/// showList.
/// </summary>
public class MSGS2C_MC_LEVEL_QUERY : MSGS2C_MC
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public LevelWelfareReward[] data;
	public List<LevelWelfareReward> showList = new List<LevelWelfareReward>();

	public MSGS2C_MC_LEVEL_QUERY() : base(1)
	{
		num = 0;
	}

	/// <summary>
	/// Follows the same flow as the online-reward ChangeData: copy, null the data, then sort. A
	/// repeated call without new data leaves showList empty. The order is SortIndex ascending, then
	/// nLevel ascending.
	/// </summary>
	public void ChangeData()
	{
		showList.Clear();
		if (data != null)
		{
			for (int i = 0; i < data.Length; i++)
			{
				showList.Add(data[i]);
			}
		}
		data = null;
		showList.Sort(_SortL);
	}

	/// <summary>
	/// If A has SortIndex 2 and level 30 and B has SortIndex 1 and level 50, the result is 1, so B
	/// comes first. If both have SortIndex 1, levels 10 and 20 put level 10 first through the inner
	/// branch.
	/// </summary>
	private int _SortL(LevelWelfareReward rA, LevelWelfareReward rB)
	{
		if (rA.SortIndex < rB.SortIndex)
			return -1;
		if (rA.SortIndex == rB.SortIndex)
		{
			if (rA.nLevel < rB.nLevel)
				return -1;
			if (rA.nLevel > rB.nLevel)
				return 1;
		}
		if (rA.SortIndex > rB.SortIndex)
			return 1;
		// Reached only when both SortIndex and nLevel are equal.
		return 0;
	}
}

/// <summary>
/// nRwdID and nRwdCount are both declared with size argument 6.
/// </summary>
public class LevelWelfareReward
{
	[MemberAttribute(0)]
	public int nLevel;
	[MemberAttribute(1)]
	public int nAmountLimit;
	[MemberAttribute(2, 6)]
	public int[] nRwdID;
	[MemberAttribute(3, 6)]
	public int[] nRwdCount;
	[MemberAttribute(4)]
	public int nState;

	/// <summary>
	/// Recomputed on every read from nState and nAmountLimit. It is 1 when nState is 1 and the
	/// limit is -1 or positive, 2 when nState is 0, and 3 otherwise. So nState 1 with a limit of 0
	/// gives 3 and sorts after state-0 entries, as does any nState other than 0 or 1.
	/// </summary>
	public int SortIndex
	{
		get
		{
			if (nState == 1)
			{
				if (nAmountLimit == -1 || nAmountLimit > 0)
					return 1;
			}
			if (nState == 0)
				return 2;
			return 3;
		}
	}
}

public class MSGS2C_MC_LEVEL_REWARD : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int nLevel;
	[MemberAttribute(1)]
	public int nAmountLimit;
	[MemberAttribute(2)]
	public int state;

	/// <summary>
	/// Only nLevel is zeroed here; nAmountLimit and state keep the int default of 0.
	/// </summary>
	public MSGS2C_MC_LEVEL_REWARD() : base(2)
	{
		nLevel = 0;
	}
}

/// <summary>
/// First-recharge query, subtype 3, carrying a single FirstRechargeInfo.
/// </summary>
public class MSGS2C_MC_FSTRECHARGE_QUERY : MSGS2C_MC
{
	[MemberAttribute(0, "data")]
	public int num;
	[MemberAttribute(1)]
	public FirstRechargeInfo data;

	public MSGS2C_MC_FSTRECHARGE_QUERY() : base(3)
	{
		num = 0;
	}
}

/// <summary>
/// Holds five numbered name and count pairs plus a total, a status and a limit. goodsList turns the
/// pairs into ArenaReward items.
/// </summary>
public class FirstRechargeInfo
{
	[MemberAttribute(0)]
	public int nTotal;
	[MemberAttribute(1, 32)]
	public string szItemName_1;
	[MemberAttribute(2, 32)]
	public string szItemName_2;
	[MemberAttribute(3, 32)]
	public string szItemName_3;
	[MemberAttribute(4, 32)]
	public string szItemName_4;
	[MemberAttribute(5, 32)]
	public string szItemName_5;
	[MemberAttribute(6)]
	public int nCount_1;
	[MemberAttribute(7)]
	public int nCount_2;
	[MemberAttribute(8)]
	public int nCount_3;
	[MemberAttribute(9)]
	public int nCount_4;
	[MemberAttribute(10)]
	public int nCount_5;
	[MemberAttribute(11)]
	public int nStatus;
	[MemberAttribute(12)]
	public int nLimit;
	/// <summary>
	/// Backing cache for goodsList. Because it is public, setting it to null makes the next
	/// goodsList read rebuild the list from the current fields.
	/// </summary>
	public List<ArenaReward> goodsList_;

	/// <summary>
	/// Built on the first read and then returned as is, so later edits to the name or count fields
	/// are not seen until goodsList_ is cleared.
	/// </summary>
	public List<ArenaReward> goodsList
	{
		get
		{
			if (goodsList_ != null)
				return goodsList_;

			List<ArenaReward> list = new List<ArenaReward>();
			// Walks suffixes 1 through 5 and looks up szItemName_N and nCount_N by name. If either
			// field is missing, the pair is skipped and, when LOG.LogError is set, the name field
			// is logged.
			for (int index = 1; index < 6; index++)
			{
				string nameField = "szItemName_" + index;
				string countField = "nCount_" + index;
				FieldInfo nameInfo = GetType().GetField(nameField);
				FieldInfo countInfo = GetType().GetField(countField);
				if (nameInfo == null || countInfo == null)
				{
					if (LOG.LogError)
						UnityEngine.Debug.LogError("未找到的变量:" + nameField);
				}
				else
				{
					// Each name field must be non-null here, because ToString is called on its
					// value. The count is read back by formatting the int and parsing it again.
					string itemName = nameInfo.GetValue(this).ToString();
					int count = int.Parse(countInfo.GetValue(this).ToString());
					// Only pairs with a non-empty name and a positive count are kept. For example,
					// a named item with nCount_3 = 0 is dropped, so the list holds 0 to 5 items in
					// field order.
					if (!string.IsNullOrEmpty(itemName) && count > 0)
					{
						ArenaReward reward = new ArenaReward();
						reward.orgname = itemName;
						reward.count = count;
						list.Add(reward);
					}
				}
			}
			// Assigns the new list to the cache and returns it in one step.
			return goodsList_ = list;
		}
	}
}

public class MSGS2C_MC_FSTRECHARGE_REWARD : MSGS2C_MC
{
	public MSGS2C_MC_FSTRECHARGE_REWARD() : base(4)
	{
	}
}

public class MSGS2C_MC_LEVELFUND_PURCHASE : MSGS2C_MC
{
	public MSGS2C_MC_LEVELFUND_PURCHASE() : base(5)
	{
	}
}

/// <summary>
/// Level-fund reward, subtype 6, for a single level.
/// </summary>
public class MSGS2C_MC_LEVELFUND_REWARD : MSGS2C_MC
{
	[MemberAttribute(0)]
	public int nLevel;

	public MSGS2C_MC_LEVELFUND_REWARD() : base(6)
	{
		nLevel = 0;
	}
}
