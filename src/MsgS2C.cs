/*
 * Declares the field layouts of game network messages, each class listing its fields in
 * Member-attribute index order, with a fixed length for strings and arrays or a count field whose
 * attribute names the array it counts. Two header schemes appear. MSGS2C_BASEMSG and MSGLOGIC2C
 * subclasses pass an operation or command code to their base, and each MSGLOGIC2C family base adds
 * a msgtype subtype byte that its subclasses choose. NullCmd subclasses carry byCmd and byParam
 * bytes: a family base constructor sets byCmd, and each leaf constructor, running after it, sets
 * byParam. CmdInfo splits a raw byte array into that two-byte header and a body.
 */
using System;


/// <summary>
/// The header code comes from eMsgOperateS2C.FENGYIN_INFO passed to the base, and the eight int
/// fields follow in Member index order 0 to 7.
/// </summary>
public class MSGS2C_FENGYIN_INFO : MSGS2C_BASEMSG
{
    [Member(0)]
    public int openclose;
    [Member(1)]
    public int state;
    [Member(2)]
    public int level;
    [Member(3)]
    public int nextlevel;
    [Member(4)]
    public int endtime;
    [Member(5)]
    public int curnum;
    [Member(6)]
    public int playernum;
    [Member(7)]
    public int expfactor;

    /// <summary>
    /// Zeroes the fields explicitly. curnum is not assigned here and keeps the default 0 that C#
    /// gives int fields, so a new instance still reads as all zeros.
    /// </summary>
    public MSGS2C_FENGYIN_INFO()
        : base((int)(eMsgOperateS2C.FENGYIN_INFO))
    {
        this.openclose = 0;
        this.state = 0;
        this.level = 0;
        this.nextlevel = 0;
        this.endtime = 0;
        this.playernum = 0;
        this.expfactor = 0;
    }

}

/// <summary>
/// Three 32-length strings come before a counted list. The attribute on num names data, and num
/// carries data's element count, the same way the strNotice setter below keeps its own pair in
/// step.
/// </summary>
public class MSGS2C_INVITECODE_INFO : MSGS2C_BASEMSG
{
    [Member(0, 32)]
    public string szBindInviteCode;
    [Member(1, 32)]
    public string szBindInviteName;
    [Member(2, 32)]
    public string szSelfInviteCode;
    [Member(3, "data")]
    public int num;
    [Member(4)]
    public MyInviteRoleName[] data;


    /// <summary>
    /// Only num is reset, and data stays null until something assigns an array, so readers of data
    /// must allow for null when num is 0.
    /// </summary>
    public MSGS2C_INVITECODE_INFO()
        : base((int)(eMsgOperateS2C.INVITECODE_INFO))
    {
        this.num = 0;
    }

}

  /// <summary>
  /// Element type of MSGS2C_INVITECODE_INFO.data, with one 32-length name per entry. It has no
  /// constructor, so the name starts as null.
  /// </summary>
  public class MyInviteRoleName
    {
    
        [Member(0, 32)]
        public string szBeInviteRoleName;
    }

/// <summary>
/// Carries the same first two members as MSGS2C_INVITECODE_INFO, with the same indices and lengths,
/// but without the self code or the list.
/// </summary>
public class MSGS2C_INVITECODE_BINDRESULT : MSGS2C_BASEMSG
{
    [Member(0, 32)]
    public string szBindInviteCode;
    [Member(1, 32)]
    public string szBindInviteName;

    public MSGS2C_INVITECODE_BINDRESULT()
        : base((int)(eMsgOperateS2C.INVITECODE_BINDRESULT))
    {
    }

}

public class MSGS2C_INVITECODE_ADDPLAYER : MSGS2C_BASEMSG
{
    [Member(0, 32)]
    public string szBeInviteRoleName;

    public MSGS2C_INVITECODE_ADDPLAYER()
        : base((int)(eMsgOperateS2C.INVITECODE_ADDPLAYER))
    {
    }

}

/// <summary>
/// Two unsigned 32-bit values come ahead of a counted list of MyFriendsRebateInfo entries. num and
/// data use the same count-and-array pairing as the invite info message.
/// </summary>
public class MSGS2C_INVITECODE_REWARDLIST : MSGS2C_BASEMSG
{
    [Member(0)]
    public uint nBeginTime;
    [Member(1)]
    public uint nEndTime;
    [Member(2, "data")]
    public int num;
    [Member(3)]
    public MyFriendsRebateInfo[] data;


    public MSGS2C_INVITECODE_REWARDLIST()
        : base((int)(eMsgOperateS2C.INVITECODE_REWARDLIST))
    {
        this.nBeginTime = 0;
        this.nEndTime = 0;
        this.num = 0;
    }

}

/// <summary>
/// Has the same six members, types, indices and string length as MSGS2C_INVITECODE_ADDREWARD, so a
/// reward entry has one field layout whether it comes in a list or alone. Changing one class
/// without the other breaks that match.
/// </summary>
public class MyFriendsRebateInfo
{      
        [Member(0)]
        public int seqid;
        [Member(1)]
        public uint nRechargeTime;
        [Member(2)]
        public uint nRoleID;
        [Member(3, 32)]
        public string szRoleName;
        [Member(4)]
        public int nRewardGem;
        [Member(5)]
        public byte state;
}

public class MSGS2C_INVITECODE_ADDREWARD : MSGS2C_BASEMSG
{
    [Member(0)]
    public int seqid;
    [Member(1)]
    public uint nRechargeTime;
    [Member(2)]
    public uint nRoleID;
    [Member(3, 32)]
    public string szRoleName;
    [Member(4)]
    public int nRewardGem;
    [Member(5)]
    public byte state;

