/*
 * Defines request messages as plain classes whose only behavior is setting their message codes and
 * field defaults in constructors. Most are client-to-server; a few derive from MSGS2C_MISC. Each
 * class passes a code up to a base class (MSGC2S_NRELATION, MSGC2S_MC, MSGC2S_MISC,
 * MSGC2S_BASEMSG, MSGS2C_MISC or MSGC2LOGIC). Group classes deriving from MSGC2LOGIC take a byte
 * subtype from their subclasses, store it in their own first field and pass a fixed group code
 * further up, so one instance carries both numbers. Callers create a message and fill its public
 * fields; only the family notice class computes fields for them.
 */
using System.Text;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Has no payload fields; the request is fully described by the code 4 passed to MSGC2S_NRELATION.
/// </summary>
public class MSGC2S_NRELATION_FRIENDS_RECOMMENDREQ : MSGC2S_NRELATION
{
    public MSGC2S_NRELATION_FRIENDS_RECOMMENDREQ() : base(4)
    {
    }
}

public class MSGC2S_NRELATION_FRIENDS_HELLO : MSGC2S_NRELATION
{
    [Member(0)]
    public uint id;

    /// <summary>
    /// Zeroing id matches the uint default, so a message whose id is never assigned still goes out
    /// with 0.
    /// </summary>
    public MSGC2S_NRELATION_FRIENDS_HELLO() : base(5)
    {
        this.id = 0;
    }
}

public class MSGC2S_NRELATION_FRIENDS_SEARCH : MSGC2S_NRELATION
{
    /// <summary>
    /// The second attribute argument on string fields is 32 here, with 128 and 0x400 on other
    /// strings. The constructor leaves name null, so it stays null unless the caller assigns it.
    /// </summary>
    [Member(0, 32)]
    public string name;

    public MSGC2S_NRELATION_FRIENDS_SEARCH() : base(8)
    {
    }
}

/// <summary>
/// Carries two fields, at attribute indices 0 and 1, under NRELATION code 12.
/// </summary>
public class MSGC2S_NRELATION_TRANSMOVE : MSGC2S_NRELATION
{
    [Member(0)]
    public int nType;

    [Member(1)]
    public uint id;

    public MSGC2S_NRELATION_TRANSMOVE() : base(12)
    {
        this.nType = 0;
        this.id = 0;
    }
}

public class MSGC2S_NRELATION_INVITEBIND : MSGC2S_NRELATION
{
    [Member(0)]
    public uint nInviteCode;

    public MSGC2S_NRELATION_INVITEBIND() : base(13)
    {
        this.nInviteCode = 0;
    }
}

/// <summary>
/// Both the reward type and index default to 0 until the caller sets them.
/// </summary>
public class MSGC2S_NRELATION_INVITEREWARD : MSGC2S_NRELATION
{
    [Member(0)]
    public int nInviteType;

    [Member(1)]
    public int nInviteIdx;

    public MSGC2S_NRELATION_INVITEREWARD() : base(14)
    {
        this.nInviteType = 0;
        this.nInviteIdx = 0;
    }
}

public class MSGC2S_NRELATION_BEINVITEREWARD : MSGC2S_NRELATION
{
    public MSGC2S_NRELATION_BEINVITEREWARD() : base(15)
    {
    }
}

public class MSGC2S_NRELATION_FACEBOOK_INVITE : MSGC2S_NRELATION
{
    [Member(0, 128)]
    public string nameID;

    public MSGC2S_NRELATION_FACEBOOK_INVITE() : base(0x10)
    {
    }
}

public class MSGC2S_NRELATION_IDPLAY_GETBINDREWARD : MSGC2S_NRELATION
{
    public MSGC2S_NRELATION_IDPLAY_GETBINDREWARD() : base(0x12)
    {
    }
}

/// <summary>
/// The MC messages in this file use codes 0x16 through 0x1a, one per class.
/// </summary>
public class MSGC2S_MC_CLOUDBUY_BUY : MSGC2S_MC
{
    public MSGC2S_MC_CLOUDBUY_BUY() : base(0x16)
    {
    }
}

public class MSGC2S_MC_GETACTIVITY : MSGC2S_MC
{
    [Member(0)]
    public int type;

    public MSGC2S_MC_GETACTIVITY() : base(0x17)
    {
        this.type = 0;
    }
}

public class MSGC2S_MC_QUEST_FFZ_OPEN : MSGC2S_MC
{
    [Member(0)]
    public int position;

    public MSGC2S_MC_QUEST_FFZ_OPEN() : base(0x18)
    {
        this.position = 0;
    }
}

