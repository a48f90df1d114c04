/*
 * Defines the data shapes of server-to-client messages for buildings, depot moves, two arena
 * modes, PVP, item drops and several item and mount systems. The classes hold only fields and
 * constructors. Each field's MemberAttribute gives its ordinal as the first argument, and the
 * numbering restarts at 0 in every class. Most messages form families: a root class derives from
 * MSGLOGIC2C, passes one fixed command to that base and keeps a subtype byte in msgtype, and each
 * leaf passes its own subtype to the root. Every class can be built with no arguments and then
 * filled field by field.
 */
using System.Runtime.InteropServices;

/// <summary>
/// Building property update. It passes 5 straight to MSGS2C_BUILDING, and BUILDINGMATERIALCHANGE
/// passes 6, so the two are told apart by that number alone.
/// </summary>
public class MSGS2C_BUILDINGPROPERTYCHANGE : MSGS2C_BUILDING
{
    [MemberAttribute(0)]
    public uint buildingID;

    [MemberAttribute(1)]
    public uint buildingIndex;

    [MemberAttribute(2)]
    public uint hp;

    [MemberAttribute(3)]
    public uint maxhp;

    [MemberAttribute(4)]
    public uint level;

    [MemberAttribute(5)]
    public uint state;

    /// <summary>
    /// The zero assignments repeat the C# defaults for uint, so every property reads 0 until it is
    /// set.
    /// </summary>
    public MSGS2C_BUILDINGPROPERTYCHANGE() : base(5)
    {
        this.buildingID = 0u;
        this.buildingIndex = 0u;
        this.hp = 0u;
        this.maxhp = 0u;
        this.level = 0u;
        this.state = 0u;
    }
}

public class BUILDINGMATERIALCHANGE : MSGS2C_BUILDING
{
    [MemberAttribute(0)]
    public uint buildingID;

    /// <summary>
    /// The 32 here is found on every string field in this file.
    /// </summary>
    [MemberAttribute(1, 32)]
    public string materialname;

    [MemberAttribute(2)]
    public int num;

    /// <summary>
    /// materialname is not assigned, so it stays null, not empty, until the sender sets it.
    /// </summary>
    public BUILDINGMATERIALCHANGE() : base(6)
    {
        buildingID = 0u;
        num = 0;
    }
}

/// <summary>
/// Depot deposit result. It carries the backpack slot first and the depot slot second, the reverse
/// of MSGS2C_DEPOT_OUT. Both pass their number to MSGS2C_BACKPACK (7 here, 8 there).
/// </summary>
public class MSGS2C_DEPOT_IN : MSGS2C_BACKPACK
{
    [MemberAttribute(0)]
    public uint nBackPackGoodID;

    [MemberAttribute(1)]
    public byte nBackPackPosIndex;

    [MemberAttribute(2)]
    public byte nBackPackGoodNum;

    [MemberAttribute(3)]
    public uint nDepotGoodID;

    [MemberAttribute(4)]
    public byte nDepotPosIndex;

    [MemberAttribute(5)]
    public byte nDepotGoodNum;

    /// <summary>
    /// nBackPackGoodNum is not assigned here; as a byte field it still starts at 0.
    /// </summary>
    public MSGS2C_DEPOT_IN() : base(7)
    {
        this.nBackPackGoodID = 0;
        this.nBackPackPosIndex = 0;
        this.nDepotGoodID = 0;
        this.nDepotPosIndex = 0;
        this.nDepotGoodNum = 0;
    }
}

/// <summary>
/// Depot withdrawal result. It has the same six fields as MSGS2C_DEPOT_IN, but the depot triple
/// comes first, so code must not reuse one reader for both.
/// </summary>
public class MSGS2C_DEPOT_OUT : MSGS2C_BACKPACK
{
    [MemberAttribute(0)]
    public uint nDepotGoodID;

    [MemberAttribute(1)]
    public byte nDepotPosIndex;

    [MemberAttribute(2)]
    public byte nDepotGoodNum;

    [MemberAttribute(3)]
    public uint nBackPackGoodID;

    [MemberAttribute(4)]
    public byte nBackPackPosIndex;

    [MemberAttribute(5)]
    public byte nBackPackGoodNum;

    /// <summary>
    /// nDepotGoodNum is not assigned here, but it starts at 0 by default.
    /// </summary>
    public MSGS2C_DEPOT_OUT() : base(8)
    {
        this.nDepotGoodID = 0;
        this.nDepotPosIndex = 0;
        this.nBackPackGoodID = 0;
        this.nBackPackPosIndex = 0;
        this.nBackPackGoodNum = 0;
    }
}

/// <summary>
/// Raw payload for a depot slot. It passes 11 to MSGS2C_BACKPACK.
/// </summary>
public class MSGS2C_DEPOT_ADDGOOD : MSGS2C_BACKPACK
{
    [MemberAttribute(0)]
    public uint girdIndex;

    /// <summary>
    /// The attribute names the data field, so num is the count paired with the byte array after it.
    /// Set both together; data stays null until it is assigned.
    /// </summary>
    [MemberAttribute(1, "data")]
    public int num;

    [MemberAttribute(2)]
    public byte[] data;

    public MSGS2C_DEPOT_ADDGOOD() : base(11)
    {
        this.girdIndex = 0;
        this.num = 0;
    }
}