    public MSGS2C_INVITECODE_ADDREWARD()
        : base((int)(eMsgOperateS2C.INVITECODE_ADDREWARD))
    {
        this.seqid = 0;
        this.nRechargeTime = 0;
        this.nRoleID = 0;
        this.nRewardGem = 0;
        this.state = 0;
    }

}

/// <summary>
/// Carries only seqid, the same-named int that leads both MyFriendsRebateInfo and
/// MSGS2C_INVITECODE_ADDREWARD.
/// </summary>
public class MSGS2C_INVITECODE_GETREWARDRESULT : MSGS2C_BASEMSG
{
    [Member(0)]
    public int seqid;

    public MSGS2C_INVITECODE_GETREWARDRESULT()
        : base((int)(eMsgOperateS2C.INVITECODE_GETREWARDRESULT))
    {
        this.seqid = 0;
    }

}

/// <summary>
/// Base of a message family. The base receives eLogicCmd.MSERVERANSWER as its command byte, and
/// msgtype holds the subtype that each subclass picks from eMSERVERANSWER.
/// </summary>
public class MSGS2C_MSERVERANSWER : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// The parameterless form chains to the byte overload with 0, so msgtype stays 0 unless a
    /// subclass or caller passes another value.
    /// </summary>
    public MSGS2C_MSERVERANSWER()
        : this(0)
    {
    }

    public MSGS2C_MSERVERANSWER(byte type)
        : base((byte)eLogicCmd.MSERVERANSWER)
    {
        this.msgtype = type;
    }

}

/// <summary>
/// Passes eMSERVERANSWER.RANKRESULT up the chain. In this class num counts the KFQY_Rank_Data rows
/// held in data, and its Member indices restart at 0.
/// </summary>
public class MSGS2C_MSERVERANSWER_RANKLIST : MSGS2C_MSERVERANSWER
{
    [Member(0)]
    public int type;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public KFQY_Rank_Data[] data;

    public MSGS2C_MSERVERANSWER_RANKLIST()
        : base((byte)eMSERVERANSWER.RANKRESULT)
    {
        this.type = 0;
        this.num = 0;
    }

}

/// <summary>
/// One ranking row holding an unsigned rank, a 32-length role name and three int values. It has no
/// constructor, so rolename starts null.
/// </summary>
public class KFQY_Rank_Data
{


    [Member(0)]
    public uint rank;
    [Member(1, 32)]
    public string rolename;
    [Member(2)]
    public int occ;
    [Member(3)]
    public int occstage;
    [Member(4)]
    public int lucky;
}

/// <summary>
/// selfexp and selfgold are unsigned 64-bit values, while selflucky and selfrank are 32-bit signed
/// ints.
/// </summary>
public class MSGS2C_MSERVERANSWER_SELFINFO : MSGS2C_MSERVERANSWER
{
    [Member(0)]
    public ulong selfexp;
    [Member(1)]
    public ulong selfgold;
    [Member(2)]
    public int selflucky;
    [Member(3)]
    public int selfrank;

    public MSGS2C_MSERVERANSWER_SELFINFO()
        : base((byte)eMSERVERANSWER.SELFINFO)
    {
        this.selfexp = 0;
        this.selfgold = 0;
        this.selflucky = 0;
        this.selfrank = 0;
    }

}

/// <summary>
/// The four answers are fixed fields after questionid rather than a counted array, so the layout
/// always holds exactly four answer slots. Adding a fifth means a new Member index.
/// </summary>
public class MSGS2C_MSERVERANSWER_QUESTION : MSGS2C_MSERVERANSWER
{
    [Member(0)]
    public int seq;
    [Member(1)]
    public uint begintime;
    [Member(2)]
    public uint endtime;
    [Member(3)]
    public int questionid;
    [Member(4)]
    public int answer1;
    [Member(5)]
    public int answer2;
    [Member(6)]
    public int answer3;
    [Member(7)]
    public int answer4;

    public MSGS2C_MSERVERANSWER_QUESTION()
        : base((byte)eMSERVERANSWER.QUESTION)
    {
        this.seq = 0;
        this.begintime = 0;
        this.endtime = 0;
        this.questionid = 0;
        this.answer1 = 0;
        this.answer2 = 0;
        this.answer3 = 0;
        this.answer4 = 0;
    }

}

/// <summary>
/// support1 to support4 match answer1 to answer4 of the question message by number, and both
/// messages start with a seq field.
/// </summary>
public class MSGS2C_MSERVERANSWER_SUPPORT : MSGS2C_MSERVERANSWER
{
    [Member(0)]
    public int seq;
    [Member(1)]
    public int support1;
    [Member(2)]
    public int support2;
    [Member(3)]
    public int support3;
    [Member(4)]
    public int support4;

    public MSGS2C_MSERVERANSWER_SUPPORT()
        : base((byte)eMSERVERANSWER.SUPPORT)
    {
        this.seq = 0;
        this.support1 = 0;
        this.support2 = 0;
        this.support3 = 0;
        this.support4 = 0;
    }

}

/// <summary>
/// Declares no fields of its own. Its content is only the inherited header plus msgtype set to
/// eMSERVERANSWER.SELECTRESULT.
/// </summary>
public class MSGS2C_MSERVERANSWER_SELECTRESULT : MSGS2C_MSERVERANSWER
{


    public MSGS2C_MSERVERANSWER_SELECTRESULT()
        : base((byte)eMSERVERANSWER.SELECTRESULT)
    {
    }

}

/// <summary>
/// Follows the same base pattern as MSGS2C_MSERVERANSWER, using eLogicCmd.SEAL as the command byte;
/// subclasses take msgtype from eSEAL.
/// </summary>
public class MSGS2C_SEAL : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;


    public MSGS2C_SEAL()
        : this(0)
    {
    }

    public MSGS2C_SEAL(byte type)
        : base((byte)eLogicCmd.SEAL)
    {
        this.msgtype = type;
    }

}