public class MSGC2S_MC_QUEST_FFZ_CUMU_REWARD : MSGC2S_MC
{
    [Member(0)]
    public int nCount;

    public MSGC2S_MC_QUEST_FFZ_CUMU_REWARD() : base(0x19)
    {
        this.nCount = 0;
    }
}

public class MSGC2S_MC_QUEST_FFZ_BUY_COUNT : MSGC2S_MC
{
    public MSGC2S_MC_QUEST_FFZ_BUY_COUNT() : base(0x1a)
    {
    }
}

/// <summary>
/// Derives straight from MSGC2S_BASEMSG, so it has one code, 0x6b, and no subtype byte. The invite
/// code travels as a string here, whereas the NRELATION invite-bind message sends it as a uint.
/// </summary>
public class MSGC2S_INVITECODE_BIND : MSGC2S_BASEMSG
{
    [Member(0, 32)]
    public string invitecode;

    public MSGC2S_INVITECODE_BIND() : base(0x6b)
    {
    }
}

public class MSGC2S_INVITECODE_GETREWARD : MSGC2S_BASEMSG
{
    [Member(0)]
    public int seqid;

    public MSGC2S_INVITECODE_GETREWARD() : base(0x6c)
    {
        this.seqid = 0;
    }
}

public class MSGC2S_MISC_INVESTLVFUND : MSGC2S_MISC
{
    [Member(0)]
    public int nGemCost;

    public MSGC2S_MISC_INVESTLVFUND() : base(0x48)
    {
        this.nGemCost = 0;
    }
}

public class MSGC2S_MISC_REWARDLVFUND : MSGC2S_MISC
{
    [Member(0)]
    public int nLevel;

    public MSGC2S_MISC_REWARDLVFUND() : base(0x49)
    {
        this.nLevel = 0;
    }
}

/// <summary>
/// First of the two-level groups. The parameterless constructor chains to this(0), so a bare
/// instance carries subtype 0. Subclasses call the byte constructor with their own subtype, and
/// every instance passes 0x5d to MSGC2LOGIC.
/// </summary>
public class MSGC2S_FVE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_FVE() : this(0)
    {
    }

    public MSGC2S_FVE(byte utype) : base(0x5d)
    {
        this.msgtype = utype;
    }
}

public class MSGC2S_FVE_GETRANK : MSGC2S_FVE
{
    [Member(0)]
    public byte type;

    /// <summary>
    /// Tracing new MSGC2S_FVE_GETRANK(): MSGC2S_FVE(1) stores msgtype = 1 and passes 0x5d up, and
    /// then this body sets type to 0. Both msgtype and type carry Member(0), one in the base class
    /// and one here.
    /// </summary>
    public MSGC2S_FVE_GETRANK() : base(1)
    {
        this.type = 0;
    }
}

public class MSGC2S_FVE_GETREWARD : MSGC2S_FVE
{
    public MSGC2S_FVE_GETREWARD() : base(2)
    {
    }
}

public class MSGC2S_FVE_ENTERROOM : MSGC2S_FVE
{
    public MSGC2S_FVE_ENTERROOM() : base(3)
    {
    }
}

/// <summary>
/// Family group: every subclass passes its subtype into msgsubtype, and the group code is always 9.
/// For example, MSGC2S_FAMILY_SEARCH passes 2, giving subtype 2 under code 9.
/// </summary>
public class MSGC2S_FAMILY : MSGC2LOGIC
{
    [Member(0)]
    public byte msgsubtype;

    public MSGC2S_FAMILY() : this(0)
    {
    }

    public MSGC2S_FAMILY(byte utype) : base(9)
    {
        this.msgsubtype = utype;
    }
}

public class MSGC2S_FAMILY_QUESTLIST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_QUESTLIST() : base(1)
    {
    }
}

public class MSGC2S_FAMILY_SEARCH : MSGC2S_FAMILY
{
    [Member(0, 32)]
    public string szName;

    public MSGC2S_FAMILY_SEARCH() : base(2)
    {
    }
}

public class MSGC2S_FAMILY_CREATE : MSGC2S_FAMILY
{
    [Member(0, 32)]
    public string szFamilyName;

    public MSGC2S_FAMILY_CREATE() : base(3)
    {
    }
}

public class MSGC2S_FAMILY_QUESTPRAYINFO : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_QUESTPRAYINFO() : base(0x19)
    {
    }
}

public class MSGC2S_FAMILY_PRAY : MSGC2S_FAMILY
{
    [Member(0)]
    public byte prayType;

    public MSGC2S_FAMILY_PRAY() : base(0x1a)
    {
        this.prayType = 0;
    }
}