/// <summary>
/// Family root for the ranked arena messages. Every leaf below passes its subtype, from 1 through
/// 10, into msgtype, and the base always gets EMGametoScenecmd.enumMSG_Arena.
/// </summary>
public class MSGS2C_NEWARENA : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    /// <summary>
    /// The command enum value is narrowed to byte, so the base takes a single-byte command.
    /// </summary>
    public MSGS2C_NEWARENA(byte type) : base((byte)EMGametoScenecmd.enumMSG_Arena)
    {
        this.msgtype = type;
    }

    /// <summary>
    /// Chains to the typed constructor with 0, so a family instance built with no arguments has
    /// msgtype 0 and no leaf subtype.
    /// </summary>
    public MSGS2C_NEWARENA() : this(0)
    {
    }
}

/// <summary>
/// Opponent chosen by arena matching, subtype 1.
/// </summary>
public class MSGS2C_NEWARENA_MATCHRESULT : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public byte isrobot;

    [MemberAttribute(1, 32)]
    public string name;

    [MemberAttribute(2)]
    public byte occ;

    [MemberAttribute(3)]
    public int score;

    [MemberAttribute(4)]
    public int fightpower;

    [MemberAttribute(5)]
    public int petpower;

    [MemberAttribute(6)]
    public int rank;

    /// <summary>
    /// rank is not assigned, but it still starts at 0.
    /// </summary>
    public MSGS2C_NEWARENA_MATCHRESULT() : base(1)
    {
        isrobot = 0;
        // name starts as an empty string, unlike the element classes below, whose name fields stay
        // null until set.
        name = string.Empty;
        score = 0;
        occ = 0;
        fightpower = 0;
        petpower = 0;
    }
}

/// <summary>
/// Arena ranking page, subtype 2: the player's own rank, score, win count, cooldown and reward
/// flag, followed by a counted list of ArenaRankInfo rows.
/// </summary>
public class MSGS2C_NEWARENA_RANKLIST : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public int rank;

    [MemberAttribute(1)]
    public int score;

    [MemberAttribute(2)]
    public int wincount;

    [MemberAttribute(3)]
    public uint warcdtime;

    [MemberAttribute(4)]
    public byte isgetreward;

    /// <summary>
    /// num is uint here, while the byte-payload messages use int for their counts. The attribute
    /// pairs it with data.
    /// </summary>
    [MemberAttribute(5, "data")]
    public uint num;

    [MemberAttribute(6)]
    public ArenaRankInfo[] data;

    public MSGS2C_NEWARENA_RANKLIST() : base(2)
    {
        this.warcdtime = 0;
        this.score = 0;
        this.rank = 0;
        this.wincount = 0;
        this.isgetreward = 0;
        this.num = 0;
    }
}

/// <summary>
/// One row of the arena rank list. It has no constructor, so name is null and the numbers are 0
/// until they are filled.
/// </summary>
public class ArenaRankInfo
{
    [MemberAttribute(0)]
    public int rank;

    [MemberAttribute(1)]
    public uint roleid;

    [MemberAttribute(2, 32)]
    public string name;

    [MemberAttribute(3)]
    public byte occ;

    [MemberAttribute(4)]
    public byte headpic;

    [MemberAttribute(5)]
    public int score;
}

/// <summary>
/// Remaining arena attempts after a purchase, subtype 3.
/// </summary>
public class MSGS2C_NEWARENA_BUYCOUNTRESULT : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public uint remaincount;

    public MSGS2C_NEWARENA_BUYCOUNTRESULT() : base(3)
    {
        this.remaincount = 0u;
    }
}

/// <summary>
/// Details of the opponent being fought, subtype 4. It has the same fields as
/// MSGS2C_NEWARENA_MATCHRESULT plus lvl and headpic, in a different order, so ordinals don't line
/// up between the two.
/// </summary>
public class MSGS2C_NEWARENA_SUFFERINFO : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public int lvl;

    [MemberAttribute(1)]
    public byte isrobot;

    [MemberAttribute(2, 32)]
    public string name;

    [MemberAttribute(3)]
    public byte occ;

    [MemberAttribute(4)]
    public byte headpic;

    [MemberAttribute(5)]
    public int score;

    [MemberAttribute(6)]
    public int fightpower;

    [MemberAttribute(7)]
    public int petpower;

    [MemberAttribute(8)]
    public int rank;

    public MSGS2C_NEWARENA_SUFFERINFO() : base(4)
    {
        lvl = 0;
        isrobot = 0;
        occ = 0;
        headpic = 0;
        score = 0;
        fightpower = 0;
        petpower = 0;
        // rank is not assigned, but it starts at 0.
        name = string.Empty;
    }
}

/// <summary>
/// Arena battle history, subtype 5, as a count followed by ArenaRecord rows.
/// </summary>
public class MSGS2C_NEWARENA_RECORDLIST : MSGS2C_NEWARENA
{
    [MemberAttribute(0, "data")]
    public uint num;

    [MemberAttribute(1)]
    public ArenaRecord[] data;

    public MSGS2C_NEWARENA_RECORDLIST() : base(5)
    {
        num = 0u;
    }
}

/// <summary>
/// One past arena fight. Its name defaults to null because the class declares no constructor.
/// </summary>
public class ArenaRecord
{
    [MemberAttribute(0)]
    public uint roleid;

    [MemberAttribute(1, 32)]
    public string name;

    [MemberAttribute(2)]
    public byte occ;

    [MemberAttribute(3)]
    public byte headpic;