public class MSGS2C_SEAL_ACTIVATE : MSGS2C_SEAL
{
    [Member(0)]
    public uint nSealID;
    [Member(1)]
    public int nLevel;

    public MSGS2C_SEAL_ACTIVATE()
        : base((byte)eSEAL.ACTIVATE)
    {
        this.nSealID = 0;
        this.nLevel = 0;
    }

}

/// <summary>
/// Puts roleid ahead of the seal id and level. nLevel is uint here, while MSGS2C_SEAL_ACTIVATE
/// declares it int.
/// </summary>
public class MSGS2C_SEAL_USE : MSGS2C_SEAL
{
    [Member(0)]
    public uint roleid;
    [Member(1)]
    public uint nSealID;
    [Member(2)]
    public uint nLevel;

    public MSGS2C_SEAL_USE()
        : base((byte)eSEAL.USE)
    {
        this.roleid = 0;
        this.nSealID = 0;
        this.nLevel = 0;
    }

}

/// <summary>
/// nUseSealID sits outside the counted list. num counts the DevilSealInfo entries in data.
/// </summary>
public class MSGS2C_SEAL_INFO : MSGS2C_SEAL
{
    [Member(0)]
    public uint nUseSealID;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public DevilSealInfo[] data;


    public MSGS2C_SEAL_INFO()
        : base((byte)eSEAL.INFO)
    {
        this.nUseSealID = 0;
        this.num = 0;
    }
}

/// <summary>
/// Element of MSGS2C_SEAL_INFO.data, and both of its fields start at 0.
/// </summary>
public class DevilSealInfo
{
    [Member(0)]
    public uint nSealID;
    [Member(1)]
    public int level;

    public DevilSealInfo()
    {
        this.nSealID = 0;
        this.level = 0;
    }
}

/// <summary>
/// Family base for eLogicCmd.CHARM, whose subclasses set msgtype from eCHARM.
/// </summary>
public class MSGS2C_CHARM : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;


    public MSGS2C_CHARM()
        : this(0)
    {
    }

    public MSGS2C_CHARM(byte type)
        : base((byte)eLogicCmd.CHARM)
    {
        this.msgtype = type;
    }

}

public class MSGS2C_CHARM_THUMB_UP : MSGS2C_CHARM
{
    [Member(0)]
    public Int64 value;

    public MSGS2C_CHARM_THUMB_UP()
        : base((byte)eCHARM.THUMB_UP)
    {
        this.value = 0;
    }

}

/// <summary>
/// Repeats the thumb-up layout, a signed 64-bit value, and adds an int type after it. It derives
/// from MSGS2C_CHARM directly, not from MSGS2C_CHARM_THUMB_UP.
/// </summary>
public class MSGS2C_PLACE_FLOWERS : MSGS2C_CHARM
{
    [Member(0)]
    public Int64 value;
    [Member(1)]
    public int type;

    public MSGS2C_PLACE_FLOWERS()
        : base((byte)eCHARM.PLACE_FLOWERS)
    {
        this.value = 0;
        this.type = 0;
    }

}

/// <summary>
/// Family base for eLogicCmd.POKEDEX. Unlike the other families, its subclasses take their msgtype
/// from eLogicCmd_Pokedex.
/// </summary>
public class MSGS2C_POKEDEX : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;


    public MSGS2C_POKEDEX()
        : this(0)
    {
    }

    public MSGS2C_POKEDEX(byte type)
        : base((byte)eLogicCmd.POKEDEX)
    {
        this.msgtype = type;
    }
}

public class MSGS2C_POKEDEX_LEVELUP : MSGS2C_POKEDEX
{
    [Member(0)]
    public uint id;
    [Member(1)]
    public uint nLevel;
    [Member(2)]
    public int nRemainCount;

    public MSGS2C_POKEDEX_LEVELUP()
        : base((byte)eLogicCmd_Pokedex.LEVELUP)
    {
        this.id = 0;
        this.nLevel = 0;
        this.nRemainCount = 0;
    }

}

public class MSGS2C_POKEDEX_BUY : MSGS2C_POKEDEX
{
    [Member(0)]
    public uint id;
    [Member(1)]
    public int nAmountLimit;

    public MSGS2C_POKEDEX_BUY()
        : base((byte)eLogicCmd_Pokedex.BUY)
    {
        this.id = 0;
        this.nAmountLimit = 0;
    }

}

/// <summary>
/// Has no fields, so the subtype byte alone is its content.
/// </summary>
public class MSGS2C_POKEDEX_SALE : MSGS2C_POKEDEX
{
    public MSGS2C_POKEDEX_SALE()
        : base((byte)eLogicCmd_Pokedex.SALE)
    {
    }
}

public class MSGS2C_POKEDEX_STAGE : MSGS2C_POKEDEX
{
    [Member(0)]
    public int nQuality;
    [Member(1)]
    public int nStage;

    public MSGS2C_POKEDEX_STAGE()
        : base((byte)eLogicCmd_Pokedex.STAGE)
    {
        this.nQuality = 0;
        this.nStage = 0;
    }

}

/// <summary>
/// num counts the Pokedex_BuyInfo entries in data, and data stays null while num is 0.
/// </summary>
public class MSGS2C_POKEDEX_BUY_OPEN : MSGS2C_POKEDEX
{
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public Pokedex_BuyInfo[] data;

    public MSGS2C_POKEDEX_BUY_OPEN()
        : base((byte)eLogicCmd_Pokedex.BUY_OPEN)
    {
        this.num = 0;
    }

}