/// <summary>
/// Despite its MSGS2C prefix, this class derives from MSGC2S_FAMILY, so it carries group code 9 and
/// subtype 0x1b like the other family requests.
/// </summary>
public class MSGS2C_FAMILY_ACCEPTQUEST : MSGC2S_FAMILY
{
    public MSGS2C_FAMILY_ACCEPTQUEST() : base(0x1b)
    {
    }
}

public class MSGC2S_FAMILY_APPLYJOIN : MSGC2S_FAMILY
{
    [Member(0)]
    public uint familyid;

    public MSGC2S_FAMILY_APPLYJOIN() : base(4)
    {
        this.familyid = 0;
    }
}

public class MSGC2S_FAMILY_FASTJOIN : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_FASTJOIN() : base(5)
    {
    }
}

public class MSGC2S_FAMILY_QUESTAPPLYLIST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_QUESTAPPLYLIST() : base(6)
    {
    }
}

/// <summary>
/// Sends three fields: two bytes followed by a uint role id, at indices 0 through 2.
/// </summary>
public class MSGC2S_FAMILY_APPLYANSWER : MSGC2S_FAMILY
{
    [Member(0)]
    public byte answer;

    [Member(1)]
    public byte isAll;

    [Member(2)]
    public uint nApplyRoleID;

    public MSGC2S_FAMILY_APPLYANSWER() : base(7)
    {
        this.answer = 0;
        this.isAll = 0;
        this.nApplyRoleID = 0;
    }
}

public class MSGC2S_FAMILY_CHANGEVERIFYTYPE : MSGC2S_FAMILY
{
    [Member(0)]
    public int type;

    public MSGC2S_FAMILY_CHANGEVERIFYTYPE() : base(8)
    {
        this.type = 0;
    }
}

public class MSGC2S_FAMILY_RECRUIT : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_RECRUIT() : base(9)
    {
    }
}

public class MSGC2S_FAMILY_UPPER_FOODS : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_UPPER_FOODS() : base(0x31)
    {
    }
}

public class MSGC2S_FAMILY_INVITE : MSGC2S_FAMILY
{
    [Member(0)]
    public uint beInvitedID;

    public MSGC2S_FAMILY_INVITE() : base(10)
    {
        this.beInvitedID = 0;
    }
}

public class MSGC2S_FAMILY_INVITEANSWER : MSGC2S_FAMILY
{
    [Member(0)]
    public byte answer;

    [Member(1)]
    public uint inviterid;

    public MSGC2S_FAMILY_INVITEANSWER() : base(11)
    {
        this.answer = 0;
        this.inviterid = 0;
    }
}

public class MSGC2S_FAMILY_LEAVE : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_LEAVE() : base(12)
    {
    }
}

public class MSGC2S_FAMILY_DESTORY : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_DESTORY() : base(13)
    {
    }
}

public class MSGC2S_FAMILY_CANCELDESTROY : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_CANCELDESTROY() : base(14)
    {
    }
}

public class MSGC2S_FAMILY_KICKMEMBER : MSGC2S_FAMILY
{
    [Member(0)]
    public uint bekickid;

    public MSGC2S_FAMILY_KICKMEMBER() : base(15)
    {
        this.bekickid = 0;
    }
}

public class MSGC2S_FAMILY_APPOINJOB : MSGC2S_FAMILY
{
    [Member(0)]
    public uint roleid;

    [Member(1)]
    public uint jobid;

    public MSGC2S_FAMILY_APPOINJOB() : base(0x10)
    {
        this.roleid = 0;
        this.jobid = 0;
    }
}

public class MSGC2S_FAMILY_QUESTCHANGESHAIKH : MSGC2S_FAMILY
{
    [Member(0)]
    public uint roleid;

    public MSGC2S_FAMILY_QUESTCHANGESHAIKH() : base(0x12)
    {
        this.roleid = 0;
    }
}

public class MSGC2S_FAMILY_CHANGESHAIKHANSWER : MSGC2S_FAMILY
{
    [Member(0)]
    public uint leaderid;

    [Member(1)]
    public byte answer;

    public MSGC2S_FAMILY_CHANGESHAIKHANSWER() : base(0x13)
    {
        this.leaderid = 0;
        this.answer = 0;
    }
}

public class MSGC2S_FAMILY_RECALLSHAIKH : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_RECALLSHAIKH() : base(20)
    {
    }
}

/// <summary>
/// The count and the byte array are linked by the name "data" in the count's attribute. The
/// strNotice setter is the only code here that keeps them consistent.
/// </summary>
public class MSGC2S_FAMILY_CHANGENOTICE : MSGC2S_FAMILY
{
    [Member(0, "data")]
    public int num;

    [Member(1)]
    public byte[] data;