    [MemberAttribute(4)]
    public byte win;

    [MemberAttribute(5)]
    public int score;

    [MemberAttribute(6)]
    public int changescore;

    [MemberAttribute(7)]
    public uint time;
}

/// <summary>
/// Outcome and rewards of an arena fight, subtype 6.
/// </summary>
public class MSGS2C_NEWARENA_WARRESULT : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public int win;

    [MemberAttribute(1)]
    public int score;

    [MemberAttribute(2)]
    public int scorechange;

    [MemberAttribute(3)]
    public int bestscore;

    [MemberAttribute(4)]
    public int rewardgold;

    /// <summary>
    /// rewardexp is the only 64-bit field in this class, so its value can go beyond the int range
    /// of the other rewards.
    /// </summary>
    [MemberAttribute(5)]
    public ulong rewardexp;

    [MemberAttribute(6)]
    public int rewardhonour;

    [MemberAttribute(7)]
    public int winCount;

    [MemberAttribute(8)]
    public int winPerAdd;

    public MSGS2C_NEWARENA_WARRESULT() : base(6)
    {
        win = 0;
        score = 0;
        scorechange = 0;
        bestscore = 0;
        rewardgold = 0;
        rewardexp = 0;
        rewardhonour = 0;
        winCount = 0;
        winPerAdd = 0;
    }
}

/// <summary>
/// Opaque snapshot bytes for one role, subtype 7. num counts the bytes in data.
/// </summary>
public class MSGS2C_NEWARENA_SNAPDATA : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public uint roleid;

    [MemberAttribute(1, "data")]
    public int num;

    [MemberAttribute(2)]
    public byte[] data;

    public MSGS2C_NEWARENA_SNAPDATA() : base(7)
    {
        roleid = 0u;
        num = 0;
    }
}

/// <summary>
/// Arena cooldown update, subtype 8.
/// </summary>
public class MSGS2C_NEWARENA_CDTIME : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public uint warcdtime;

    public MSGS2C_NEWARENA_CDTIME() : base(8)
    {
        warcdtime = 0u;
    }
}

/// <summary>
/// Reward-claimed flag, subtype 9. It is a byte, matching isgetreward in the rank list.
/// </summary>
public class MSGS2C_NEWARENA_REWARDSTATE : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public byte isgetreward;

    public MSGS2C_NEWARENA_REWARDSTATE() : base(9)
    {
        isgetreward = 0;
    }
}

/// <summary>
/// Daily arena reward, subtype 10.
/// </summary>
public class MSGS2C_NEWARENA_DAILYREWARD : MSGS2C_NEWARENA
{
    [MemberAttribute(0)]
    public int type;

    [MemberAttribute(1)]
    public int count;

    public MSGS2C_NEWARENA_DAILYREWARD() : base(10)
    {
        type = 0;
        count = 0;
    }
}

/// <summary>
/// Family root for the level arena messages. It passes the literal 57 to MSGLOGIC2C, where the
/// other roots pass an EMGametoScenecmd member.
/// </summary>
public class MSGS2C_LEVELARENA : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    /// <summary>
    /// Leaves use subtypes 1 through 8, but not in declaration order. ARENAINFO is 8 and CLEAR_CD
    /// is 5.
    /// </summary>
    public MSGS2C_LEVELARENA(byte type) : base(57)
    {
        this.msgtype = type;
    }

    public MSGS2C_LEVELARENA() : this(0)
    {
    }
}

/// <summary>
/// Family root for PVP messages. Its leaves use subtypes 1 through 5.
/// </summary>
public class MSGS2C_PVP : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    /// <summary>
    /// The command comes from EMGametoScenecmd.enumMSG_Arena_PVP, narrowed to a byte.
    /// </summary>
    public MSGS2C_PVP(byte type) : base((byte)EMGametoScenecmd.enumMSG_Arena_PVP)
    {
        this.msgtype = type;
    }

    public MSGS2C_PVP() : this(0)
    {
    }
}

/// <summary>
/// PVP summary, subtype 1: daily and weekly win and loss counts, rank and reward state.
/// </summary>
public class MSGS2C_PVP_MAININFO : MSGS2C_PVP
{
	[MemberAttribute(0)]
	public int daywincount;

	[MemberAttribute(1)]
	public int daylosecount;

	[MemberAttribute(2)]
	public int weekwincount;

	[MemberAttribute(3)]
	public int weeklosecount;

	[MemberAttribute(4)]
	public int rank;

	[MemberAttribute(5)]
	public int rewardstate;

	public MSGS2C_PVP_MAININFO() : base(1)
	{
	    this.daywincount = 0;
	    this.daylosecount = 0;
	    this.weekwincount = 0;
	    this.weeklosecount = 0;
	    this.rank = 0;
	}
}

/// <summary>
/// PVP region state, subtype 2, with an associated time value.
/// </summary>
public class MSGS2C_PVP_REGIONSTATE : MSGS2C_PVP
{
    [MemberAttribute(0)]
    public byte state;

    [MemberAttribute(1)]
    public uint time;

    public MSGS2C_PVP_REGIONSTATE() : base(2)
    {
        this.state = 0;
        this.time = 0u;
    }
}

/// <summary>
/// Running kill totals, subtype 3. The 1 and 2 suffixes mark two sides, matching totalkills1 and
/// totalkills2 in MSGS2C_PVP_RESULT.
/// </summary>
public class MSGS2C_PVP_KILLERCOUNT : MSGS2C_PVP
{
    [MemberAttribute(0)]
    public int totalkills1;