/// <summary>
/// dwLimitType is declared as a single byte. nAmountLimit has the same name and type as in
/// MSGS2C_POKEDEX_BUY.
/// </summary>
public class Pokedex_BuyInfo
{
    [Member(0)]
    public uint id;
    [Member(1)]
    public byte dwLimitType;
    [Member(2)]
    public int nAmountLimit;

    public Pokedex_BuyInfo()
    {
        this.id = 0;
        this.dwLimitType = 0;
        this.nAmountLimit = 0;
    }

}


public class MSGS2C_POKEDEX_SKILL_LEVELUP : MSGS2C_POKEDEX
{

    [Member(0)]
    public uint quality;

    public MSGS2C_POKEDEX_SKILL_LEVELUP()
        : base((byte)eLogicCmd_Pokedex.SKILL_LEVELUP)
    {
        this.quality = 0;
    }

}

/// <summary>
/// Family base for eLogicCmd.ELESKILL, whose subclasses set msgtype from eELESKILL.
/// </summary>
public class MSGS2C_ELESKILL : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;


    public MSGS2C_ELESKILL()
        : this(0)
    {
    }

    public MSGS2C_ELESKILL(byte type)
        : base((byte)eLogicCmd.ELESKILL)
    {
        this.msgtype = type;
    }

}

public class MSGS2C_ELESKILL_INLAY : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint runeid;
    [Member(1)]
    public uint skillid;
    [Member(2)]
    public int position;

    public MSGS2C_ELESKILL_INLAY()
        : base((byte)eELESKILL.INLAY)
    {
        this.runeid = 0;
        this.skillid = 0;
        this.position = 0;
    }

}

/// <summary>
/// The constructor zeroes only runeid, and value keeps the uint default of 0.
/// </summary>
public class MSGS2C_ELESKILL_DECOMPOSE : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint runeid;
    [Member(1)]
    public uint value;

    public MSGS2C_ELESKILL_DECOMPOSE()
        : base((byte)eELESKILL.DECOMPOSE)
    {
        this.runeid = 0;
    }

}

/// <summary>
/// runeid is int here, while the other ELESKILL messages declare it uint. skillid and position come
/// first.
/// </summary>
public class MSGS2C_ELESKILL_REMOVE : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint skillid;
    [Member(1)]
    public uint position;
    [Member(2)]
    public int runeid;

    public MSGS2C_ELESKILL_REMOVE()
        : base((byte)eELESKILL.REMOVE)
    {
        this.skillid = 0;
        this.position = 0;
        this.runeid = 0;
    }

}

/// <summary>
/// After runeid and level, num counts the YsSkillProInfo entries in data.
/// </summary>
public class MSGS2C_ELESKILL_INTENSIFY : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint runeid;
    [Member(1)]
    public int level;
    [Member(2, "data")]
    public int num;
    [Member(3)]
    public YsSkillProInfo[] data;

    public MSGS2C_ELESKILL_INTENSIFY()
        : base((byte)eELESKILL.INTENSIFY)
    {
        this.runeid = 0;
        this.level = 0;
        this.num = 0;
    }
}

/// <summary>
/// iconName starts as String.Empty rather than null. data stays null while num is 0.
/// </summary>
public class MSGS2C_ELESKILL_GETRUNE : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint runeid;
    [Member(1)]
    public int quailty;
    [Member(2)]
    public int nStar;
		[Member(3)]
		public int nameID;
    [Member(4, 32)]
    public string iconName;
    [Member(5, "data")]
    public int num;
    [Member(6)]
    public YsSkillProInfo[] data;

    public MSGS2C_ELESKILL_GETRUNE()
        : base((byte)eELESKILL.GETRUNE)
    {
        this.runeid = 0;
        this.quailty = 0;
        this.nStar = 0;
        this.nameID = 0;
        this.iconName = String.Empty;
        this.num = 0;
    }
}

/// <summary>
/// Element type shared by the intensify and get-rune messages, and all three ints start at 0.
/// </summary>
public class YsSkillProInfo
{

    [Member(0)]
    public int Type;
    [Member(1)]
    public int Value;
    [Member(2)]
    public int YsRuneNextValue;

    public YsSkillProInfo()
    {
        Type = 0;
        Value = 0;
        YsRuneNextValue = 0;
    }

}

public class MSGS2C_ELESKILL_ACTIVE : MSGS2C_ELESKILL
{
    [Member(0)]
    public uint skillid;
    [Member(1)]
    public uint skillindex;
    [Member(2)]
    public int ElementType;
    [Member(3)]
    public int level;

    public MSGS2C_ELESKILL_ACTIVE()
        : base((byte)eELESKILL.ACTIVE)
    {
        this.skillid = 0;
        this.skillindex = 0;
        this.ElementType = 0;
        this.level = 0;
    }

}