    public MSGC2S_FAMILY_CHANGENOTICE() : base(0x15)
    {
        this.num = 0;
    }

    /// <summary>
    /// This property is write-only and stores nothing of its own; it only rewrites data and num.
    /// </summary>
    public string strNotice
    {
        set
        {
            // Appends a NUL character before encoding with CONST.MyEncoding, so the bytes end in
            // an encoded terminator. A null value concatenates as an empty string, leaving only
            // the terminator.
            this.data = CONST.MyEncoding.GetBytes(value + '\0');
            // num counts encoded bytes, terminator included, not characters. For example, "abc"
            // under an encoding that uses one byte per ASCII character gives 4. Assigning data
            // directly leaves num at its previous value.
            this.num = this.data.Length;
        }
    }
}

public class MSGC2S_FAMILY_RENAME : MSGC2S_FAMILY
{
    [Member(0, 32)]
    public string szName;

    public MSGC2S_FAMILY_RENAME() : base(0x16)
    {
    }
}

public class MSGC2S_FAMILY_UPGRADEBUILD : MSGC2S_FAMILY
{
    [Member(0)]
    public byte type;

    public MSGC2S_FAMILY_UPGRADEBUILD() : base(0x17)
    {
        this.type = 0;
    }
}

public class MSGC2S_FAMILY_HUNT_STATUS : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_HUNT_STATUS() : base(0x33)
    {
    }
}

public class MSGC2S_FAMILY_SHIELDINVITESET : MSGC2S_FAMILY
{
    [Member(0)]
    public uint isshield;

    public MSGC2S_FAMILY_SHIELDINVITESET() : base(0x18)
    {
        this.isshield = 0;
    }
}

public class MSGC2S_FAMILY_GETSKILLLIST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_GETSKILLLIST() : base(0x1c)
    {
    }
}

public class MSGC2S_FAMILY_UPGRADESKILL : MSGC2S_FAMILY
{
    [Member(0)]
    public int skillid;

    public MSGC2S_FAMILY_UPGRADESKILL() : base(0x1d)
    {
        this.skillid = 0;
    }
}

public class MSGC2S_FAMILY_ENTERREGION : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_ENTERREGION() : base(30)
    {
    }
}

public class MSGC2S_FAMILY_ANSWERCLUMP : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_ANSWERCLUMP() : base(0x1f)
    {
    }
}

public class MSGC2S_FAMILY_DICE : MSGC2S_FAMILY
{
    [Member(0)]
    public uint nType;

    public MSGC2S_FAMILY_DICE() : base(0x20)
    {
        this.nType = 0;
    }
}

/// <summary>
/// Despite its name, it derives from MSGC2S_FAMILY, so it is sent as family subtype 0x29 under code
/// 9.
/// </summary>
public class MSGC2S_DICE_WEEKREWARD : MSGC2S_FAMILY
{
    [Member(0)]
    public int nRewardID;

    public MSGC2S_DICE_WEEKREWARD() : base(0x29)
    {
        this.nRewardID = 0;
    }
}

public class MSGC2S_FAMILY_DICE_REWARD : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_DICE_REWARD() : base(0x21)
    {
    }
}

public class MSGC2S_FAMILY_DICE_GETSCORERANKINFO : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_DICE_GETSCORERANKINFO() : base(0x22)
    {
    }
}

public class MSGC2S_FAMILY_DICE_STAGEREWARD : MSGC2S_FAMILY
{
    [Member(0)]
    public byte stage;

    public MSGC2S_FAMILY_DICE_STAGEREWARD() : base(0x23)
    {
        this.stage = 0;
    }
}

public class MSGC2S_FAMILY_DICE_GETSCOREINFO : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_DICE_GETSCOREINFO() : base(0x24)
    {
    }
}

public class MSGC2S_FAMILY_GETDAYREWARD : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_GETDAYREWARD() : base(0x25)
    {
    }
}

public class MSGC2S_FAMILY_QFINSHQUEST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_QFINSHQUEST() : base(0x27)
    {
    }
}

public class MSGC2S_FAMILY_TURNTABLEQUEST : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_TURNTABLEQUEST() : base(50)
    {
    }
}

public class MSGC2S_FAMILY_HUNT_START : MSGC2S_FAMILY
{
    [Member(0)]
    public byte id;

    [Member(1)]
    public uint isDelivery;

    /// <summary>
    /// Only id is zeroed; isDelivery is never assigned here and keeps the uint default of 0.
    /// </summary>
    public MSGC2S_FAMILY_HUNT_START() : base(40)
    {
        this.id = 0;
    }
}

public class MSGC2S_FAMILY_QUESTALLLIST : MSGC2S_FAMILY
{
    [Member(0)]
    public byte relation;