    [MemberAttribute(1)]
    public int totalkills2;

    public MSGS2C_PVP_KILLERCOUNT() : base(3)
    {
        this.totalkills1 = 0;
        this.totalkills2 = 0;
    }
}

/// <summary>
/// Final PVP result, subtype 4: per-side kills and damage, the player's rewards, then a counted
/// list of PVPInfo entries.
/// </summary>
public class MSGS2C_PVP_RESULT : MSGS2C_PVP
{
    [MemberAttribute(0)]
    public int totalkills1;

    [MemberAttribute(1)]
    public int totalkills2;

    [MemberAttribute(2)]
    public int totalhurt1;

    [MemberAttribute(3)]
    public int totalhurt2;

    [MemberAttribute(4)]
    public int exploit;

    [MemberAttribute(5)]
    public int gold;

    [MemberAttribute(6)]
    public int exp;

    /// <summary>
    /// num pairs with the PVPInfo array data.
    /// </summary>
    [MemberAttribute(7, "data")]
    public int num;

    [MemberAttribute(8)]
    public PVPInfo[] data;

    public MSGS2C_PVP_RESULT() : base(4)
    {
        this.totalkills1 = 0;
        this.totalkills2 = 0;
        this.totalhurt1 = 0;
        this.totalhurt2 = 0;
        this.exploit = 0;
        this.gold = 0;
        this.exp = 0;
        this.num = 0;
    }
}

/// <summary>
/// One participant in a PVP result. It carries identity, team, server and combat totals, and both
/// strings default to null.
/// </summary>
public class PVPInfo
{
    [MemberAttribute(0)]
    public uint roleid;

    [MemberAttribute(1)]
    public int teamid;

    [MemberAttribute(2)]
    public byte headpic;

    [MemberAttribute(3)]
    public byte occ;

    [MemberAttribute(4)]
    public byte gender;

    [MemberAttribute(5, 32)]
    public string szName;

    [MemberAttribute(6)]
    public int serverid;

    [MemberAttribute(7, 32)]
    public string servername;

    [MemberAttribute(8)]
    public int kills;

    [MemberAttribute(9)]
    public int hurt;
}

/// <summary>
/// Reward-claim acknowledgement, subtype 5. It adds no fields, so only the inherited command and
/// msgtype describe it.
/// </summary>
public class MSGS2C_PVP_GETREWARDRESULT : MSGS2C_PVP
{
    public MSGS2C_PVP_GETREWARDRESULT() : base(5)
    {
    }
}

/// <summary>
/// Level arena overview, subtype 1: best and current rank, timers, daily limits, then a counted
/// list of History entries.
/// </summary>
public class MSGS2C_RETURNLARENALIST : MSGS2C_LEVELARENA
{
    /// <summary>
    /// Sequential layout keeps the struct's fields in declaration order in memory. Because it is a
    /// struct, array elements are values and cannot be null, but their strings start null.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct History
    {
        [MemberAttribute(0)]
        public uint nOtherPlayerID;

        [MemberAttribute(1, 32)]
        public string Playername;

        [MemberAttribute(2)]
        public byte ucIsAttack;

        [MemberAttribute(3)]
        public byte ucWin;

        [MemberAttribute(4)]
        public int ucChange;

        [MemberAttribute(5)]
        public uint nLevel;

        [MemberAttribute(6)]
        public byte headID;

        [MemberAttribute(7)]
        public uint nTime;
    }

    [MemberAttribute(0)]
    public uint nHighRank;

    [MemberAttribute(1)]
    public uint nCurRank;

    [MemberAttribute(2)]
    public uint nNextGetRewardTime;

    [MemberAttribute(3)]
    public byte nPerDayMaxAttackCount;

    [MemberAttribute(4)]
    public byte nPerDayMaxBuyCount;

    [MemberAttribute(5)]
    public uint nNextCanAttackTime;

    [MemberAttribute(6)]
    public uint nRewardRank;

    /// <summary>
    /// nHistoryNum pairs with the History array data.
    /// </summary>
    [MemberAttribute(7, "data")]
    public uint nHistoryNum;

    [MemberAttribute(8)]
    public History[] data;

    public MSGS2C_RETURNLARENALIST() : base(1)
    {
        nHighRank = 0u;
        nCurRank = 0u;
        nNextGetRewardTime = 0u;
        nPerDayMaxAttackCount = 0;
        nPerDayMaxBuyCount = 0;
        nNextCanAttackTime = 0u;
        nHistoryNum = 0u;
    }
}

/// <summary>
/// Level arena opponent list, subtype 2.
/// </summary>
public class MSGS2C_LEVELARENA_PLAYER_LIST : MSGS2C_LEVELARENA
{
    /// <summary>
    /// One ranked opponent entry. It uses sequential layout, like History.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct ArenaRank
    {
        [MemberAttribute(0)]
        public uint nPlayerID;

        [MemberAttribute(1, 32)]
        public string sPlayerName;

        [MemberAttribute(2)]
        public uint nLevel;

        [MemberAttribute(3)]
        public uint nFightPower;

        [MemberAttribute(4)]
        public uint nRank;

        [MemberAttribute(5)]
        public byte Occ;

        [MemberAttribute(6)]
        public byte sex;

        [MemberAttribute(7)]
        public byte nHeadPic;
    }