/// <summary>
/// Base for the logon command family. NullCmd first sets byCmd and byParam to 0, then this
/// constructor sets byCmd to LOGON_PROTOCMD, and subclass constructors run afterwards to set
/// byParam. A subclass that sets none keeps 0.
/// </summary>
public class LogonUserCmd : NullUserCmd
{
    public LogonUserCmd()
        : base()
    {
        this.byCmd = (byte)LOGONPROTOCOLCMD.LOGON_PROTOCMD;
    }
}
/// <summary>
/// version is copied from LoginInfo.GameVersion when the object is built, so a later change to that
/// value does not reach an existing instance. reserve stays 0.
/// </summary>
public class UserVerifyVerCmd : LogonUserCmd
{
    [Member(0)]
    public uint reserve;
    [Member(1)]
    public uint version;
    public UserVerifyVerCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_VER_VERSION_PARA;
        this.version = LoginInfo.GameVersion;
    }
}
/// <summary>
/// pstrIP has length 16 in its attribute and no initial value, so it is null until set.
/// </summary>
public class ReturnClientIP : LogonUserCmd
{
    [Member(0, 16)]
    public string pstrIP;
    public ReturnClientIP()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.RETURN_CLIENT_IP_PARA;
    }
}
/// <summary>
/// mac is a byte array with no length in its attribute and is not allocated by this constructor.
/// nettype is zeroed explicitly.
/// </summary>
public class UserLoginInLoginCmd : LogonUserCmd
{
    [Member(0, 48)]
    public String pstrName;
    [Member(1, 16)]
    public String pstrPassword;
    [Member(2)]
    public int gmaetype;
    [Member(3)]
    public byte[] mac;
    [Member(4)]
    public int nettype;
    public UserLoginInLoginCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_PARA_IN_LOGIN;
        nettype = 0;
    }
}
public class UserLoginBaseInLoginCmd : LogonUserCmd
{
    [Member(0, 48)]
    public String pstrName;
    [Member(1, 48)]
    public String pstrPassword;
    [Member(2, 16)]
    public String pstrIP;
    [Member(3)]
    public int gmaetype;
    [Member(4, 64)]
    public String mac;
    [Member(5, 48)]
    public String pstrAccountID;
    public UserLoginBaseInLoginCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_BASE_PARA_IN_LOGIN;
    }
}

/// <summary>
/// Repeats the six fields of UserLoginBaseInLoginCmd with the same indices and lengths, then
/// appends szIDFA, szIMEI and nettype at indices 6 to 8.
/// </summary>
public class UserLoginnewInLoginCmd : LogonUserCmd
{
    [Member(0, 48)]
    public String pstrName;
    [Member(1, 48)]
    public String pstrPassword;
    [Member(2, 16)]
    public String pstrIP;
    [Member(3)]
    public int gmaetype;
    [Member(4, 64)]
    public String mac;
    [Member(5, 48)]
    public String pstrAccountID;
    [Member(6, 48)]
    public String szIDFA;
    [Member(7, 48)]
    public String szIMEI;
    [Member(8)]
    public int nettype;
    public UserLoginnewInLoginCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGINNEW_PARA_IN_LOGIN;
        nettype = 0;
    }
}

/// <summary>
/// accid comes before a counted list of ServerInfo entries, and num's attribute names data as the
/// array it counts.
/// </summary>
public class LoginReturnServerListCmd : LogonUserCmd
{
    [Member(0)]
    public uint accid;
    [Member(1, "data")]
    public int num;
    [Member(2)]
    public ServerInfo[] data;
    public LoginReturnServerListCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.RETURN_SERVERLIST_PARA;
        accid = 0;
        num = 0;
    }
}
/// <summary>
/// userNum is the one field here without a Member attribute, so it sits outside the indexed layout
/// of 0 to 7. The constructor sets szName to String.Empty and zeroes state, mark and userNum.
/// </summary>
public class ServerInfo
{
    [Member(0)]
    public int zoneid;
    [Member(1)]
    public int gametype;
    [Member(2)]
    public int zoneindex;
    [Member(3)]
    public int state;
    [Member(4)]
    public int showindex;
    [Member(5, 32)]
    public string szName;
    [Member(6)]
    public int mark;
    [Member(7)]
    public int sign;
    public int userNum;
    public ServerInfo()
    {
        state = 0;
        mark = 0;
        userNum = 0;
        szName = String.Empty;
    }
}
/// <summary>
/// zoneindex, zoneid and gametype match ServerInfo fields by name and type. The constructor leaves
/// nettype at its default 0.
/// </summary>
public class SelectServerQuestCmd : LogonUserCmd
{
    [Member(0)]
    public uint accid;
    [Member(1)]
    public int zoneindex;
    [Member(2)]
    public int zoneid;
    [Member(3)]
    public int gametype;
    [Member(4)]
    public int nettype;
    public SelectServerQuestCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.SELECTSERVER_PARA;
        accid = 0;
        zoneindex = 0;
        zoneid = 0;
        gametype = 0;
    }
}
/// <summary>
/// pstrIP has length 32 here, not the 16 that other login commands use for their IP strings. wdPort
/// is an unsigned 16-bit value.
/// </summary>
public class ReturnLoginOKCmd : LogonUserCmd
{
    [Member(0)]
    public uint dwUserID;
    [Member(1)]
    public uint loginTempID;
    [Member(2, 32)]
    public String pstrIP;
    [Member(3)]
    public UInt16 wdPort;
    public ReturnLoginOKCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.RETURN_OK_PARA;
        dwUserID = 0;
        loginTempID = 0;
        wdPort = 0;
    }
}
public class UpdateLoginUserInfo : LogonUserCmd
{
    [Member(0)]
    public int serverid;
    [Member(1)]
    public int usernum;
    public UpdateLoginUserInfo()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.UPDATELOGINSERVER_USERNUM;
        serverid = 0;
        usernum = 0;
    }
}
/// <summary>
/// byParam comes from LINKCLIENT2GATESTATE rather than LOGONPROTOCOLPARAMETER. key is allocated at
/// 256 bytes to match its attribute, and both offsets start at 0.
/// </summary>
public class LoginGatewayOK : LogonUserCmd
{
    [Member(0)]
    public uint msgOffset;
    [Member(1)]
    public byte keyOffset;
    [Member(2, 256)]
    public byte[] key;
    public LoginGatewayOK()
    {
        this.byParam = (byte)LINKCLIENT2GATESTATE.STATE_TRANSFERSELECT;
        msgOffset = 0;
        keyOffset = 0;
        key = new byte[256];
    }
}
public class UserRequestLoginCmd : LogonUserCmd
{
    public UserRequestLoginCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_REQUEST_LOGIN_PARA;
    }
}
/// <summary>
/// size is a UInt16 count linked to data, so unlike the int counts elsewhere it cannot hold more
/// than 65535.
/// </summary>
public class ServerReturnLoginFailedCmd : LogonUserCmd
{
    [Member(0)]
    public byte byReturnCode;
    [Member(1, "data")]
    public UInt16 size;
    [Member(2)]
    public byte[] data;
    public ServerReturnLoginFailedCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.SERVER_RETURN_LOGIN_FAILED_PARA;
        size = 0;
    }
}
public class ServerReturnLoginSuccessCmd : LogonUserCmd
{
    public ServerReturnLoginSuccessCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.SERVER_RETURN_LOGIN_SUCCESS_PARA;
    }
}
/// <summary>
/// szIDFA and szIMEI start as String.Empty, while pstrName and pstrPassword stay null until
/// assigned.
/// </summary>
public class PasswdLogonUserCmd : LogonUserCmd
{
    [Member(0)]
    public uint loginTempID;
    [Member(1)]
    public uint dwUserID;
    [Member(2, 48)]
    public String pstrName;
    [Member(3, 16)]
    public String pstrPassword;
    [Member(4, 48)]
    public String szIDFA;
    [Member(5, 48)]
    public String szIMEI;
    public PasswdLogonUserCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_OK_PASSWORD_PARA;
        szIDFA = String.Empty;
        szIMEI = String.Empty;
    }
}
public class AccountLogonUserCmd : LogonUserCmd
{
    public AccountLogonUserCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_ACCOUNT_PARA;
    }
}
public class PasswordLogonUserCmd : LogonUserCmd
{
    public PasswordLogonUserCmd()
        : base()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_LOGIN_PARA;
    }
}
/// <summary>
/// mac has length 64 in its attribute, but this constructor does not allocate it.
/// </summary>
public class stUserQuickLoginInLoginCmd : LogonUserCmd
{
    [Member(0, 64)]
    public byte[] mac;
    public stUserQuickLoginInLoginCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_QUICKLOGIN_PARA_IN_LOGIN;
    }
}