    /// <summary>
    /// relation is not assigned in the constructor and starts at the byte default 0.
    /// </summary>
    public MSGC2S_FAMILY_QUESTALLLIST() : base(0x2a)
    {
    }
}

public class MSGC2S_FAMILY_SEARCH2 : MSGC2S_FAMILY
{
    [Member(0, 32)]
    public string szName;

    public MSGC2S_FAMILY_SEARCH2() : base(0x2b)
    {
    }
}

public class MSGC2S_FAMILY_APPLY_ALLIANCE : MSGC2S_FAMILY
{
    [Member(0)]
    public uint dstfamilyid;

    public MSGC2S_FAMILY_APPLY_ALLIANCE() : base(0x2c)
    {
        this.dstfamilyid = 0;
    }
}

public class MSGC2S_FAMILY_AGREE_ALLIANCE : MSGC2S_FAMILY
{
    [Member(0)]
    public uint srcfamilyid;

    public MSGC2S_FAMILY_AGREE_ALLIANCE() : base(0x2d)
    {
        this.srcfamilyid = 0;
    }
}

public class MSGC2S_FAMILY_DEL_ALLIANCE : MSGC2S_FAMILY
{
    public MSGC2S_FAMILY_DEL_ALLIANCE() : base(0x2e)
    {
    }
}

public class MSGC2S_FAMILY_APPLY_ENMITY : MSGC2S_FAMILY
{
    [Member(0)]
    public uint dstfamilyid;

    public MSGC2S_FAMILY_APPLY_ENMITY() : base(0x2f)
    {
        this.dstfamilyid = 0;
    }
}

/// <summary>
/// Both fields are ints at indices 0 and 1, and both default to 0.
/// </summary>
public class MSGC2S_FAMILY_VITALITYREWARD : MSGC2S_FAMILY
{
    [Member(0)]
    public int nScriptIdx;

    [Member(1)]
    public int nType;

    public MSGC2S_FAMILY_VITALITYREWARD() : base(0x30)
    {
        this.nScriptIdx = 0;
        this.nType = 0;
    }
}

/// <summary>
/// The MISC codes in this file (0x27, 0x2f through 0x32, 0x3b, 0x48, 0x49) are all distinct.
/// </summary>
public class MSGC2S_MISC_NEWFUNC_ACHIEVE : MSGC2S_MISC
{
    [Member(0)]
    public uint nID;

    public MSGC2S_MISC_NEWFUNC_ACHIEVE() : base(0x2f)
    {
        this.nID = 0;
    }
}

public class MSGC2S_MISC_CRYSTALDIAL_QUEST : MSGC2S_MISC
{
    public MSGC2S_MISC_CRYSTALDIAL_QUEST() : base(0x3b)
    {
    }
}

public class MSGC2S_MEDALEXCHANGE : MSGC2S_BASEMSG
{
    [Member(0)]
    public int id;

    public MSGC2S_MEDALEXCHANGE() : base(0x66)
    {
        this.id = 0;
    }
}

public class MSGC2S_MISC_ACHIEVEREWARD : MSGC2S_MISC
{
    [Member(0)]
    public int nScriptIdx;

    [Member(1)]
    public int nQueneIdx;

    public MSGC2S_MISC_ACHIEVEREWARD() : base(0x30)
    {
        this.nScriptIdx = 0;
        this.nQueneIdx = 0;
    }
}

public class MSGC2S_MISC_CELEBRATE_REQ : MSGC2S_MISC
{
    [Member(0)]
    public uint nID;

    [Member(1)]
    public int nLevel;

    [Member(2)]
    public int nType;

    public MSGC2S_MISC_CELEBRATE_REQ() : base(0x31)
    {
        this.nID = 0;
        this.nLevel = 0;
        this.nType = 0;
    }
}

/// <summary>
/// Same field layout as the CELEBRATE_REQ message, with code 50 (0x32) instead of 0x31 and the
/// third field named nAsrType.
/// </summary>
public class MSGC2S_MISC_CELEBRATE_ASR : MSGC2S_MISC
{
    [Member(0)]
    public uint nID;

    [Member(1)]
    public int nLevel;

    [Member(2)]
    public int nAsrType;

    public MSGC2S_MISC_CELEBRATE_ASR() : base(50)
    {
        this.nID = 0;
        this.nLevel = 0;
        this.nAsrType = 0;
    }
}

public class MSGC2S_MISC_GETSERVERGOLDREWARD : MSGC2S_MISC
{
    public MSGC2S_MISC_GETSERVERGOLDREWARD() : base(0x27)
    {
    }
}