    [MemberAttribute(0)]
    public uint nType;

    [MemberAttribute(1)]
    public uint nSelfRank;

    /// <summary>
    /// The ordinals here jump from 1 to 3. nRanksNum pairs with the ArenaRank array data.
    /// </summary>
    [MemberAttribute(3, "data")]
    public uint nRanksNum;

    [MemberAttribute(4)]
    public ArenaRank[] data;

    public MSGS2C_LEVELARENA_PLAYER_LIST() : base(2)
    {
        nType = 0u;
        nSelfRank = 0u;
        nRanksNum = 0u;
    }
}

/// <summary>
/// Level arena fight outcome for a player, subtype 3, with gold and prestige-style rewards and a
/// counted byte payload.
/// </summary>
public class MSGS2C_LEVELARENAWARART : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    public uint playerid;

    [MemberAttribute(1)]
    public byte ucResult;

    [MemberAttribute(2)]
    public uint nRewardGold;

    [MemberAttribute(3)]
    public uint nRewardWeiWang;

    [MemberAttribute(4, "data")]
    public int num;

    [MemberAttribute(5)]
    public byte[] data;

    public MSGS2C_LEVELARENAWARART() : base(3)
    {
        playerid = 0u;
        num = 0;
        ucResult = 0;
        nRewardGold = 0u;
        nRewardWeiWang = 0u;
    }
}

/// <summary>
/// Level arena info payload, subtype 8. Unlike its siblings, playerid and num are private, so only
/// data can be reached from outside.
/// </summary>
public class MSGS2C_LEVELARENAARENAINFO : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    private uint playerid;

    [MemberAttribute(1, "data")]
    private int num;

    [MemberAttribute(2)]
    public byte[] data;

    public MSGS2C_LEVELARENAARENAINFO() : base(8)
    {
        playerid = 0u;
        num = 0;
    }
}

/// <summary>
/// Updated next-attack time after a cooldown is cleared, subtype 5.
/// </summary>
public class MSGS2C_LEVELARENA_CLEAR_CD : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    public uint nNextCanAttackTime;

    public MSGS2C_LEVELARENA_CLEAR_CD() : base(5)
    {
        nNextCanAttackTime = 0u;
    }
}

/// <summary>
/// Raw info for one player in the level arena, subtype 6. num counts the bytes in data.
/// </summary>
public class MSGS2C_LEVELARENA_PLAYER_INFO : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    public uint playerid;

    [MemberAttribute(1, "data")]
    public int num;

    [MemberAttribute(2)]
    public byte[] data;

    public MSGS2C_LEVELARENA_PLAYER_INFO() : base(6)
    {
        playerid = 0u;
        num = 0;
    }
}

/// <summary>
/// Level arena result summary, subtype 4: outcome byte, new rank and rewards.
/// </summary>
public class MSGS2C_LEVELARENA_RESULT : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    public byte ucResult;

    [MemberAttribute(1)]
    public uint nRank;

    [MemberAttribute(2)]
    public uint nRewardGold;

    [MemberAttribute(3)]
    public uint nRewardWeiWang;

    public MSGS2C_LEVELARENA_RESULT() : base(4)
    {
        ucResult = 0;
        nRank = 0u;
        nRewardGold = 0u;
        nRewardWeiWang = 0u;
    }
}

/// <summary>
/// Reward claim result, subtype 7, with the gold and second currency granted and the next claim
/// time.
/// </summary>
public class MSGS2C_LEVELARENA_GET_REWARD : MSGS2C_LEVELARENA
{
    [MemberAttribute(0)]
    public uint nGetGold;

    [MemberAttribute(1)]
    public uint nGetWeiwang;

    [MemberAttribute(2)]
    public uint nNextGetRewardTime;

    public MSGS2C_LEVELARENA_GET_REWARD() : base(7)
    {
        nGetGold = 0u;
        nGetWeiwang = 0u;
        nNextGetRewardTime = 0u;
    }
}

/// <summary>
/// Family root for item drop messages. The command is EMGametoScenecmd.enumGC_ITEM_DROP_MSG.
/// </summary>
public class MSGS2C_ITEMDROP : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_ITEMDROP(byte type) : base((byte)EMGametoScenecmd.enumGC_ITEM_DROP_MSG)
    {
        this.msgtype = type;
    }

    public MSGS2C_ITEMDROP() : this(0)
    {
    }
}

/// <summary>
/// Item dropped at a ground position, subtype 1, with an extra counted byte payload.
/// </summary>
public class MSGS2C_ITEMDROPREGION : MSGS2C_ITEMDROP
{
    [MemberAttribute(0)]
    public int nItemID;

    /// <summary>
    /// Only X and Z are sent. There is no height field.
    /// </summary>
    [MemberAttribute(1)]
    public float fX;

    [MemberAttribute(2)]
    public float fZ;

    [MemberAttribute(3)]
    public int nAmount;

    [MemberAttribute(4, "data")]
    public int num;

    [MemberAttribute(5)]
    public byte[] data;

    public MSGS2C_ITEMDROPREGION() : base(1)
    {
        nItemID = 0;
        fX = 0f;
        fZ = 0f;
        nAmount = 0;
        num = 0;
    }
}