/// <summary>
/// Derives from SelectUserCmd, not LogonUserCmd, so byCmd comes from SMSGSELECTCMD.SELECT_PROTOCMD
/// and byParam from SELECTUSERCMD.RANKLIST_WAITING.
/// </summary>
public class SendRankListWaiting : SelectUserCmd
{
    [Member(0)]
    public uint rank;
    [Member(1)]
    public uint waittime;
    public SendRankListWaiting()
    {
        this.byParam = (byte)SELECTUSERCMD.RANKLIST_WAITING;
    }
}
public class UserLoginRegisterCmd : LogonUserCmd
{
    [Member(0, 48)]
    public string pstrName;
    [Member(1, 16)]
    public string pstrPassword;
    public UserLoginRegisterCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_QUICK_REGISTER;
        this.pstrName = String.Empty;
        this.pstrPassword = String.Empty;
    }
}

/// <summary>
/// Paired by name with UserLoginRegisterCmd, and result starts at 0.
/// </summary>
public class UserRegisterResultCmd : LogonUserCmd
{
    [Member(0)]
    public int result;
    public UserRegisterResultCmd()
    {
        this.byParam = (byte)LOGONPROTOCOLPARAMETER.USER_QUICK_REGISTER_RESULT;
        this.result = 0;
    }
}
/// <summary>
/// Root of the command hierarchy. byCmd and byParam are Member 0 and 1, and the parameterless
/// constructor chains to the two-argument one with zeros.
/// </summary>
public class NullCmd
{

    [Member(0)]
    public byte byCmd;
    [Member(1)]
    public byte byParam;


    public NullCmd()
        : this(0, 0)
    {
    }

    public NullCmd(byte byCmd, byte byParam)
    {
        this.byCmd = byCmd;
        this.byParam = byParam;

    }
}

public class ServerNullCmd: NullCmd
{

    /// <summary>
    /// The constructor is private, so code outside this class cannot create an instance with new.
    /// Inside, it sets SERVER_CMD with NULL_PARA.
    /// </summary>
    private ServerNullCmd()
        : base()
    {
        byCmd = (byte)NULLCMD.SERVER_CMD;
        byParam = (byte)NULLPARAMETER.NULL_PARA;
    }
}
/// <summary>
/// Shares byCmd SERVER_CMD with ServerNullCmd and differs only in byParam, which is CLIENT_PARA.
/// </summary>
public class ClientNullCmd : NullCmd
{
    public ClientNullCmd()
        : base()
    {
        byCmd = (byte)NULLCMD.SERVER_CMD;
        byParam = (byte)NULLPARAMETER.CLIENT_PARA;
    }
}

/// <summary>
/// Same SERVER_CMD byte, this time with ZIPCMDPACK_PARA as byParam.
/// </summary>
public class ZipCmdPackNullCmd:NullCmd
{
    public ZipCmdPackNullCmd()
        : base()
    {
        byCmd = (byte)NULLCMD.SERVER_CMD;
        byParam = (byte)NULLPARAMETER.ZIPCMDPACK_PARA;
    }
}

/// <summary>
/// Adds dwTimestamp after the two header bytes and leaves it 0. The logon, select, event-log and
/// relation families all derive from this class.
/// </summary>
public class NullUserCmd : NullCmd
{
    [Member(0)]
    public uint dwTimestamp;
    public NullUserCmd()
        : base()
    { }

}


public class CmdInfo
{
    public byte Cmd;
    public byte Param;
    public byte[] body;