/// <summary>
/// Derives from MSGS2C_MISC, so it uses that base's code space (0x2c), not the MSGC2S_MISC one.
/// </summary>
public class MSGS2C_MISC_GETSERVERGOLDREWARDRESULT : MSGS2C_MISC
{
    public MSGS2C_MISC_GETSERVERGOLDREWARDRESULT() : base(0x2c)
    {
    }
}

public class MSGS2C_MISC_GEMTOGOLD : MSGS2C_MISC
{
    public MSGS2C_MISC_GEMTOGOLD() : base(6)
    {
    }
}

/// <summary>
/// Rides group under code 0x6a. As with the other groups, a bare instance carries subtype 0.
/// </summary>
public class MSGC2S_RIDES : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_RIDES() : this(0)
    {
    }

    public MSGC2S_RIDES(byte type) : base(0x6a)
    {
        this.msgtype = type;
    }
}

public class MSGC2S_RIDES_CHANGE_STATE : MSGC2S_RIDES
{
    public MSGC2S_RIDES_CHANGE_STATE() : base(1)
    {
    }
}

public class MSGC2S_RIDES_CHANGE_MODEL : MSGC2S_RIDES
{
    [Member(0)]
    public int nModelID;

    public MSGC2S_RIDES_CHANGE_MODEL() : base(2)
    {
        this.nModelID = 0;
    }
}

public class MSGC2S_RIDES_LEVELUP : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSkinID;

    /// <summary>
    /// nSkinID is not assigned here and starts at 0, unlike the AUTOMATIC_LEVELUP and SKIN_ACTIVE
    /// constructors, which zero it explicitly.
    /// </summary>
    public MSGC2S_RIDES_LEVELUP() : base(3)
    {
    }
}

public class MSGC2S_RIDES_FEED_SOUL : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSoulID;

    public MSGC2S_RIDES_FEED_SOUL() : base(4)
    {
        this.nSoulID = 0;
    }
}

public class MSGC2S_RIDES_AUTOMATIC_LEVELUP : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSkinID;

    [Member(1)]
    public byte ucType;

    public MSGC2S_RIDES_AUTOMATIC_LEVELUP() : base(5)
    {
        this.nSkinID = 0;
        this.ucType = 0;
    }
}

public class MSGC2S_RIDES_SKIN_ACTIVE : MSGC2S_RIDES
{
    [Member(0)]
    public uint nSkinID;

    public MSGC2S_RIDES_SKIN_ACTIVE() : base(6)
    {
        this.nSkinID = 0;
    }
}

/// <summary>
/// Moling group code 120 (0x78). Its subclasses use subtypes 1 through 5.
/// </summary>
public class MSGC2S_MOLING : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MOLING() : this(0)
    {
    }

    public MSGC2S_MOLING(byte type) : base(120)
    {
        this.msgtype = type;
    }
}

public class MSGC2S_MOLING_EQUIP : MSGC2S_MOLING
{
    [Member(0)]
    public int nID;

    [Member(1)]
    public int nType;

    [Member(2)]
    public byte nPos;

    public MSGC2S_MOLING_EQUIP() : base(1)
    {
        this.nID = 0;
        this.nType = 0;
        this.nPos = 0;
    }
}

public class MSGC2S_MOLING_DECOMPOSE : MSGC2S_MOLING
{
    /// <summary>
    /// The count names the nOtherID array. The constructor zeroes num but leaves the array null,
    /// and nothing here keeps num equal to nOtherID.Length, so callers set both together.
    /// </summary>
    [Member(0, "nOtherID")]
    public int num;

    [Member(1)]
    public int[] nOtherID;

    public MSGC2S_MOLING_DECOMPOSE() : base(2)
    {
        this.num = 0;
    }
}

public class MSGC2S_MOLING_UPGRADE : MSGC2S_MOLING
{
    [Member(0)]
    public int nID;

    public MSGC2S_MOLING_UPGRADE() : base(3)
    {
        this.nID = 0;
    }
}

public class MSGC2S_MOLING_COMPOSE : MSGC2S_MOLING
{
    [Member(0)]
    public int listid;

    public MSGC2S_MOLING_COMPOSE() : base(4)
    {
        this.listid = 0;
    }
}

public class MSGC2S_MOLING_SPLIT : MSGC2S_MOLING
{
    [Member(0)]
    public int nID;

    public MSGC2S_MOLING_SPLIT() : base(5)
    {
        this.nID = 0;
    }
}

/// <summary>
/// Unlike the sibling groups, this class has no parameterless constructor, so it can only be
/// created with an explicit subtype, as each of its subclasses does. Its group code is 0x79.
/// </summary>
public class MSGC2S_MA : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_MA(byte type) : base(0x79)
    {
        this.msgtype = type;
    }
}