/// <summary>
/// Family root for MOLING messages. Its leaves use subtypes 1 through 7 under
/// EMGametoScenecmd.enumMASS_MSG.
/// </summary>
public class MSGS2C_MOLING : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    /// <summary>
    /// Here the parameterless constructor is declared before the typed one. The order has no
    /// effect, and it still yields msgtype 0.
    /// </summary>
    public MSGS2C_MOLING() : this(0)
    {
    }

    public MSGS2C_MOLING(byte type) : base((byte)EMGametoScenecmd.enumMASS_MSG)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// New MOLING entry, subtype 1. Unlike the update message, it includes nBaseIndex.
/// </summary>
public class MSGS2C_MOLING_ADD : MSGS2C_MOLING
{
    [MemberAttribute(0)]
    public int nBaseIndex;

    [MemberAttribute(1)]
    public int nID;

    [MemberAttribute(2)]
    public int nLevel;

    [MemberAttribute(3)]
    public int nCurExp;

    public MSGS2C_MOLING_ADD() : base(1)
    {
        nBaseIndex = 0;
        nID = 0;
        nLevel = 0;
        nCurExp = 0;
    }
}

/// <summary>
/// Level and experience change for an existing entry, subtype 2, keyed by nID.
/// </summary>
public class MSGS2C_MOLING_UPDATE : MSGS2C_MOLING
{
    [MemberAttribute(0)]
    public int nID;

    [MemberAttribute(1)]
    public int nLevel;

    [MemberAttribute(2)]
    public int nCurExp;

    public MSGS2C_MOLING_UPDATE() : base(2)
    {
        nID = 0;
        nLevel = 0;
        nCurExp = 0;
    }
}

/// <summary>
/// Removal of several entries at once, subtype 3.
/// </summary>
public class MSGS2C_MOLING_DEL : MSGS2C_MOLING
{
    /// <summary>
    /// This count names the id field, not data, and pairs with the int array id.
    /// </summary>
    [MemberAttribute(0, "id")]
    public int num;

    [MemberAttribute(1)]
    public int[] id;

    public MSGS2C_MOLING_DEL() : base(3)
    {
        num = 0;
    }
}

/// <summary>
/// Places entry nID in slot nPos, subtype 4.
/// </summary>
public class MSGS2C_MOLING_UPDATEPOSINFO : MSGS2C_MOLING
{
    [MemberAttribute(0)]
    public byte nPos;

    [MemberAttribute(1)]
    public int nID;

    public MSGS2C_MOLING_UPDATEPOSINFO() : base(4)
    {
        nPos = 0;
        nID = 0;
    }
}

/// <summary>
/// Decompose acknowledgement, subtype 5. It has no fields of its own.
/// </summary>
public class MSGS2C_MOLING_DECOMPOSE : MSGS2C_MOLING
{
    public MSGS2C_MOLING_DECOMPOSE() : base(5)
    {
    }
}

public class MSGS2C_MOLING_COMPOSE : MSGS2C_MOLING
{
    [MemberAttribute(0)]
    public int result;

    public MSGS2C_MOLING_COMPOSE() : base(6)
    {
        result = 0;
    }
}

/// <summary>
/// Split result, subtype 7. nIndex is not assigned in the constructor, so it keeps its default of
/// 0.
/// </summary>
public class MSGS2C_MOLING_SPLIT : MSGS2C_MOLING
{
    [MemberAttribute(0)]
    public int nIndex;

    public MSGS2C_MOLING_SPLIT() : base(7)
    {
    }
}

/// <summary>
/// Family root for MA messages. Its leaves use subtypes 1 through 11 under
/// EMGametoScenecmd.enumDOGZ.
/// </summary>
public class MSGS2C_MA : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_MA() : this(0)
    {
    }

    public MSGS2C_MA(byte type) : base((byte)EMGametoScenecmd.enumDOGZ)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Bulk MA state as an opaque byte payload, subtype 1.
/// </summary>
public class MSGS2C_MA_INFO : MSGS2C_MA
{
    [MemberAttribute(0, "data")]
    public int num;

    [MemberAttribute(1)]
    public byte[] data;

    public MSGS2C_MA_INFO() : base(1)
    {
        num = 0;
    }
}

/// <summary>
/// Goods added, subtype 2: index, base index, level and points, a show flag, then a counted list of
/// properties.
/// </summary>
public class MSGS2C_MA_GOODS_ADD : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nIndex;

    [MemberAttribute(1)]
    public uint nBaseIndex;

    [MemberAttribute(2)]
    public uint nLevel;

    [MemberAttribute(3)]
    public uint nPoint;

    [MemberAttribute(4)]
    public byte ucNotShow;

    [MemberAttribute(5, "data")]
    public int num;

    /// <summary>
    /// Each element is an id and value pair. num gives how many there are.
    /// </summary>
    [MemberAttribute(6)]
    public SSPropertyBase[] data;

    public MSGS2C_MA_GOODS_ADD() : base(2)
    {
        num = 0;
    }
}

/// <summary>
/// An id and value property pair, shared by the MA goods and equip messages.
/// </summary>
public class SSPropertyBase
{
    [MemberAttribute(0, "data")]
    public int nId;

    [MemberAttribute(1, "data")]
    public int nValue;
}

/// <summary>
/// Goods removed, subtype 3, as a counted array of uint indices.
/// </summary>
public class MSGS2C_MA_GOODS_REMOVE : MSGS2C_MA
{
    [MemberAttribute(0, "data")]
    public int num;

    [MemberAttribute(1)]
    public uint[] data;

    public MSGS2C_MA_GOODS_REMOVE() : base(3)
    {
        num = 0;
    }
}

