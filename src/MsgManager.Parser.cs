/*
 * Declares the server-to-client message layouts for crystal and tank battles, totems and runes,
 * pets, skills, quests and scripts. Each class lists its payload as fields tagged with Member,
 * numbered from 0 in declaration order within the class. The tank battle, totem, pet, skill and
 * script families each pass one EMGametoScenecmd value to MSGLOGIC2C and store a byte msgtype.
 * Each subclass in a family fixes that msgtype through its base(n) call. Other messages take their
 * code from the MSGS2C_CRYSTAL, MSGS2C_NEWFVF, MSGS2C_BASEMSG, MSGS2C_MISC or MSGS2C_NEWROLEQUEST
 * constructors. Only MSGS2C_TOTEM_LOTTERY and MSGS2C_SCRIPT_MSGBOX add logic, and both derive
 * values from arrays they received.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// Sends the crystal list under the CRYSTAL.SC_CRYSTAL_REFRESH_ALLCRYSTAL code, as num CrystalState
/// entries in data.
/// </summary>
public class MSGS2C_CRYSTAL_SYNC_ALLCRYSTALSTATUS : MSGS2C_CRYSTAL
{
    /// <summary>
    /// CrystalState is a value type, so copying an element out of data and changing the copy leaves
    /// the array entry unchanged. Its three ints default to 0.
    /// </summary>
    public struct CrystalState
    {
        [Member(0)]
        public int id;

        [Member(1)]
        public int points;

        [Member(2)]
        public int occupyteamid;
    }

    [Member(0, "data")]
    public int num = 0;

    [Member(1)]
    public CrystalState[] data = null;

    public MSGS2C_CRYSTAL_SYNC_ALLCRYSTALSTATUS() : base((byte)CRYSTAL.SC_CRYSTAL_REFRESH_ALLCRYSTAL) { }
}

public class MSGS2C_CRYSTAL_SYNC_CANNONSTATUS : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int team = 0;

    [Member(1)]
    public int status = 0;

    public MSGS2C_CRYSTAL_SYNC_CANNONSTATUS() : base((byte)CRYSTAL.SC_CRYSTAL_SYNC_CANNONSTATUS) { }
}

/// <summary>
/// Derives from MSGS2C_NEWFVF with a CRYSTAL_NEW code, unlike the two crystal messages above. The
/// two self fields come before the ranked TradeWarKillRInfo rows.
/// </summary>
public class MSGS2C_CRYSTAL_KILLRANKLIST : MSGS2C_NEWFVF
{
    [Member(0)]
    public int selfrank = 0;

    [Member(1)]
    public int selfkillnum = 0;

    [Member(2, "twrInfo")]
    public int num = 0;

    [Member(3)]
    public TradeWarKillRInfo[] twrInfo = null;

    public MSGS2C_CRYSTAL_KILLRANKLIST() : base((byte)CRYSTAL_NEW.SC_CRYSTAL_KILLRANKLIST) { }
}

public class TradeWarKillRInfo
{
    [Member(0)]
    public uint roleid = 0;

    /// <summary>
    /// The second Member argument is 32 here, and every string field in this file uses that same
    /// value.
    /// </summary>
    [Member(1, 32)]
    public string rolename = null;

    [Member(2)]
    public int killnum = 0;
}

/// <summary>
/// Derives from MSGS2C_CRYSTAL but casts a CRYSTAL_NEW value for its code. Members 0 to 9 are fixed
/// team totals, self totals, params and two names. The per-player rows come last.
/// </summary>
public class MSGS2C_CRYSTAL_RESULT : MSGS2C_CRYSTAL
{
    [Member(0)]
    public int totalkills1 = 0;

    [Member(1)]
    public int totalkills2 = 0;

    [Member(2)]
    public int selfkills = 0;

    [Member(3)]
    public int selfassists = 0;

    [Member(4)]
    public int selfdies = 0;

    [Member(5)]
    public int selfexploit = 0;

    [Member(6)]
    public int param1 = 0;

    [Member(7)]
    public int param2 = 0;

    [Member(8, 32)]
    public string szRedFamilyName = null;

    [Member(9, 32)]
    public string szBlueFamilyName = null;

    [Member(10, "data")]
    public int num = 0;

    [Member(11)]
    public TradeBattleMInfo[] data = null;

    public MSGS2C_CRYSTAL_RESULT() : base((byte)CRYSTAL_NEW.SC_CRYSTAL_RESULT) { }
}

/// <summary>
/// The widths differ within this row: occstage and occ are single bytes and knight is a uint, while
/// the counters that follow are ints.
/// </summary>
public class TradeBattleMInfo
{
    [Member(0)]
    public uint roleid = 0;

    [Member(1)]
    public byte occstage = 0;

    [Member(2)]
    public byte occ = 0;

    [Member(3)]
    public uint knight = 0;

    [Member(4, 32)]
    public string szName = null;

    [Member(5)]
    public int kills = 0;

    [Member(6)]
    public int assists = 0;

    [Member(7)]
    public int dies = 0;

    [Member(8)]
    public int rank = 0;
}

public class MSGS2C_TANKBATTLE : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype = 0;

    /// <summary>
    /// Chains to this(0), so an instance built without an argument has msgtype 0 until the field is
    /// overwritten.
    /// </summary>
    public MSGS2C_TANKBATTLE() : this(0)
    {
    }

    /// <summary>
    /// Every tank battle message shares EMGametoScenecmd.enumMSG_MKZDZ, and the byte given here
    /// goes into msgtype. In this file, team status passes 1 and resource circles pass 2.
    /// </summary>
    public MSGS2C_TANKBATTLE(byte type) : base((byte)EMGametoScenecmd.enumMSG_MKZDZ)
    {
        msgtype = type;
    }
}

public class MSGS2C_TANKBATTLE_SYNC_TEAMSTATUS : MSGS2C_TANKBATTLE
{
    [Member(0)]
    public int redCrystalNum = 0;

    [Member(1)]
    public int blueCrystalNum = 0;

    [Member(2)]
    public int redResourceNum = 0;

    [Member(3)]
    public int blueResourceNum = 0;

    public MSGS2C_TANKBATTLE_SYNC_TEAMSTATUS() : base(1)
    {
    }
}

public class MSGS2C_TANKBATTLE_SYNC_ALLRESCIRCLESTATUS : MSGS2C_TANKBATTLE
{
    /// <summary>
    /// Another value type. Its team field is a byte, unlike the int team in
    /// MSGS2C_CRYSTAL_SYNC_CANNONSTATUS.
    /// </summary>
    public struct ResourcesState
    {
        [Member(0)]
        public int id;

        [Member(1)]
        public byte team;
    }

    /// <summary>
    /// Only x and z positions are carried; this message has no y coordinate.
    /// </summary>
    [Member(0)]
    public float tankposx = 0f;

    [Member(1)]
    public float tankposz = 0f;

    [Member(2)]
    public byte tankteam = 0;

    [Member(3)]
    public uint tankdriverid = 0u;

    [Member(4, "data")]
    public int num = 0;

    [Member(5)]
    public ResourcesState[] data = null;

    public MSGS2C_TANKBATTLE_SYNC_ALLRESCIRCLESTATUS()
        : base(2)
    {
    }
}

public class MSGS2C_TOTEM : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype = 0;

    public MSGS2C_TOTEM() : this(0)
    {
    }

    /// <summary>
    /// All totem and rune messages share enumTOTEM_MSG. Their subclasses here pass subtypes 1
    /// through 7, and each number is used once.
    /// </summary>
    public MSGS2C_TOTEM(byte type) : base((byte)EMGametoScenecmd.enumTOTEM_MSG)
    {
        msgtype = type;
    }
}

/// <summary>
/// Same payload as MSGS2C_RUNE_UPDATE, with baseIndex added in front, so the member indexes shift
/// by one.
/// </summary>
public class MSGS2C_RUNE_ADD : MSGS2C_TOTEM
{
    [Member(0)]
    public int baseIndex = 0;

    [Member(1)]
    public int id = 0;

    [Member(2)]
    public int level = 0;

    [Member(3)]
    public int curexp = 0;

    public MSGS2C_RUNE_ADD() : base(1)
    {
    }
}

public class MSGS2C_RUNE_UPDATE : MSGS2C_TOTEM
{
    [Member(0)]
    public int id = 0;

    [Member(1)]
    public int level = 0;

    [Member(2)]
    public int curexp = 0;

    public MSGS2C_RUNE_UPDATE() : base(2)
    {
    }
}

public class MSGS2C_RUNE_DEL : MSGS2C_TOTEM
{
    [Member(0, "data")]
    public int num = 0;

    /// <summary>
    /// Holds plain ints, num of them, with no per-entry structure.
    /// </summary>
    [Member(1)]
    public int[] data = null;

    public MSGS2C_RUNE_DEL() : base(3)
    {
    }
}

public class MSGS2C_TOTEM_UPDATEPOSINFO : MSGS2C_TOTEM
{
    [Member(0)]
    public byte pos = 0;

    [Member(1)]
    public int id = 0;

    public MSGS2C_TOTEM_UPDATEPOSINFO() : base(4)
    {
    }
}

public class MSGS2C_TOTEM_LOTTERY : MSGS2C_TOTEM
{
    /// <summary>
    /// The count names data, the array it sizes. The other counted messages in this
    /// file name the array that follows.
    /// </summary>
    [Member(0, "data")]
    public int num = 0;

    [Member(1)]
    public TotemLoResult[] data = null;

    /// <summary>
    /// Not tagged with Member. DisposeMsg sets it to the sum of count over the data entries whose
    /// type is 1.
    /// </summary>
    public int suipian = 0;

    /// <summary>
    /// Not tagged with Member. DisposeMsg sets it to the sum of count over the data entries whose
    /// type is 2.
    /// </summary>
    public int rhhbNum = 0;

    /// <summary>
    /// Stays null until DisposeMsg runs. After that it holds the entries whose type is neither 1
    /// nor 2, as the same TotemLoResult objects that data references, in data order.
    /// </summary>
    public System.Collections.Generic.List<TotemLoResult> rewar = null;

    public MSGS2C_TOTEM_LOTTERY() : base(5)
    {
    }

    /// <summary>
    /// Rebuilds the three untagged fields from data, so it must run after data is filled and before
    /// they are read. It walks data.Length and never reads num. Because every field is reset first,
    /// a second call gives the same result. Example: entries (type 1, count 3), (type 2, count 5),
    /// (type 1, count 2) and (type 4, count 1) give suipian 5, rhhbNum 5 and a rewar holding the
    /// one type 4 entry.
    /// </summary>
    public void DisposeMsg()
    {
        // A fresh list on each call, so a list taken from an earlier call keeps its old contents.
        rewar = new System.Collections.Generic.List<TotemLoResult>();

        suipian = 0;
        rhhbNum = 0;

        // With data null the loop is skipped, which leaves rewar empty and both sums at 0.
        if (data != null)
        {
            for (int i = 0; i < data.Length; ++i)
            {
                if(data[i].type == 1)
                {
                    // The sums use int addition, which wraps without error past int.MaxValue in
                    // the default unchecked context.
                    suipian += data[i].count;
                }else if(data[i].type == 2)
                {
                    rhhbNum += data[i].count;
                }else
                {
                    rewar.Add(data[i]);
                }
            }
        }
    }
}

/// <summary>
/// Adds no fields; subtype 6 alone distinguishes it.
/// </summary>
public class MSGS2C_RUNE_DECOMPOSE : MSGS2C_TOTEM
{
    public MSGS2C_RUNE_DECOMPOSE() : base(6)
    {
    }
}

public class MSGS2C_RUNE_COMPOSE : MSGS2C_TOTEM
{
    [Member(0)]
    public int result = 0;

    public MSGS2C_RUNE_COMPOSE() : base(7)
    {
    }
}

/// <summary>
/// type decides how DisposeMsg treats an entry. For types 1 and 2 only count is used. Any other
/// type keeps the whole object, including runeid and effectID.
/// </summary>
public class TotemLoResult
{
    [Member(0)]
    public int type = 0;

    [Member(1)]
    public int runeid = 0;

    [Member(2)]
    public int count = 0;

    [Member(3)]
    public int effectID = 0;
}

public class MSGS2C_PET : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype = 0;

    public MSGS2C_PET() : this(0)
    {
    }

    /// <summary>
    /// All pet messages share stPetMessage. Their subclasses pass subtypes 1 through 8.
    /// </summary>
    public MSGS2C_PET(byte type) : base((byte)EMGametoScenecmd.stPetMessage)
    {
        msgtype = type;
    }
}

public class MSGS2C_PET_CHANGE_MODEL : MSGS2C_PET
{
    [Member(0)]
    public uint nModelID = 0u;

    public MSGS2C_PET_CHANGE_MODEL() : base(1)
    {
    }
}

public class MSGS2C_PET_DEVOUR : MSGS2C_PET
{
    [Member(0)]
    public uint nLevel = 0u;

    [Member(1)]
    public uint nCurExp = 0u;

    public MSGS2C_PET_DEVOUR() : base(2)
    {
    }
}

public class MSGS2C_PET_ESSEDECOMPOSE : MSGS2C_PET
{
    [Member(0)]
    public uint nCurEsse = 0u;

    public MSGS2C_PET_ESSEDECOMPOSE() : base(3)
    {
    }
}

/// <summary>
/// Same layout as MSGS2C_PET_EVOLUTION; only subtype 4 versus 5 tells them apart.
/// </summary>
public class MSGS2C_PET_EVOUNLOCK : MSGS2C_PET
{
    [Member(0)]
    public uint nEvoID = 0u;

    [Member(1)]
    public uint nLevel = 0u;

    [Member(2)]
    public uint nCurEsse = 0u;

    public MSGS2C_PET_EVOUNLOCK() : base(4)
    {
    }
}

public class MSGS2C_PET_EVOLUTION : MSGS2C_PET
{
    [Member(0)]
    public uint nEvoID = 0u;

    [Member(1)]
    public uint nLevel = 0u;

    [Member(2)]
    public uint nCurEsse = 0u;

    public MSGS2C_PET_EVOLUTION() : base(5)
    {
    }
}

public class MSGS2C_PET_FEED_SOUL : MSGS2C_PET
{
    [Member(0)]
    public uint nSoulID = 0u;

    [Member(1)]
    public int nCurCount = 0;

    public MSGS2C_PET_FEED_SOUL() : base(6)
    {
    }
}

public class MSGS2C_PET_AUTODEVOUR : MSGS2C_PET
{
    [Member(1)]
    public int nCount = 0;

    [Member(2)]
    public uint nExp = 0u;

    public MSGS2C_PET_AUTODEVOUR() : base(8)
    {
    }
}

public class MSGS2C_PET_UPDATE_PROPERTY : MSGS2C_PET
{
    /// <summary>
    /// The count here is a uint, where most counts in this file are ints.
    /// </summary>
    [Member(0, "data")]
    public uint num = 0u;

    [Member(1)]
    public GenieProI[] data = null;

    public MSGS2C_PET_UPDATE_PROPERTY() : base(7)
    {
    }
}

public class GenieProI
{
    [Member(0)]
    public int nAddon = 0;

    [Member(1)]
    public int nValue = 0;
}

public class MSGS2C_SKILL : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype = 0;

    public MSGS2C_SKILL() : this(0)
    {
    }

    /// <summary>
    /// All skill-use messages share enumSKILL_USE_MSG. Their subclasses pass subtypes 1, 2, 4 or 5.
    /// </summary>
    public MSGS2C_SKILL(byte type) : base((byte)EMGametoScenecmd.enumSKILL_USE_MSG)
    {
        msgtype = type;
    }
}

/// <summary>
/// Belongs to MSGS2C_BASEMSG rather than the skill family. Its range fields are floats despite the
/// n prefix.
/// </summary>
public class MSGS2C_PLAYERADDSKILL : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nSkillLevel = 0;

    [Member(2)]
    public int nSkillCD = 0;

    [Member(3)]
    public float nRangeMin = 0f;

    [Member(4)]
    public float nRangeMax = 0f;

    [Member(5)]
    public int nChargeCount = 0;

    public MSGS2C_PLAYERADDSKILL() : base(MSGPARAM.BASEMSG_ADDSKILL)
    {
    }
}

public class MSGS2C_PLAYERDELSKILL : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nSkillID = 0;

    public MSGS2C_PLAYERDELSKILL() : base(36)
    {
    }
}

/// <summary>
/// unHp is a ulong while unMp and unEp are uints. The trailing num bytes are kept raw and not
/// decoded in this class.
/// </summary>
public class MSGS2C_SKILLCHANGE : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nTragType = 0;

    [Member(1)]
    public int nTragetID = 0;

    [Member(2)]
    public ulong unHp = 0ul;

    [Member(3)]
    public uint unMp = 0u;

    [Member(4)]
    public uint unEp = 0u;

    [Member(5)]
    public byte uLevel = 0;

    [Member(6, "data")]
    public int num = 0;

    [Member(7)]
    public byte[] data = null;

    public MSGS2C_SKILLCHANGE() : base(MSGPARAM.BASEMSG_SKILL_CHANGE)
    {
    }
}

public class MSGS2C_LEARN_SKILL : MSGS2C_SKILL
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nNewLevel = 0;

    public MSGS2C_LEARN_SKILL() : base(5)
    {
    }
}

public class MSGS2C_BEGINSKILL : MSGS2C_SKILL
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nSkillLevel = 0;

    [Member(2)]
    public int nCasterType = 0;

    [Member(3)]
    public uint nCasterID = 0u;

    [Member(4)]
    public int nTargetType = 0;

    [Member(5)]
    public uint nTargetID = 0u;

    [Member(6)]
    public ulong nSkillUseTime = 0ul;

    [Member(7)]
    public float nCasterFaceDir = 0;

    public MSGS2C_BEGINSKILL() : base(1)
    {
    }
}

/// <summary>
/// HP values (nFinalHP, nHpHurt) are ulongs, while nMpHurt and the elemental fields are ints. The
/// five uc flags are one byte each.
/// </summary>
public class MSGS2C_SKILLHURTRESULT : MSGS2C_SKILL
{
    [Member(0)]
    public int nCasterType = 0;

    [Member(1)]
    public uint nCasterID = 0u;

    [Member(2)]
    public int nTargetType = 0;

    [Member(3)]
    public uint nTargetID = 0u;

    [Member(4)]
    public ulong nFinalHP = 0ul;

    [Member(5)]
    public uint nFinalMP = 0u;

    [Member(6)]
    public int nSkillID = 0;

    [Member(7)]
    public int nSkillLevel = 0;

    [Member(8)]
    public byte ucDodge = 0;

    [Member(9)]
    public byte ucCt = 0;

    [Member(10)]
    public byte ucBlock = 0;

    [Member(11)]
    public byte ucWildBlow = 0;

    [Member(12)]
    public byte ucHarmabsorb = 0;

    [Member(13)]
    public uint unDelayTime = 0u;

    [Member(14)]
    public ulong nHpHurt = 0ul;

    [Member(15)]
    public int nMpHurt = 0;

    [Member(16)]
    public int nEleHpHurt = 0;

    [Member(17)]
    // 反弹伤害标记，（1，反弹到施法者自己）
    public byte ucRebound = 0;

    [Member(18)]
    // 伤害类型（0物理， 1元素）
    public int nEleType = 0;

    [Member(19)]
    // 元素伤害吸收差值
    public int nNewEleHurt = 0;

    [Member(20)]
    public uint nEleSkillIndex = 0u;

    public MSGS2C_SKILLHURTRESULT() : base(2)
    {
    }
}

public class MSGS2C_SKILLUSEN : MSGS2C_SKILL
{
    [Member(0)]
    public uint nPlayerId = 0u;

    [Member(1)]
    public uint nSkillId = 0u;

    [Member(2)]
    public uint uActionId = 0u;

    /// <summary>
    /// The count for targets is a uint.
    /// </summary>
    [Member(3, "targets")]
    public uint num = 0u;

    [Member(4)]
    public SkillAttactTargets[] targets = null;

    public MSGS2C_SKILLUSEN() : base(1)
    {
    }
}

public class MSGS2C_SKILLEND : MSGS2C_SKILL
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nSkillLevel = 0;

    [Member(2)]
    public int nCasterType = 0;

    [Member(3)]
    public uint nCasterID = 0u;

    public MSGS2C_SKILLEND() : base(4)
    {
    }
}

public class SkillAttactTargets
{
    [Member(0)]
    public uint nTargetType = 0u;

    [Member(1)]
    public uint nTargetID = 0u;
}

public class MSGS2C_CLEARSKILLCOOLDOWN : MSGS2C_BASEMSG
{
    [Member(0)]
    // 无确定值，表示所有
    public int nSkillID = 0;

    public MSGS2C_CLEARSKILLCOOLDOWN()
        : base(141)
    {
    }
}

// 所有idle主动强制性技能
public class MSGS2C_FIREBASESKILL : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint playerid = 0u;

    [Member(1)]
    public int nTargetType = 0;

    [Member(2)]
    public int nTargetID = 0;

    // 没有具体方向时nTargetX = -1
    [Member(3)]
    public int nTargetX = 0;

    // 没有具体方向时nTargetY = -1
    [Member(4)]
    public int nTargetY = 0;

    [Member(5)]
    public int nAction = 0;

    [Member(6)]
    public int nSkillID = 0;

    [Member(7)]
    public int nSkillLevel = 0;

    public MSGS2C_FIREBASESKILL() : base(166)
    {
    }
}

/// <summary>
/// Uses narrower types than MSGS2C_SKILLHURTRESULT: nSkillLevel is a byte, unDelayTime a ushort and
/// nFinalHP an int.
/// </summary>
public class MSGS2C_ATKBREAK : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nActorType = 0;

    [Member(1)]
    public int nActorID = 0;

    [Member(2)]
    public int nTargType = 0;

    [Member(3)]
    public int nTargetID = 0;

    [Member(4)]
    public int nFinalHP = 0;

    [Member(5)]
    public int nSkillID = 0;

    [Member(6)]
    public byte nSkillLevel = 0;

    [Member(7)]
    public byte ucDodge = 0;

    [Member(8)]
    public byte ucMiss = 0;

    [Member(9)]
    public byte ucBlockDown = 0;

    [Member(10)]
    public byte ucCritical = 0;

    [Member(11)]
    public ushort unDelayTime = 0;

    // 伤害吸收值 
    [Member(12)]
    public int unHarmAbosorbed = 0;

    [Member(13, "data")]
    public int num = 0;

    [Member(14)]
    public byte[] data = null;

    public MSGS2C_ATKBREAK() : base(15)
    {
    }
}

public class MSGS2C_CLEARSKILLCHARGE : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nChargeCount = 0;

    public MSGS2C_CLEARSKILLCHARGE()
        : base(MSGPARAM.BASEMSG_CLEARSKILLCHARGE)
    {
    }
}

/// <summary>
/// Extends the MSGS2C_CLEARSKILLCHARGE layout with a ulong nLastChargeTime.
/// </summary>
public class MSGS2C_UPDATESKILLCHARGE : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nSkillID = 0;

    [Member(1)]
    public int nChargeCount = 0;

    [Member(2)]
    public ulong nLastChargeTime = 0ul;

    public MSGS2C_UPDATESKILLCHARGE()
        : base(MSGPARAM.BASEMSG_UPDATESKILLCHARGE)
    {
    }
}

public class MSGS2C_MISC_SKILLCD_CHANGE : MSGS2C_MISC
{
    [Member(0)]
    public int skillid = 0;

    [Member(1)]
    public int cd = 0;

    public MSGS2C_MISC_SKILLCD_CHANGE() : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_BTSSKILLBUTTONREFRESH)
    {
    }
}

public class MSGS2C_MISC_UPDATE_ALL_SKILLCD_REDUCE : MSGS2C_MISC
{
    /// <summary>
    /// Carries a float reduction next to an int reduction for all skill cooldowns.
    /// </summary>
    [Member(0)]
    public float fAllSkillCDProReduce = 0f;

    [Member(1)]
    public int nAllSkillCDValReduce = 0;

    public MSGS2C_MISC_UPDATE_ALL_SKILLCD_REDUCE()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_ALL_SKILLCD_REDUCE)
    {
    }
}

/// <summary>
/// Adds no fields; its code is the literal 110.
/// </summary>
public class MSGS2C_MISC_SKILLCD_RESET : MSGS2C_MISC
{
    public MSGS2C_MISC_SKILLCD_RESET() : base(110)
    {
    }
}

/// <summary>
/// The quest payload stays as num raw bytes, and this class does not parse it.
/// </summary>
public class MSGS2C_QUESTADD : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1, "data")]
    public int num = 0;

    [Member(2)]
    public byte[] data = null;

    public MSGS2C_QUESTADD() : base(6)
    {
    }
}

public class MSGS2C_QUESTCOMPLETE : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nQuestID = 0;

    /// <summary>
    /// The constructor is private, so code outside this class cannot create it with new.
    /// </summary>
    private MSGS2C_QUESTCOMPLETE() : base(7)
    {
    }
}

public class MSGS2C_QUESTREMOVE : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nQuestID = 0;

    public MSGS2C_QUESTREMOVE() : base(8)
    {
    }
}

public class MSGS2C_UPDATEQUESTVAR : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nQuestID = 0;

    [Member(2)]
    public int nValue = 0;

    [Member(3)]
    public int num = 0;

    /// <summary>
    /// Starts as string.Empty, whereas the other string fields in this file start as null.
    /// </summary>
    [Member(4, 32)]
    public string szValName = string.Empty;

    public MSGS2C_UPDATEQUESTVAR() : base(9)
    {
    }
}

public class MSGS2C_SHELLQUESTOUT : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nQuestID = 0;

    public MSGS2C_SHELLQUESTOUT() : base(10)
    {
    }
}

public class MSGS2C_QUESTFAILED : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nQuestID = 0;

    public MSGS2C_QUESTFAILED() : base(11)
    {
    }
}

public class MSGS2C_QUESTADDGROUP : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    [Member(1)]
    public int nSubQuestCount = 0;

    [Member(2)]
    public ulong startTime = 0ul;

    [Member(3, 32)]
    public int szGroupName = 0;

    /// <summary>
    /// Private as well, so it cannot be constructed with new from outside the class.
    /// </summary>
    private MSGS2C_QUESTADDGROUP() : base(12)
    {
    }
}

public class MSGS2C_GROUPSHELLOUT : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int nGroupID = 0;

    public MSGS2C_GROUPSHELLOUT() : base(13)
    {
    }
}

public class MSGS2C_NPCLISTANSWER : MSGS2C_BASEMSG
{
    [Member(0, "data")]
    public int num = 0;

    [Member(1)]
    public byte[] data = null;

    public MSGS2C_NPCLISTANSWER() : base(MSGPARAM.BASEMSG_CHANGENPCQUEST)
    {
    }
}

public class MSGS2C_QUESTDETAIL_V2 : MSGS2C_NEWROLEQUEST
{
    [Member(0)]
    public int qNpcID = 0;

    [Member(1)]
    public int nType = 0;

    /// <summary>
    /// The group and quest ids are uints here, but ints in the other quest messages.
    /// </summary>
    [Member(2)]
    public uint groupID = 0u;

    [Member(3)]
    public uint questID = 0u;

    [Member(4, "data")]
    public uint num = 0u;

    [Member(5)]
    public byte[] data = null;

    public MSGS2C_QUESTDETAIL_V2() : base(14)
    {
    }
}

public class MSGS2C_SCRIPT : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype = 0;

    public MSGS2C_SCRIPT() : this(0)
    {
    }

    /// <summary>
    /// All script messages share enumGC_SCRIPT_MSG. Their subclasses pass subtypes 1 to 6, 8 and 9.
    /// </summary>
    public MSGS2C_SCRIPT(byte type) : base((byte)EMGametoScenecmd.enumGC_SCRIPT_MSG)
    {
        msgtype = type;
    }
}

public class MSGS2C_SCRIPT_MSGBOX : MSGS2C_SCRIPT
{
    [Member(0)]
    public int nScriptID = 0;

    [Member(1)]
    // 显示类型 0默认提示 1剧情对话 2倒计时 3游戏引导 4游戏交流
    public int nBoxtype = 0;

    [Member(2)]
    public int nContextIndex = 0;

    [Member(3)]
    public int nTime = 0;

    [Member(4, 5)]
    // 对话框参数
    public int[] nParam = null;

    [Member(5, 32)]
    public string szParam = null;

    [Member(6, "data")]
    public int num = 0;

    [Member(7)]
    public byte[] data = null;

    public MSGS2C_SCRIPT_MSGBOX() : base(1)
    {
    }

    /// <summary>
    /// Decodes the first num bytes of data with CONST.MyEncoding on every read, without caching.
    /// num must lie between 0 and data.Length, because Encoding.GetString throws
    /// ArgumentOutOfRangeException otherwise. When data is null the result is empty whatever num
    /// holds.
    /// </summary>
    public string strParams
    {
        get
        {
            if (data != null)
            {
                return CONST.MyEncoding.GetString(data, 0, num);
            }

            return string.Empty;
        }
    }
}

public class MSGS2C_SCRIPT_OPEN_INTERFACE : MSGS2C_SCRIPT
{
    [Member(0)]
    public int UI_ID = 0;

    [Member(1)]
    public int nSubType = 0;

    [Member(2)]
    public int nSubType2 = 0;

    public MSGS2C_SCRIPT_OPEN_INTERFACE() : base(6)
    {
    }
}

public class MSGS2C_SCRIPT_GETGOODSTIP : MSGS2C_SCRIPT
{
    [Member(0)]
    public int nTitleID = 0;

    [Member(1, 32)]
    public string szTitle = null;

    [Member(2)]
    public int nDescID = 0;

    [Member(3, 32)]
    public string szDesc = null;

    [Member(4)]
    public int nBottomDescID = 0;

    [Member(5)]
    // 1中奖提示 2兑换提示
    public int nUIID = 0;

    [Member(6)]
    // 1为大框
    public int nUISpecialID = 0;

    // 兑换返回的背包index
    [Member(7)]
    public uint selfIndex = 0;

    [Member(8, "data")]
    public int num = 0;

    /// <summary>
    /// Each row pairs a goods index with a count.
    /// </summary>
    [Member(9)]
    public ServerShowGood[] data = null;

    public MSGS2C_SCRIPT_GETGOODSTIP() : base(8)
    {
    }
}

public class MSGS2C_SCRIPT_CHANGE_MONEYPRO : MSGS2C_SCRIPT
{
    [Member(0)]
    public int nProType = 0;

    /// <summary>
    /// The value is a uint here, whereas MSGS2C_SCRIPT_CHANGE_PRO carries a ulong.
    /// </summary>
    [Member(1)]
    public uint nProValue = 0u;

    public MSGS2C_SCRIPT_CHANGE_MONEYPRO() : base(9)
    {
    }
}

public class ServerShowGood
{
    [Member(0)]
    public int nGoodsIndex = 0;

    [Member(1)]
    public int nGoodsNum = 0;

    /// <summary>
    /// These assignments repeat the field initializers, so a new instance has both fields at 0
    /// either way.
    /// </summary>
    public ServerShowGood()
    {
        nGoodsIndex = 0;
        nGoodsNum = 0;
    }
}

public class MSGS2C_SCRIPT_CHANGE_PRO : MSGS2C_SCRIPT
{
    [Member(0)]
    public int nTragType = 0;

    [Member(1)]
    public int nTragetID = 0;

    [Member(2)]
    public int nProType = 0;

    [Member(3)]
    public ulong nProValue = 0ul;

    public MSGS2C_SCRIPT_CHANGE_PRO()
        : base(2)
    {
    }
}

public class MSGS2C_SCRIPT_EFFECT : MSGS2C_SCRIPT
{
    [Member(0)]
    public uint nEffectID = 0u;

    [Member(1)]
    public uint nTargetType = 0u;

    [Member(2)]
    public uint nTargetID = 0u;

    [Member(3)]
    public uint nTime = 0u;

    [Member(4)]
    public float nTx = 0f;

    [Member(5)]
    public float nTz = 0f;

    /// <summary>
    /// Starts at 3 rather than 0, so it reads 3 until the field is overwritten.
    /// </summary>
    [Member(6)]
    public int bindPos = 3;

    public MSGS2C_SCRIPT_EFFECT() : base(3)
    {
    }
}

public class MSGS2C_SCRIPT_MONSTER_TALK : MSGS2C_SCRIPT
{
    [Member(0)]
    public uint nMonsterID = 0u;

    [Member(1)]
    public int nContextIndex = 0;

    [Member(2)]
    public int talkMovieID = 0;

    [Member(3)]
    public int lastTime = 0;

    public MSGS2C_SCRIPT_MONSTER_TALK() : base(4)
    {
    }
}

public class MSGS2C_SCRIPT_CHANGE_CAMP : MSGS2C_SCRIPT
{
    [Member(0)]
    public int nTragType = 0;

    [Member(1)]
    public int nTragetID = 0;

    /// <summary>
    /// The camp value is a single byte, while the target fields are ints.
    /// </summary>
    [Member(2)]
    public byte nCampValue = 0;

    public MSGS2C_SCRIPT_CHANGE_CAMP()
        : base(5)
    {
    }
}