public class MSGC2S_MA_INFO : MSGC2S_MA
{
    public MSGC2S_MA_INFO() : base(1)
    {
    }
}

public class MSGC2S_MA_EQUIP_UP : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;

    [Member(1)]
    public uint nGoodsIndex;

    [Member(2)]
    public int nPos;

    public MSGC2S_MA_EQUIP_UP() : base(2)
    {
        this.nMAID = 0;
        this.nGoodsIndex = 0;
        this.nPos = 0;
    }
}

public class MSGC2S_MA_EQUIP_DOWN : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;

    [Member(1)]
    public int nPos;

    public MSGC2S_MA_EQUIP_DOWN() : base(3)
    {
        this.nMAID = 0;
        this.nPos = 0;
    }
}

public class MSGC2S_MA_EQUIP_INTENSIFY : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;

    [Member(1)]
    public uint nEquipIndex;

    [Member(2)]
    public uint nPos;

    [Member(3)]
    public uint nDoubleFlag;

    /// <summary>
    /// Index 4 is the element count for the uint array at index 5, named through the attribute. The
    /// constructor sets the count to 0 and leaves the array null.
    /// </summary>
    [Member(4, "data")]
    public int num;

    [Member(5)]
    public uint[] data;

    public MSGC2S_MA_EQUIP_INTENSIFY() : base(4)
    {
        this.nMAID = 0;
        this.nEquipIndex = 0;
        this.nPos = 0;
        this.nDoubleFlag = 0;
        this.num = 0;
    }
}

public class MSGC2S_MA_USE : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;

    [Member(2)]
    public uint nUse;

    public MSGC2S_MA_USE() : base(5)
    {
        this.nMAID = 0;
        this.nUse = 0;
    }
}

public class MSGC2S_MA_EQUIP_DOWN_ALL : MSGC2S_MA
{
    [Member(0)]
    public uint nMAID;

    public MSGC2S_MA_EQUIP_DOWN_ALL() : base(6)
    {
        this.nMAID = 0;
    }
}

public class MSGC2S_MA_ADD_MAX_COUNT : MSGC2S_MA
{
    public MSGC2S_MA_ADD_MAX_COUNT() : base(7)
    {
    }
}

public class MSGC2S_MA_SELL_GOODS : MSGC2S_MA
{
    [Member(0)]
    public uint nID;

    public MSGC2S_MA_SELL_GOODS() : base(8)
    {
        this.nID = 0;
    }
}

public class MSGC2S_MA_COMPOSE : MSGC2S_MA
{
    [Member(0)]
    public int listid;

    /// <summary>
    /// The count names "nEqID", the array field in this class, which follows it.
    /// </summary>
    [Member(1, "nEqID")]
    public int num;

    [Member(2)]
    public uint[] nEqID;

    /// <summary>
    /// listid and num are zeroed, but nEqID stays null until the caller assigns it along with a
    /// matching num.
    /// </summary>
    public MSGC2S_MA_COMPOSE() : base(9)
    {
        this.listid = 0;
        this.num = 0;
    }
}

/// <summary>
/// This string field's second attribute argument is 0x400, the largest used on any string in this
/// file.
/// </summary>
public class MSGC2S_RUNSCRIPT : MSGC2S_BASEMSG
{
    [Member(0, 0x400)]
    public string szContent;

    public MSGC2S_RUNSCRIPT() : base(90)
    {
    }
}

public class MSGC2S_RGNDELSHAPE : MSGC2S_BASEMSG
{
    [Member(0)]
    public uint type;

    [Member(1)]
    public uint id;

    /// <summary>
    /// Both the shape type and id are uints that default to 0.
    /// </summary>
    public MSGC2S_RGNDELSHAPE() : base(70)
    {
        this.type = 0;
        this.id = 0;
    }
}

public class MSGC2S_TOUCHTEST : MSGC2S_BASEMSG
{
    [Member(0, 32)]
    public string szNpcName;

    public MSGC2S_TOUCHTEST() : base(0x5b)
    {
    }
}

public class MSGC2S_TOUCHNPC : MSGC2S_BASEMSG
{
    [Member(0)]
    public uint nNpcID;

    [Member(1, 32)]
    public string szNpcName;

    public MSGC2S_TOUCHNPC() : base(5)
    {
        this.nNpcID = 0;
        // The NPC name starts as string.Empty, while other string fields in this file stay null
        // until assigned.
        this.szNpcName = string.Empty;
    }
}

public class MSGC2S_USEGOOD : MSGC2S_BASEMSG
{
    [Member(0)]
    public byte ucGoodPos;