/// <summary>
/// Equip result, subtype 4. It has the same fields in the same order as MSGS2C_MA_EQUIP_INTENSIFY,
/// which is subtype 6, so only msgtype tells the two apart.
/// </summary>
public class MSGS2C_MA_EQUIP_UP : MSGS2C_MA
{
    [MemberAttribute(0)]
    public int nID;

    [MemberAttribute(1)]
    public int nPos;

    [MemberAttribute(2)]
    public uint nIndex;

    [MemberAttribute(3)]
    public uint nBaseIndex;

    [MemberAttribute(4)]
    public uint nLevel;

    [MemberAttribute(5)]
    public uint nPoint;

    [MemberAttribute(6, "data")]
    public int num;

    [MemberAttribute(7)]
    public SSPropertyBase[] data;

    public MSGS2C_MA_EQUIP_UP() : base(4)
    {
        nID = 0;
        nPos = 0;
        nIndex = 0u;
        nBaseIndex = 0u;
        nLevel = 0u;
        nPoint = 0u;
        num = 0;
    }
}

/// <summary>
/// Unequip from slot nPos of nMAID, subtype 5.
/// </summary>
public class MSGS2C_MA_EQUIP_DOWN : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nMAID;

    [MemberAttribute(1)]
    public int nPos;

    public MSGS2C_MA_EQUIP_DOWN() : base(5)
    {
        nMAID = 0u;
        nPos = 0;
    }
}

/// <summary>
/// Intensify result, subtype 6, with the equipment's refreshed level, points and property list.
/// </summary>
public class MSGS2C_MA_EQUIP_INTENSIFY : MSGS2C_MA
{
    [MemberAttribute(0)]
    public int nID;

    [MemberAttribute(1)]
    public int nPos;

    [MemberAttribute(2)]
    public uint nIndex;

    [MemberAttribute(3)]
    public uint nBaseIndex;

    [MemberAttribute(4)]
    public uint nLevel;

    [MemberAttribute(5)]
    public uint nPoint;

    [MemberAttribute(6, "data")]
    public int num;

    [MemberAttribute(7)]
    public SSPropertyBase[] data;

    public MSGS2C_MA_EQUIP_INTENSIFY() : base(6)
    {
        nID = 0;
        nPos = 0;
        nIndex = 0u;
        nBaseIndex = 0u;
        nLevel = 0u;
        nPoint = 0u;
        num = 0;
    }
}

/// <summary>
/// Open flag for nMAID, subtype 7. It is sent as a uint, not a byte.
/// </summary>
public class MSGS2C_MA_IS_OPEN : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nMAID;

    [MemberAttribute(1)]
    public uint nIsOpen;

    public MSGS2C_MA_IS_OPEN() : base(7)
    {
        nMAID = 0u;
        nIsOpen = 0u;
    }
}

public class MSGS2C_MA_IS_USE : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nMAID;

    [MemberAttribute(1)]
    public uint nIsUse;

    public MSGS2C_MA_IS_USE() : base(8)
    {
        nMAID = 0u;
        nIsUse = 0u;
    }
}

/// <summary>
/// Unequip everything from nMAID, subtype 9.
/// </summary>
public class MSGS2C_MA_EQUIP_DOWN_ALL : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nMAID;

    public MSGS2C_MA_EQUIP_DOWN_ALL() : base(9)
    {
        nMAID = 0u;
    }
}

/// <summary>
/// New maximum use count, subtype 10.
/// </summary>
public class MSGS2C_MA_ADD_MAX_COUNT : MSGS2C_MA
{
    [MemberAttribute(0)]
    public uint nMaxUseCount;

    public MSGS2C_MA_ADD_MAX_COUNT() : base(10)
    {
        nMaxUseCount = 0u;
    }
}

/// <summary>
/// Compose result, subtype 11.
/// </summary>
public class MSGS2C_MA_COMPOSE : MSGS2C_MA
{
    [MemberAttribute(0)]
    public int result;

    public MSGS2C_MA_COMPOSE() : base(11)
    {
        result = 0;
    }
}

/// <summary>
/// Family root for equipment upgrade messages. Its leaves use subtypes 1 through 3 under
/// EMGametoScenecmd.enumUPGRADE_MSG.
/// </summary>
public class MSGS2C_UPGRADE : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_UPGRADE() : this(0)
    {
    }

    public MSGS2C_UPGRADE(byte type) : base((byte)EMGametoScenecmd.enumUPGRADE_MSG)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Upgrade preview for nEquipID, subtype 1: target level, price, proficiency progress, then a
/// counted list of UpAddon bonuses.
/// </summary>
public class MSGS2C_UPGRADEINFO : MSGS2C_UPGRADE
{
    [MemberAttribute(0)]
    public uint nEquipID;

    [MemberAttribute(1)]
    public int nDestLevel;

    [MemberAttribute(2)]
    public int nPriceType;

    [MemberAttribute(3)]
    public int nPrice;

    [MemberAttribute(4)]
    public int nCurProfic;

    [MemberAttribute(5)]
    public int nMaxProfic;

    [MemberAttribute(6, "data")]
    public int num;

    [MemberAttribute(7)]
    public UpAddon[] data;

    public MSGS2C_UPGRADEINFO() : base(1)
    {
        nEquipID = 0u;
        nDestLevel = 0;
        nPriceType = 0;
        nPrice = 0;
        nCurProfic = 0;
        nMaxProfic = 0;
        num = 0;
    }
}