    /// <summary>
    /// Keeps the given body as is, and nothing ties Cmd and Param to its first two bytes.
    /// </summary>
    public CmdInfo(byte cmd, byte param, byte[] body)
    {
        Cmd = cmd;
        Param = param;
        this.body = body;
    }

    /// <summary>
    /// Allocates a zero-filled body of size bytes and leaves Cmd and Param at 0. A negative size
    /// throws.
    /// </summary>
    public CmdInfo(int size)
    {
        body = new byte[size];
    }

    /// <summary>
    /// Reads the header from the first two bytes and keeps the whole array, header included, as
    /// body. For {5, 3, 9}, Cmd is 5, Param is 3 and body still has three bytes. A null array
    /// throws NullReferenceException, and one shorter than two bytes throws
    /// IndexOutOfRangeException.
    /// </summary>
    public CmdInfo(byte[] cmd)
    {
        body = cmd;
        Cmd = cmd[0];
        Param = cmd[1];
    }
}

#region select
/// <summary>
/// Family base that sets byCmd to SMSGSELECTCMD.SELECT_PROTOCMD after the NullCmd zeros. Subclasses
/// then set byParam.
/// </summary>
public class SelectUserCmd : NullUserCmd
{

    public SelectUserCmd()
        : base()
    {
        this.byCmd = (byte)SMSGSELECTCMD.SELECT_PROTOCMD;
    }
}

/// <summary>
/// charInfo has length 3 in its attribute and is left null by the constructor. disable_createrole
/// is a byte that follows the array.
/// </summary>
public class UserInfoUserCmd : SelectUserCmd
{
    [Member(0, 3)]
    public SelectUserInfo[] charInfo;

    [Member(1)]
    public byte disable_createrole;
    public UserInfoUserCmd()
        : base()
    {
        this.byParam = (byte)SERVERRETURNINFO_SELECTPARA.SERVERRETURNINFO_SELECTPARA;
    }

}
/// <summary>
/// byParam is taken from NULLPARAMETER.USERDATA_CHECKNAME rather than from a select-specific enum,
/// and err_code, type and id start at 0.
/// </summary>
public class CheckNameSelectUserCmd : SelectUserCmd
{
    [Member(0)]
    public byte type;
    [Member(1)]
    public uint id;
    [Member(2, 32)]
    public String name;
    [Member(3)]
    public byte err_code;
    public CheckNameSelectUserCmd()
    {
        this.byParam = (byte)NULLPARAMETER.USERDATA_CHECKNAME;
        err_code = 0;
        type = 0;
        id = 0;
    }
}
/// <summary>
/// nOccupation and nSex are signed bytes, while the other appearance values are unsigned. The three
/// strings start as String.Empty, and nConstellation keeps its default 0.
/// </summary>
public class CreateSelectUserCmd : SelectUserCmd
{
    [Member(0)]
    public uint roleid;
    [Member(1)]
    public sbyte nOccupation;
    [Member(2)]
    public sbyte nSex;
    [Member(3)]
    public byte nHead;
    [Member(4)]
    public byte nStature;
    [Member(5)]
    public byte btCountry;
    [Member(6, 32)]
    public String szRoleName;
    [Member(7, 32)]
    public String szCDKey;
    [Member(8, 32)]
    public String szPromoter;
    [Member(9)]
    public int nNoviceEQ;
    [Member(10)]
    public int nConstellation;//星座

    public CreateSelectUserCmd()
        : base()
    {
        this.byParam = (byte)SERVERRETURNINFO_SELECTPARA.CREATE_SELECT_PARA;
        szRoleName = String.Empty;
        szCDKey = String.Empty;
        szPromoter = String.Empty;
        nOccupation = 0;
        nSex = 0;
        nHead = 0;
        nStature = 0;
        btCountry = 0;
        roleid = 0;
        nNoviceEQ = 0;
    }
}

/// <summary>
/// jpegPassport and mac are allocated at 7 and 24 bytes, the lengths in their attributes, so they
/// are zero-filled until written.
/// </summary>
public class LoginSelectUserCmd : SelectUserCmd
{

    [Member(0)]
    public uint charNo;
    [Member(1, 7)]
    public byte[] jpegPassport;
    [Member(2, 24)]
    public byte[] mac;

    public LoginSelectUserCmd()
        : base()
    {
        this.byParam = (byte)LOGINSELECTPARAMETER.USER_SELECTOK_PARA;
        jpegPassport = new byte[7];
        mac = new byte[24];
    }
}
public class RetUserChangeName : SelectUserCmd
{
    [Member(0)]
    public uint charid;
    [Member(1, 32)]
    public String sName;
    public RetUserChangeName()
        : base()
    {
        this.byParam = (byte)SELETPREMTER.RETURN_USER_CHANGENAME_PARA;
    }
}

public class LoginStepSelectUserCmd : SelectUserCmd
{

    [Member(0)]
    public byte step;
    public LoginStepSelectUserCmd()
        : base()
    {
        this.byParam = (byte)SERVERRETURNPARA.RETURN_ENTERSPACE_STEP_CMD;
    }
}