    [Member(1)]
    public uint nGoodID;

    [Member(2)]
    public int nContainerType;

    /// <summary>
    /// num here is an ordinary int with no array name in its attribute. It defaults to 1, so a
    /// caller that sets only position and id requests a single use.
    /// </summary>
    [Member(3)]
    public int num;

    public MSGC2S_USEGOOD() : base(0x5c)
    {
        this.ucGoodPos = 0;
        this.nGoodID = 0;
        this.nContainerType = 0;
        this.num = 1;
    }
}

public class MSGC2S_SPLITGOOD : MSGC2S_BASEMSG
{
    [Member(0)]
    public byte ucGoodPos;

    [Member(1)]
    public uint nGoodID;

    [Member(2)]
    public int nContainerType;

    [Member(3)]
    public int nCount;

    public MSGC2S_SPLITGOOD() : base(0x61)
    {
        this.ucGoodPos = 0;
        this.nGoodID = 0;
        this.nContainerType = 0;
        // The split count defaults to 1 rather than 0, so an unfilled request asks for a split of
        // one.
        this.nCount = 1;
    }
}

public class MSGC2S_PICKUP : MSGC2S_BASEMSG
{
    /// <summary>
    /// Names nGoodIDArray as the array it counts. The constructor sets it to 0 and leaves the array
    /// null, so callers set both together.
    /// </summary>
    [Member(0, "nGoodIDArray")]
    public int num;

    [Member(1)]
    public int[] nGoodIDArray;

    public MSGC2S_PICKUP() : base(0x5d)
    {
        this.num = 0;
    }
}

/// <summary>
/// GodRage group under code 0x60. The parameterless constructor yields subtype 0.
/// </summary>
public class MSGC2S_GODRAGE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_GODRAGE() : this(0)
    {
    }

    public MSGC2S_GODRAGE(byte type) : base(0x60)
    {
        this.msgtype = type;
    }
}

public class MSGC2S_GODRAGE_SETDEFAULT : MSGC2S_GODRAGE
{
    [Member(0)]
    public uint nGodRageID;

    public MSGC2S_GODRAGE_SETDEFAULT() : base(1)
    {
        this.nGodRageID = 0;
    }
}

public class MSGC2S_GODRAGE_RANKUP : MSGC2S_GODRAGE
{
    [Member(0)]
    public uint nGodRageID;

    public MSGC2S_GODRAGE_RANKUP() : base(2)
    {
        this.nGodRageID = 0;
    }
}

public class MSGC2S_GODRAGE_USESKILL : MSGC2S_GODRAGE
{
    [Member(0)]
    public int nTargetType;

    [Member(1)]
    public uint nTargetID;

    [Member(2)]
    public float nTargetX;

    [Member(3)]
    public float nTargetZ;

    [Member(4)]
    public float fCastPosX;

    [Member(5)]
    public float fCastPosZ;

    /// <summary>
    /// Target and cast positions are carried as X and Z floats only; all four floats start at 0f,
    /// alongside the zeroed target type and id.
    /// </summary>
    public MSGC2S_GODRAGE_USESKILL() : base(3)
    {
        this.nTargetType = 0;
        this.nTargetID = 0;
        this.nTargetX = 0f;
        this.nTargetZ = 0f;
        this.fCastPosX = 0f;
        this.fCastPosZ = 0f;
    }
}

public class MSGC2S_GODRAGE_FRAGMENTCOMPOSE : MSGC2S_GODRAGE
{
    [Member(0)]
    public uint nGodRageIndex;

    public MSGC2S_GODRAGE_FRAGMENTCOMPOSE() : base(4)
    {
        this.nGodRageIndex = 0;
    }
}

public class MSGC2S_CLEARUPPACKET : MSGC2S_BASEMSG
{
    [Member(0)]
    public byte nType;

    /// <summary>
    /// nType is not assigned in the constructor and keeps the byte default 0.
    /// </summary>
    public MSGC2S_CLEARUPPACKET() : base(60)
    {
    }
}

public class MSGC2S_LEAVECOPYROOM : MSGC2S_BASEMSG
{
    public MSGC2S_LEAVECOPYROOM() : base(0x4d)
    {
    }
}

/// <summary>
/// Seal-exchange group under code 0x75. The parameterless constructor chains to this(0), so a bare
/// instance carries subtype 0.
/// </summary>
public class MSGC2S_SEALEXCHANGE : MSGC2LOGIC
{
    [Member(0)]
    public byte msgtype;

    public MSGC2S_SEALEXCHANGE() : this(0)
    {
    }

    public MSGC2S_SEALEXCHANGE(byte type) : base(0x75)
    {
        this.msgtype = type;
    }
}