/// <summary>
/// One upgrade bonus, a type with a float amount.
/// </summary>
public class UpAddon
{
    [MemberAttribute(0, "data")]
    public int type;

    [MemberAttribute(1, "data")]
    public float prop;
}

/// <summary>
/// Refreshed goods properties as an opaque byte payload, subtype 2.
/// </summary>
public class MSGS2C_UPDATEGOODSPRO : MSGS2C_UPGRADE
{
    [MemberAttribute(0)]
    public uint nPlayerID;

    [MemberAttribute(1)]
    public uint nGoodsID;

    [MemberAttribute(2, "data")]
    public int num;

    [MemberAttribute(3)]
    public byte[] data;

    public MSGS2C_UPDATEGOODSPRO() : base(2)
    {
        nPlayerID = 0u;
        nGoodsID = 0u;
        num = 0;
    }
}

/// <summary>
/// Upgrade outcome code for one player's goods, subtype 3.
/// </summary>
public class MSGS2C_UPGRADERESULT : MSGS2C_UPGRADE
{
    [MemberAttribute(0)]
    public uint nPlayerID;

    [MemberAttribute(1)]
    public uint nGoodsID;

    [MemberAttribute(2)]
    public int nResult;

    public MSGS2C_UPGRADERESULT() : base(3)
    {
        nPlayerID = 0u;
        nGoodsID = 0u;
        nResult = 0;
    }
}

/// <summary>
/// Family root for manufacture messages. The command is EMGametoScenecmd.enumFORGE_MGR_MSG.
/// </summary>
public class MSGS2C_MANUFACTURE : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_MANUFACTURE() : this(0)
    {
    }

    public MSGS2C_MANUFACTURE(byte type) : base((byte)EMGametoScenecmd.enumFORGE_MGR_MSG)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Manufacture result, subtype 1, naming the produced goods and a property value.
/// </summary>
public class MSGS2C_MANUFACTURERET : MSGS2C_MANUFACTURE
{
    [MemberAttribute(0)]
    public uint dstproperty;

    [MemberAttribute(1)]
    public uint goodsID;

    public MSGS2C_MANUFACTURERET() : base(1)
    {
        dstproperty = 0u;
        goodsID = 0u;
    }
}

/// <summary>
/// Family root for inherit messages. Its leaves use subtypes 1 and 2 under
/// EMGametoScenecmd.enumINHERIT_MSG.
/// </summary>
public class MSGS2C_INHERIT : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_INHERIT() : this(0)
    {
    }

    public MSGS2C_INHERIT(byte type) : base((byte)EMGametoScenecmd.enumINHERIT_MSG)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Inherit acknowledgement, subtype 1. It adds no fields.
/// </summary>
public class MSGS2C_INHERIT_RESULT : MSGS2C_INHERIT
{
    public MSGS2C_INHERIT_RESULT() : base(1)
    {
    }
}

/// <summary>
/// Source and destination goods for an inherit step, subtype 2.
/// </summary>
public class MSGS2C_INHERIT_QUESTFORWARD : MSGS2C_INHERIT
{
    [MemberAttribute(0)]
    public uint srcgoodsid;

    [MemberAttribute(1)]
    public uint dstgoodsid;

    public MSGS2C_INHERIT_QUESTFORWARD() : base(2)
    {
        srcgoodsid = 0u;
        dstgoodsid = 0u;
    }
}

/// <summary>
/// Family root for ride messages. Its leaves use subtypes 1 through 3 under
/// EMGametoScenecmd.enumRIDE_MSG.
/// </summary>
public class MSGS2C_RIDES : MSGLOGIC2C
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGS2C_RIDES() : this(0)
    {
    }

    public MSGS2C_RIDES(byte type) : base((byte)EMGametoScenecmd.enumRIDE_MSG)
    {
        this.msgtype = type;
    }
}

/// <summary>
/// Ride state change for a player, subtype 1.
/// </summary>
public class MSGS2C_RIDES_CHANGE_STATE : MSGS2C_RIDES
{
    [MemberAttribute(0)]
    public uint nPlayerID;

    [MemberAttribute(1)]
    public byte nState;

    public MSGS2C_RIDES_CHANGE_STATE() : base(1)
    {
        nPlayerID = 0u;
        nState = 0;
    }
}

/// <summary>
/// Ride model change, subtype 2. isIllusion is not assigned in the constructor, so it stays at its
/// default of 0.
/// </summary>
public class MSGS2C_RIDES_CHANGE_MODEL : MSGS2C_RIDES
{
    [MemberAttribute(0)]
    public uint nPlayerID;

    [MemberAttribute(1)]
    public uint nModelID;

    [MemberAttribute(2)]
    public uint isIllusion;

    public MSGS2C_RIDES_CHANGE_MODEL() : base(2)
    {
        nPlayerID = 0u;
        nModelID = 0u;
    }
}

/// <summary>
/// Ride level and current points, subtype 3. It has no player id, unlike the other two ride
/// messages.
/// </summary>
public class MSGS2C_RIDES_LEVELUP : MSGS2C_RIDES
{
    [MemberAttribute(0)]
    public uint nLevel;

    [MemberAttribute(1)]
    public uint nCurPoint;

    public MSGS2C_RIDES_LEVELUP() : base(3)
    {
        nLevel = 0u;
        nCurPoint = 0u;
    }
}