/// <summary>
/// One entry of UserInfoUserCmd.charInfo. It has no constructor, so CharName, the nested CharEquip
/// and the three-slot new_fashion array all start null.
/// </summary>
public class SelectUserInfo
{
    [Member(0)]
    public uint CharID;
    [Member(1)]
    public uint Level;
    [Member(2)]
    public byte Occupation;
    [Member(3)]
    public byte Gender;
    [Member(4)]
    public byte Country;
    [Member(5)]
    public uint RegionID;
    [Member(6)]
    public uint MapID;
    [Member(7)]
    public uint X;
    [Member(8)]
    public uint Z;
    [Member(9)]
    public uint CurrentRoom;//玩家所在大厅
    [Member(10)]
    public uint CopyRoomID;//玩家所在副本,为0表示没有在副本中
    [Member(11)]
    public uint C_X;
    [Member(12)]
    public uint C_Z;
    [Member(13)]
    public uint GMMask;
    [Member(14)]
    public uint BanUntil;
    [Member(15)]
    public uint DeleteAt;
    [Member(16)]
    public byte nHead;
    [Member(17)]
    public byte nStature;
    [Member(18)]
    public byte nConstellation;
    [Member(19)]
    public uint Wings;
    [Member(20)]
    public uint UnWings;
    [Member(21)]
    public uint Fashion;
    [Member(22)]
    public byte reName;
    [Member(23)]
    public uint createzoneid;
    [Member(24)]
    public uint petModel;
    [Member(25)]
    public float petScale;
    [Member(26)]
    public uint Createtime;
    [Member(27, 32)]
    public String CharName;
    [Member(28)]
    public Equipment CharEquip;
    [Member(29, 3)]
    public uint[] new_fashion;
}

/// <summary>
/// numPassword starts as String.Empty, and charNo is an unsigned 32-bit value.
/// </summary>
public class DeleteSelectUserCmd : SelectUserCmd
{

    [Member(1)]
    public uint charNo;
    [Member(2, 32)]
    public String numPassword;
    public DeleteSelectUserCmd()
        : base()
    {
        this.byParam = (byte)LOGINSELECTPARAMETER.USER_DELETESELECT_PARA;
        numPassword = String.Empty;
    }
}

public class SelectChangeName : SelectUserCmd
{
    [Member(0)]
    public uint id;
    [Member(1, 32)]
    public String name;

    public SelectChangeName()
        : base()
    {
        this.byParam = (byte)GAMELOGICPARAMETER.USER_CHANGENAME;
        id = 0;
    }
}
/// <summary>
/// byParam is set from the literal 4 rather than from an enum member, and charid starts at 0.
/// </summary>
public class stLabelDeleteCharSelectUserCmd : SelectUserCmd
{
    [Member(0)]
    public uint charid;
    public stLabelDeleteCharSelectUserCmd()
    {
        this.byParam = 4;
        charid = 0;
    }
}
/// <summary>
/// Holds ten int arrays, each allocated at length 13 to match its attribute. An array of any other
/// length would no longer fit that declared size.
/// </summary>
public class Equipment
{
    [Member(0,13)]
    public int[] CharEuipID;
    [Member(1,13)]
    public int[] CharQuipLevel;
    [Member(2,13)]
    public int[] InlayHoleNum; 
    [Member(3,13)]
    public int[] InlayHole1;
    [Member(4,13)]
    public int[] InlayHole2;
    [Member(5,13)]
    public int[] InlayHole3;
    [Member(6,13)]
    public int[] InlayHole4;
    [Member(7,13)]
    public int[] InlayHole5;
    [Member(8,13)]
    public int[] InlayHole6;
	[Member(9,13)]
	public int[] SuitID;
	public Equipment()
	{
		 CharEuipID= new int [13];
		 CharQuipLevel= new int[13];
		 InlayHoleNum= new int[13]; 
		 InlayHole1= new int[13];
		 InlayHole2= new int[13];
		 InlayHole3= new int[13];
		 InlayHole4= new int[13];
		 InlayHole5= new int[13];
		 InlayHole6= new int[13];
		 SuitID= new int[13];
	}
    public int GetStarEffectLv()
    {
        return 0;
    }

    public int GetSuitEffectLv()
    {
        return 0;
    }
}
#endregion 
/// <summary>
/// Family base that sets byCmd from ENUM_USEREVENTLOGPROTOCMD, with byParam left to subclasses.
/// </summary>
public class UserEventLogCommand : NullUserCmd
{
	public UserEventLogCommand() : base()
	{
		byCmd = (byte)ENUM_USEREVENTLOGPROTOCMD.USEREVENTLOGPROTOCMD;
	}

}
public class EventLogSuggest : UserEventLogCommand
{
	[Member(0)]
	public uint uid;

	[Member(1,"data")]
	public int num;

	[Member(2)]
	public byte[] data;

	/// <summary>
	/// Write-only. It appends a '\0' terminator, encodes with CONST.MyEncoding and sets num to the
	/// byte count, so num counts bytes, not characters. In a one-byte-per-character encoding, "ok"
	/// becomes three bytes and num is 3. A null value gives "\0", since null + '\0' is a
	/// one-character string.
	/// </summary>
	public string strNotice
	{
		set
		{
			this.data = CONST.MyEncoding.GetBytes(value+'\0');
			this.num = data.Length;
		}
	}
	/// <summary>
	/// uid and num start at 0, and data stays null until strNotice is set.
	/// </summary>
	public EventLogSuggest()
		: base()
	{
		this.byParam = (byte)ENUM_USEREVENTLOGPARA.EventLogSuggest_PARA;
		this.uid = 0;
		this.num= 0;
	}
}

public class EventLogSuggestResult : UserEventLogCommand
{
	[Member(0)]
	public int result;
	public EventLogSuggestResult()
		: base()
	{
		this.byParam = (byte)ENUM_USEREVENTLOGPARA.EventLogSuggestResult_PARA;
		this.result= 0;
	}
}
#region friend
/// <summary>
/// Family base that sets byCmd from NULLCMD.RELATIONUSERCMD after the NullCmd zeros.
/// </summary>
public class RelationUserCmd : NullUserCmd
{
    public RelationUserCmd()
    {
        byCmd = (byte)NULLCMD.RELATIONUSERCMD;
    }
}
#endregion
