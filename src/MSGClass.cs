/*
 * Client request messages are declared as classes whose public fields carry MemberAttribute
 * indexes. Most requests come in families: a group class passes a fixed number to its base
 * constructor (MSGC2LOGIC or MSGC2S_BASEMSG) and stores a one-byte subtype, and each leaf class
 * passes its own subtype to the group constructor. Because base constructors run first, a leaf
 * instance holds both the group number and its subtype before its own fields are set. Count fields
 * whose MemberAttribute names an array field sit next to that array. The chat request also packs
 * text and optional extra bytes into one byte array with SetData.
 */
using System.Text;
using System.IO;
using UnityEngine;


/// <summary>
/// Passes 1 to the MSGC2S_SEALEXCHANGE constructor and carries a single nID field, which starts at
/// 0.
/// </summary>
public class MSGC2S_SEALEXCHANGE_TODO : MSGC2S_SEALEXCHANGE
{
    [MemberAttribute(0)]
    public uint nID;
    public MSGC2S_SEALEXCHANGE_TODO()
        : base(1)
    {
        nID = 0;
    }
}
/// <summary>
/// Group class for skill requests: it passes 54 to MSGC2LOGIC and stores the subtype in byType. The
/// subclasses here use 1 for use-skill, 2 for learn, 3 for the client skill list and 4 for stopping
/// a lead skill. It has no parameterless constructor, so it is built through a subclass or with an
/// explicit type byte.
/// </summary>
public class MSGC2S_SKILL : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte byType;
    public MSGC2S_SKILL(byte type)
        : base(54)
    {
        byType = type;
    }
}
/// <summary>
/// Skill-cast request with a float target point and cast position; it goes out under skill group 54
/// with subtype 1.
/// </summary>
public class MSGC2S_USESKILL : MSGC2S_SKILL
{
    [MemberAttribute(0)]
    public int nSkillID;
    [MemberAttribute(1)]
    public int nTargetType;
    [MemberAttribute(2)]
    public int nTargetID;
    [MemberAttribute(3)]
    public float nTargetX;
    [MemberAttribute(4)]
    public float nTargetY;
    [MemberAttribute(5)]
    public float fCastPosX;
    [MemberAttribute(7)]
    public float fCastPosZ;
    [MemberAttribute(8)]
    public float fCastDir;
    [MemberAttribute(9)]
    public uint mapID;
    /// <summary>
    /// Chains to MSGC2S_SKILL(1), so byType is already 1 when the payload fields are zeroed here.
    /// </summary>
    public MSGC2S_USESKILL()
		: base(1)
    {
        nSkillID = 0;
        nTargetType = 0;
        nTargetID = 0;
        nTargetX = 0;
        nTargetY = 0;
        fCastPosX = 0;
        fCastPosZ = 0;
        mapID = 0;
    }
}
public class MSGC2S_STOPLEADSKILL : MSGC2S_SKILL
{
    public MSGC2S_STOPLEADSKILL()
        : base(4)
    {
    }
}
/// <summary>
/// Reports a skill together with the list of targets it affects, as subtype 3 of the skill group.
/// </summary>
public class MSGC2LOGIC_CLIENTSKILL : MSGC2S_SKILL
{
    [MemberAttribute(0)]
    public int skillid;
    /// <summary>
    /// The "skillT" argument ties this count to the skillT array. The constructor leaves skillT
    /// unset, so a caller fills both the array and num.
    /// </summary>
    [MemberAttribute(1, "skillT")]
    public int num;
    [MemberAttribute(2)]
    public SkillTargetSend[] skillT;
    public MSGC2LOGIC_CLIENTSKILL()
        : base(3)
    {
        skillid = 0;
        num = 0;
    }
}
/// <summary>
/// Holds one target entry for MSGC2LOGIC_CLIENTSKILL, made of a short type code and a uint id.
/// </summary>
public class SkillTargetSend
{
    [MemberAttribute(0)]
    public short type;
    [MemberAttribute(1)]
    public uint id;
    public SkillTargetSend()
    {
    }
}
/// <summary>
/// Skill-use request that derives directly from MSGC2S_BASEMSG with 79 and has no subtype byte.
/// Unlike MSGC2S_USESKILL, its target coordinates are ints, and it also carries an action and a
/// skill level.
/// </summary>
public class MSGC2S_BASESKILLUSE : MSGC2S_BASEMSG
{
    [MemberAttribute(0)]
    public int nTargetType;
    [MemberAttribute(1)]
    public int nTargetID;
    [MemberAttribute(2)]
    public int nTargetX;
    [MemberAttribute(3)]
    public int nTargetY;
    [MemberAttribute(4)]
    public int nAction;
    [MemberAttribute(5)]
    public int nSkillID;
    [MemberAttribute(6)]
    public int nSkillLevel;
    public MSGC2S_BASESKILLUSE()
        : base(79)
    {
        nTargetType = 0;
        nTargetID = 0;
        nTargetX = 0;
        nTargetY = 0;
        nAction = 0;
        nSkillID = 0;
        nSkillLevel = 0;
    }
}
/// <summary>
/// Learn-skill request, sent as subtype 2 of skill group 54, carrying only the skill id.
/// </summary>
public class MSGC2S_LEARN_SKILL : MSGC2S_SKILL
{
    [MemberAttribute(0)]
    public int nSkillID;
    public MSGC2S_LEARN_SKILL()
        : base(2)
    {
        nSkillID = 0;
    }
}
/// <summary>
/// Binds key value unKeyVal to slot ucIndex; it derives directly from MSGC2S_BASEMSG with 15.
/// </summary>
public class MSGC2S_SETHOTKEY : MSGC2S_BASEMSG
{
    [MemberAttribute(0)]
    public byte ucIndex;
    [MemberAttribute(1)]
    public uint unKeyVal;
    public MSGC2S_SETHOTKEY()
        : base(15)
    {
        ucIndex = 0;
        unKeyVal = 0;
    }
}
public class MSGC2S_QUESTSHAPEINFO : MSGC2S_BASEMSG
{
    /// <summary>
    /// This count is tied to the data array by name but is declared ahead of detail. A caller sets
    /// num to match data, because the constructor leaves data unset.
    /// </summary>
    [MemberAttribute(0, "data")]
    public int num;
    [MemberAttribute(1)]
    public byte detail;
    [MemberAttribute(2)]
    public QuestData[] data;
    public MSGC2S_QUESTSHAPEINFO()
        : base(4)
    {
        num = 0;
        detail = 0;
    }
}
/// <summary>
/// One target entry in MSGC2S_QUESTSHAPEINFO, holding a target type and a target id.
/// </summary>
public class QuestData
{
    [MemberAttribute(0)]
    public int nTargType;
    [MemberAttribute(1)]
    public uint nTargetID;
    public QuestData()
    {
        nTargType = 0;
        nTargetID = 0;
    }
}
/// <summary>
/// Group class for quest requests under 21. The subtypes used here are 1 accept, 2 hand in, 3 query
/// detail, 5 disband, 6 talk-box selection and 7 transport. It has no parameterless constructor.
/// </summary>
public class MSGC2S_NEWROLEQUEST : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_NEWROLEQUEST(byte type)
        : base(21)
    {
        msgtype = type;
    }
}
public class MSGC2S_TALKBOXSELECT : MSGC2S_NEWROLEQUEST
{
    [MemberAttribute(0)]
    public int nScriptID;
    [MemberAttribute(1)]
    public int nSelectRet;
    [MemberAttribute(2)]
    public byte cmd;
    /// <summary>
    /// The second argument 3 matches the three-element array the constructor creates, so para keeps
    /// exactly three entries.
    /// </summary>
    [MemberAttribute(3, 3)]
    public int[] para;
    public MSGC2S_TALKBOXSELECT()
        : base(6)
    {
        nScriptID = 0;
        nSelectRet = 0;
        // cmd starts at 1, not 0, unlike the other fields, so a caller that leaves it alone still
        // sends 1.
        cmd = 1;
        para = new int[3];
    }
}
public class MSGC2S_QUEST_TRANSPORT : MSGC2S_NEWROLEQUEST
{
    /// <summary>
    /// The 32 in the attribute goes with this string, and the constructor sets it to empty rather
    /// than leaving it null.
    /// </summary>
    [MemberAttribute(0, 32)]
    public string name;
    [MemberAttribute(1)]
    public int attack;
    public MSGC2S_QUEST_TRANSPORT()
        : base(7)
    {
        name = string.Empty;
        attack = 0;
    }
}
/// <summary>
/// Accepts a quest, identified by group, quest, NPC id and NPC type.
/// </summary>
public class MSGC2S_ACCEPTQUEST : MSGC2S_NEWROLEQUEST
{
    [MemberAttribute(0)]
    public uint groupID;
    [MemberAttribute(1)]
    public uint questID;
    [MemberAttribute(2)]
    public uint npcID;
    [MemberAttribute(3)]
    public uint npcType;
    public MSGC2S_ACCEPTQUEST()
        : base(1)
    {
        groupID = 0;
        questID = 0;
        npcID = 0;
        npcType = 0;
    }
}
public class MSGC2S_SHELLOUTQUEST : MSGC2S_NEWROLEQUEST
{
    [MemberAttribute(0)]
    public uint groupID;
    [MemberAttribute(1)]
    public uint questID;
    [MemberAttribute(2)]
    public uint goodsSelect;
    [MemberAttribute(3)]
    public uint npcID;
    [MemberAttribute(4)]
    public int doublereward;
    public MSGC2S_SHELLOUTQUEST()
        : base(2)
    {
        groupID = 0;
        questID = 0;
        goodsSelect = 0;
        npcID = 0;
    }
}
public class MSGC2S_QUESTDISBAND : MSGC2S_NEWROLEQUEST
{
    [MemberAttribute(0)]
    public int nGroupID;
    [MemberAttribute(1)]
    public int nQuestID;
    public MSGC2S_QUESTDISBAND()
        : base(5)
    {
        nGroupID = 0;
        nQuestID = 0;
    }
}



/// <summary>
/// Payload-free request built on MSGC2S_BASEMSG with 19; only the base fields are set.
/// </summary>
public class MSGC2S_QUESTNPCLIST : MSGC2S_BASEMSG
{
    public MSGC2S_QUESTNPCLIST()
        : base(19)
    {
    }
}
/// <summary>
/// Asks for quest details, using the same four identifying fields as MSGC2S_ACCEPTQUEST but with
/// subtype 3.
/// </summary>
public class MSGC2S_QUERYQUESTDETAIL : MSGC2S_NEWROLEQUEST
{
    [MemberAttribute(0)]
    public uint groupID;
    [MemberAttribute(1)]
    public uint questID;
    [MemberAttribute(2)]
    public uint npcID;
    [MemberAttribute(3)]
    public uint nType;
    public MSGC2S_QUERYQUESTDETAIL()
        : base(3)
    {
        groupID = 0;
        questID = 0;
        npcID = 0;
        nType = 0;
    }
}

/// <summary>
/// Group class for backpack and depot requests under 55. Subclasses use 1 and 2 for equip and
/// unequip, 3 and 4 for depot in and out, 5 and 7 for the two depot-open requests, 6 for move, 9
/// for container expansion, and 10 and 11 for ornaments.
/// </summary>
public class MSGC2S_BACKPACK : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_BACKPACK(byte type)
        : base(55)
    {
        msgtype = type;
    }
    /// <summary>
    /// The parameterless form sends subtype 0, which none of the backpack subclasses here use.
    /// </summary>
    public MSGC2S_BACKPACK()
        : this(0)
    {
    }
}
public class MSGC2S_EQUIP : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public int nBackPackPosIndex;
    public MSGC2S_EQUIP()
        : base(1)
    {
        nGoodID = 0;
        nBackPackPosIndex = 0;
    }
}
public class MSGC2S_UNEQUIP : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public uint nPos;
    public MSGC2S_UNEQUIP()
        : base(2)
    {
        nGoodID = 0;
        nPos = 0;
    }
}
/// <summary>
/// nType, nExpandPosIndex and nUseGem are single bytes, so each holds values from 0 to 255.
/// </summary>
public class MSGC2S_CONTAINER_EXPAND : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public byte nType;
    [MemberAttribute(1)]
    public byte nExpandPosIndex;
    [MemberAttribute(2)]
    public byte nUseGem;
    public MSGC2S_CONTAINER_EXPAND()
        : base(9)
    {
        nType = 0;
        nExpandPosIndex = 0;
        nUseGem = 0;
    }
}
public class MSGC2S_ORNAMENT_EQUIP : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public uint nBackPackPosIndex;
    public MSGC2S_ORNAMENT_EQUIP()
        : base(10)
    {
        nGoodID = 0;
        nBackPackPosIndex = 0;
    }
}
public class MSGC2S_ORNAMENT_UNEQUIP : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public uint nPos;
    public MSGC2S_ORNAMENT_UNEQUIP()
        : base(11)
    {
        nGoodID = 0;
        nPos = 0;
    }
}
public class MSGC2S_DEPOT_OPEN : MSGC2S_BACKPACK
{
    public MSGC2S_DEPOT_OPEN()
        : base(5)
    {
    }
}
/// <summary>
/// Moves an item into the depot. ucAutoFind and nDepotPosIndex are single bytes, while the item id
/// and count are wider.
/// </summary>
public class MSGC2S_DEPOT_IN : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public byte ucAutoFind;
    [MemberAttribute(2)]
    public byte nDepotPosIndex;
    [MemberAttribute(3)]
    public int nNum;
    public MSGC2S_DEPOT_IN()
        : base(3)
    {
        nGoodID = 0;
        ucAutoFind = 0;
        nDepotPosIndex = 0;
        // The count defaults to 1, so a caller that sets only the item id moves a single item.
        nNum = 1;
    }
}
/// <summary>
/// Takes an item out of the depot. Its count field bNum keeps the default of 0 unless a caller sets
/// it.
/// </summary>
public class MSGC2S_DEPOT_OUT : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nGoodID;
    [MemberAttribute(1)]
    public byte ucAutoFind;
    [MemberAttribute(2)]
    public byte nBackPackPosIndex;
    [MemberAttribute(3)]
    public int bNum;
    public MSGC2S_DEPOT_OUT()
        : base(4)
    {
        nGoodID = 0;
        ucAutoFind = 0;
        nBackPackPosIndex = 0;
    }
}
/// <summary>
/// Moves an item within a container: nType picks the container, nGoodID the item and nTargetPos the
/// destination slot.
/// </summary>
public class MSGC2S_BACKPACK_MOVE : MSGC2S_BACKPACK
{
    [MemberAttribute(0)]
    public uint nType;
    [MemberAttribute(1)]
    public uint nGoodID;
    [MemberAttribute(2)]
    public uint nTargetPos;
    public MSGC2S_BACKPACK_MOVE()
        : base(6)
    {
        nType = 0;
        nGoodID = 0;
        nTargetPos = 0;
    }
}
public class MSGC2S_OPEN_DEPOT : MSGC2S_BACKPACK
{
    public MSGC2S_OPEN_DEPOT()
        : base(7)
    {
    }
}
/// <summary>
/// Group class for script requests under 56. MSGC2S_SCRIPT_MSGBOX uses subtype 1 to send a script
/// id and the value the player chose.
/// </summary>
public class MSGC2S_SCRIPT : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_SCRIPT(byte type)
        : base(56)
    {
        msgtype = type;
    }
    public MSGC2S_SCRIPT()
        : this(0)
    {
    }
}
public class MSGC2S_SCRIPT_MSGBOX : MSGC2S_SCRIPT
{
    [MemberAttribute(0)]
    public int nScriptID;
    [MemberAttribute(1)]
    public int nReturn;
    public MSGC2S_SCRIPT_MSGBOX()
        : base(1)
    {
        nScriptID = 0;
        nReturn = 0;
    }
}
/// <summary>
/// Group class for level-arena requests under 57. Subtypes 1 through 10 are split among list, rank,
/// battle start and end, reward, player info, buying entries, clearing the cooldown, leaving the
/// room and skill use.
/// </summary>
public class MSGC2S_LEVELARENA : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
 
    public MSGC2S_LEVELARENA(byte type)
        : base(57)
    {
        msgtype = type;
    }
    public MSGC2S_LEVELARENA()
        : this(0)
    {
    }
}
public class MSGC2S_QUESTARENALIST : MSGC2S_LEVELARENA
{
    public MSGC2S_QUESTARENALIST()
        : base(1)
    {
    }
}
public class MSGC2S_QUESTARENARANK : MSGC2S_LEVELARENA
{
    public MSGC2S_QUESTARENARANK()
        : base(2)
    {
    }
}
/// <summary>
/// Starts an arena fight against playerid, sending both players' ranks along.
/// </summary>
public class MSGC2S_BEGINLARENAWAR : MSGC2S_LEVELARENA
{
    [MemberAttribute(0)]
    public uint playerid;
    [MemberAttribute(1)]
    public uint nDestRank;
    [MemberAttribute(2)]
    public uint nSelfRank;
    public MSGC2S_BEGINLARENAWAR()
        : base(3)
    {
        playerid = 0;
        nDestRank = 0;
        nSelfRank = 0;
    }
}

/// <summary>
/// Arena skill use, sent as subtype 10. nSelf and nSkillID are plain ints that start at 0.
/// </summary>
public class MSGC2S_LARENA_BASESKILLUSE : MSGC2S_LEVELARENA
{
    [MemberAttribute(0)]
    public int nSelf;
    [MemberAttribute(1)]
    public int nSkillID;
    public MSGC2S_LARENA_BASESKILLUSE()
        : base(10)
    {
        nSelf = 0;
        nSkillID = 0;
    }
}
public class MSGC2S_ENDLARENAWAR : MSGC2S_LEVELARENA
{
    public MSGC2S_ENDLARENAWAR()
        : base(4)
    {
    }
}
public class MSGC2S_LARENA_GET_REWARD : MSGC2S_LEVELARENA
{
    public MSGC2S_LARENA_GET_REWARD()
        : base(5)
    {
    }
}
public class MSGC2S_LARENA_LEAVE_ROOM : MSGC2S_LEVELARENA
{
    public MSGC2S_LARENA_LEAVE_ROOM()
        : base(9)
    {
    }
}
public class MSGC2S_LARENA_GET_PLAYER_INFO : MSGC2S_LEVELARENA
{
    [MemberAttribute(0)]
    public uint nPlayerID;
    public MSGC2S_LARENA_GET_PLAYER_INFO()
        : base(6)
    {
        nPlayerID = 0;
    }
}
public class MSGC2S_LARENA_BUY_COUNT : MSGC2S_LEVELARENA
{
    public MSGC2S_LARENA_BUY_COUNT()
        : base(7)
    {
    }
}
public class MSGC2S_LARENA_CLEAR_CD : MSGC2S_LEVELARENA
{
    public MSGC2S_LARENA_CLEAR_CD()
        : base(8)
    {
    }
}

/// <summary>
/// Group class for item-upgrade requests under 59. Subtype 1 asks for upgrade information about
/// goodid, and subtype 2 performs the upgrade.
/// </summary>
public class MSGC2S_UPGRADE : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGC2S_UPGRADE()
        : this(0)
    {
    }
    public MSGC2S_UPGRADE(byte type)
        : base(59)
    {
        msgtype = type;
    }
}
public class MSGC2S_QUESTUPGRADEINFO : MSGC2S_UPGRADE
{
    [MemberAttribute(0)]
    public uint goodid;//物品id
    public MSGC2S_QUESTUPGRADEINFO()
        : base(1)
    {
        goodid = 0;
    }
}
public class MSGC2S_UPGRADEGOODS : MSGC2S_UPGRADE
{
    [MemberAttribute(0)]
    public uint goodid;
    public MSGC2S_UPGRADEGOODS()
        : base(2)
    {
        goodid = 0;
    }
}



/// <summary>
/// Group class for rune requests under 80. Subtypes 1 to 6 cover equip, decompose, exchange,
/// lottery, upgrade and compose.
/// </summary>
public class MSGC2S_TOTEM : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_TOTEM()
        : this(0)
    {
    }
    public MSGC2S_TOTEM(byte type)
        : base(80)
    {
        msgtype = type;
    }
}
public class MSGC2S_RUNE_EQUIP : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int id;
    [MemberAttribute(1)]
    public int nType;
    [MemberAttribute(2)]
    public byte pos;
    public MSGC2S_RUNE_EQUIP()
        : base(1)
    {
        id = 0;
        pos = 0;
    }
}
/// <summary>
/// Decomposes runes. The constructor sets num to 0 but leaves data unset, so a caller supplies
/// both.
/// </summary>
public class MSGC2S_RUNE_DECOMPOSE : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int num;
    [MemberAttribute(1)]
    public int[] data;
    public MSGC2S_RUNE_DECOMPOSE()
        : base(2)
    {
        num = 0;
    }
}
public class MSGC2S_RUNE_EXCHANGE : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int nIndex;
    public MSGC2S_RUNE_EXCHANGE()
        : base(3)
    {
        nIndex = 0;
    }
}
public class MSGC2S_RUNE_LOTTERY : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int nType;
    public MSGC2S_RUNE_LOTTERY()
        : base(4)
    {
        nType = 0;
    }
}
public class MSGC2S_RUNE_UPGRADE : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int nID;
    public MSGC2S_RUNE_UPGRADE()
        : base(5)
    {
        nID = 0;
    }
}
public class MSGC2S_RUNE_COMPOSE : MSGC2S_TOTEM
{
    [MemberAttribute(0)]
    public int listid;
    public MSGC2S_RUNE_COMPOSE()
        : base(6)
    {
        listid = 0;
    }
}

/// <summary>
/// Group class for inheritance requests under 94. MSGC2S_INHERIT_GOODS (subtype 1) moves selected
/// properties from srcgoodsid to dstgoodsid.
/// </summary>
public class MSGC2S_INHERIT : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGC2S_INHERIT()
        : this(0)
    {
    }
    public MSGC2S_INHERIT(byte type)
        : base(94)
    {
        msgtype = type;
    }
}
public class MSGC2S_INHERIT_GOODS : MSGC2S_INHERIT
{
    [MemberAttribute(0)]
    public uint srcgoodsid;
    [MemberAttribute(1)]
    public uint dstgoodsid;
    /// <summary>
    /// isupgrade, isinlay, ispolish and issuit are byte flags, one per property to carry over. The
    /// constructor zeroes only ispolish and issuit, and the other two keep the byte default of 0.
    /// </summary>
    [MemberAttribute(2)]
    public byte isupgrade;
    [MemberAttribute(3)]
    public byte isinlay;
    [MemberAttribute(4)]
    public byte ispolish;
    [MemberAttribute(5)]
    public byte issuit;
    public MSGC2S_INHERIT_GOODS()
        : base(1)
    {
        srcgoodsid = 0;
        dstgoodsid = 0;
        ispolish = 0;
        issuit = 0;
    }
};
/// <summary>
/// Group class for manufacture requests, passing 60 to MSGC2LOGIC. Its subtype 1 sends a stone id,
/// a material id and a position.
/// </summary>
public class MSGC2S_MANUFACTURE : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_MANUFACTURE()
        : this(0)
    {
    }
    public MSGC2S_MANUFACTURE(byte type)
        : base(60)
    {
        msgtype = type;
    }
}
public class MSGC2S_MANUFACTUREGOODS : MSGC2S_MANUFACTURE
{
    [MemberAttribute(0)]
    public int stoneid;
    [MemberAttribute(1)]
    public int stuffid;
    [MemberAttribute(2)]
    public int pos;

    public MSGC2S_MANUFACTUREGOODS()
        : base(1)
    {
        pos = 0;
        stoneid = 0;
        stuffid = 0;
    }
};

/// <summary>
/// Group class for PK requests under 10. Subtype 1 sets the PK state and a client force byte.
/// </summary>
public class MSGC2S_PKDATA : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte cType;
    public MSGC2S_PKDATA(byte utype)
        : base(10)
    {
        cType = utype;
    }
    public MSGC2S_PKDATA()
        : this(0)
    {
    }
}

public class MSGC2S_PKDATA_SETPKSTATE : MSGC2S_PKDATA
{
    [MemberAttribute(0)]
    public byte cPKState;
    [MemberAttribute(1)]
    public byte cClientForce;
    public MSGC2S_PKDATA_SETPKSTATE()
        : base(1)
    {
        cPKState = 0;
        cClientForce = 0;
    }
}
/// <summary>
/// Sets byCmd to 2 on top of NullUserCmd; subclasses then pick the parameter.
/// </summary>
public class stTimerUserCmd : NullUserCmd
{
    public stTimerUserCmd()
    {
        byCmd = 2;
    }
  
};

/// <summary>
/// Ping request. Base constructors run first, so byCmd is already 2 when byParam becomes 4. The
/// time value is a 64-bit ulong.
/// </summary>
public class stPingTimeTimerUserCmd : stTimerUserCmd
{
    [MemberAttribute(0)]
    public ulong dwTime;
    public stPingTimeTimerUserCmd()
    {
        byParam = 4;
        dwTime = 0;
    }
}
/// <summary>
/// Group class for machining requests, passing 60 to MSGC2LOGIC. Subtype 1 asks for machining
/// information and subtype 2 runs the operation.
/// </summary>
public class MSGC2S_MACHINING : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_MACHINING(byte type)
        : base(60)
    {
        msgtype = type;
    }
    public MSGC2S_MACHINING()
        : this(0)
    {
    }
}
public class MSGC2S_QUESTMACHININGINFO : MSGC2S_MACHINING
{
    [MemberAttribute(0)]
    public byte opttype;
    [MemberAttribute(1)]
    public uint goodid;


    public MSGC2S_QUESTMACHININGINFO()
        : base(1)
    {
        goodid = 0;
        opttype = 0;
    }
};
public class MSGC2S_MACHININGGOODS : MSGC2S_MACHINING
{
    [MemberAttribute(0)]
    public byte opttype;
    [MemberAttribute(1)]
    public uint goodid;
    /// <summary>
    /// A bool payload field, unlike the byte flags used elsewhere here, and it defaults to false.
    /// </summary>
    [MemberAttribute(2)]
    public bool iskeep;


    public MSGC2S_MACHININGGOODS()
        : base(2)
    {
        opttype = 0;
        goodid = 0;
        iskeep = false;
    }
};

/// <summary>
/// Group class for dungeon clear statistics under 41. It has no parameterless constructor; subtype
/// 1 selects a reward position and subtype 2 queries the daily counts.
/// </summary>
public class MSGC2S_ROOMSTATIS : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_ROOMSTATIS(byte type)
        : base(41)
    {
        msgtype = type;
    }
}//统计副本通关信息
public class MSGC2S_ROOMSTATISSELECT : MSGC2S_ROOMSTATIS
{
    [MemberAttribute(0)]
    public int nPos;
    public MSGC2S_ROOMSTATISSELECT()
        : base(1)
    {
        nPos = 0;
    }
};//查询领取的礼品
public class MSGC2S_ROOMSTATISQUERY : MSGC2S_ROOMSTATIS
{
    public MSGC2S_ROOMSTATISQUERY()
        : base(2)
    {
    }
}; //查询每日请求数（包含每个每个副本的请求个数）


/// <summary>
/// Chat request built on MSGC2S_BASEMSG with 84. It carries sender details, two 32-sized name
/// strings, mine and union ids, and a variable byte payload that SetData fills.
/// </summary>
public class MSGC2S_NEWCHAT : MSGC2S_BASEMSG
{
    [MemberAttribute(0)]
    public int nType;
    [MemberAttribute(1)]
    public int nSenderType;
    [MemberAttribute(2)]
    public uint nSenderID;
    [MemberAttribute(3)]
    public byte bVipLevel;
    [MemberAttribute(4)]
    public uint level;
    [MemberAttribute(5)]
    public uint junxianid;
    [MemberAttribute(6)]
    public byte bGm;
  
    [MemberAttribute(7, 32)]
    public string strSenderName;
    [MemberAttribute(8, 32)]
    public string strTargetNam;
    [MemberAttribute(9)]
    public uint nMineID;
    [MemberAttribute(10)]
    public uint nUnionID;

    /// <summary>
    /// This count is tied to the data array. SetData keeps the two in step by setting num from
    /// data.Length.
    /// </summary>
    [MemberAttribute(11, "data")]
    public int num;
    [MemberAttribute(12)]
    public byte[] data;
	
	/// <summary>
	/// This field has no MemberAttribute, unlike the fields around it.
	/// </summary>
	public uint iTargetID;

    public MSGC2S_NEWCHAT() : base (84)
    {
        nType = 0;
        nSenderType = 0;
        nSenderID = 0;
        num = 0;
		bVipLevel = 0;
		bGm = 0;
        level = 0;
        junxianid = 0;


        iTargetID = 0;

        nMineID = 0;
        nUnionID = 0;

    }

    /// <summary>
    /// Builds a text key by joining the current Unity frame count, sender id, sender type and chat
    /// type with no separators. For example, frame 120, sender 7, sender type 1 and chat type 3
    /// give "120713".
    /// </summary>
    public string GetVoiceFlag()
    {
        return string.Format("{0}{1}{2}{3}", Time.frameCount, nSenderID, nSenderType, nType);
    }

    /// <summary>
    /// Replaces data with a fresh encoding of the message. It writes the type byte, the encoded
    /// text length, the text bytes, and then, only when datas is non-null, the extra length and the
    /// extra bytes. It then sets num to the total size.
    /// </summary>
    public void SetData(string chatData, ChatDataType type = ChatDataType.Normal, byte[] datas = null)
    {
        using (MemoryStream ms = new MemoryStream())
        {
            SerializeWriter writer = new SerializeWriter(ms);
            writer.Write((byte)type);
            // The length written next is the encoded byte count, not the character count, so a
            // reader can split the text from whatever follows.
            byte[] nums = CONST.MyEncoding.GetBytes(chatData);
            writer.Write(nums.Length);
            writer.Write(nums);
            // With null datas, nothing is written after the text, so a reader sees the payload end
            // right after the text bytes.
            if (datas != null)
            {
                writer.Write(datas.Length);
                writer.Write(datas);
            }
            // data is taken from writer.bytes before Clear is called, and num is taken from that
            // same array, so the count matches what was captured.
            data = writer.bytes;
            num = data.Length;
            nums = null;
            writer.Clear();
            writer = null;
        }
    }    
}
/// <summary>
/// Group class for recast requests under 61. Subtypes are 1 info query, 2 recast, 3 confirm and 4
/// star upgrade.
/// </summary>
public class MSGC2S_RECAST : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;

    public MSGC2S_RECAST(byte type)
        : base(61)
    {
        msgtype = type;
    }
    public MSGC2S_RECAST()
        : this(0)
    {
    }
}
public class MSGC2S_QUESTRECASTINFO : MSGC2S_RECAST
{
    [MemberAttribute(0)]
    public uint goodid;
    public MSGC2S_QUESTRECASTINFO()
        : base(1)
    {
        goodid = 0;
    }
}
public class MSGC2S_RECASTGOODS : MSGC2S_RECAST
{
    [MemberAttribute(0)]
    public uint goodid;
    [MemberAttribute(1)]
    public byte type;
    public MSGC2S_RECASTGOODS()
        : base(2)
    {
        goodid = 0;
        type = 0;
    }
}
public class MSGC2S_RECASTUPGRADESTARGOODS : MSGC2S_RECAST
{
    [MemberAttribute(0)]
    public uint goodid;
    [MemberAttribute(1)]
    public int slevel;
    public MSGC2S_RECASTUPGRADESTARGOODS()
        : base(4)
    {
        goodid = 0;
        slevel = 0;
    }
}
/// <summary>
/// Confirms a recast. Its type byte is not set by the constructor and keeps the default of 0.
/// </summary>
public class MSGC2S_RECASTGOODSSURE : MSGC2S_RECAST
{
    [MemberAttribute(0)]
    public byte type;
    public MSGC2S_RECASTGOODSSURE()
        : base(3)
    {
    }
}
/// <summary>
/// Group class for dragon requests under 62. Subtype 1 upgrades nDragonID and subtype 2 finishes
/// the upgrade at once, with no payload.
/// </summary>
public class MSGC2S_DRAGON : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_DRAGON()
        : this(0)
    {
    }
    public MSGC2S_DRAGON(byte type)
        : base(62)
    {
        msgtype = type;
    }
}
public class MSGC2S_DRAGON_UPGRADE : MSGC2S_DRAGON
{
    [MemberAttribute(0)]
    public int nDragonID;
    public MSGC2S_DRAGON_UPGRADE()
        : base(1)
    {
        nDragonID = 0;
    }
}
public class MSGC2S_DRAGON_UPGRADE_FIN_NOW : MSGC2S_DRAGON
{
    public MSGC2S_DRAGON_UPGRADE_FIN_NOW()
        : base(2)
    {
    }
}

/// <summary>
/// Group class for mail requests under 6. Subtypes are 1 read, 2 delete and 3 take attachments, and
/// each identifies the mail by mailid.
/// </summary>
public class MSGC2S_MAILRECORD : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte MAIL_Param;
    public MSGC2S_MAILRECORD(byte type)
        : base(6)
    {
        MAIL_Param = type;
    }
    public MSGC2S_MAILRECORD()
        : this(0)
    {
    }
}
public class MSGC2S_MAILRECORD_REQUEST : MSGC2S_MAILRECORD
{
    [MemberAttribute(0)]
    public uint mailid;
    public MSGC2S_MAILRECORD_REQUEST()
        : base(1)
    {
        mailid = 0;
    }
}
public class MSGC2S_MAILRECORD_DELQUEST : MSGC2S_MAILRECORD
{
    [MemberAttribute(0)]
    public uint delType;
    [MemberAttribute(1)]
    public uint mailid;
    public MSGC2S_MAILRECORD_DELQUEST()
        : base(2)
    {
        delType = 0;
        mailid = 0;
    }
}
public class MSGC2S_MAILRECORD_GETITEM : MSGC2S_MAILRECORD
{
    [MemberAttribute(0)]
    public uint mailid;
    public MSGC2S_MAILRECORD_GETITEM()
        : base(3)
    {
        mailid = 0;
    }
}


/// <summary>
/// Group class for pet requests under 2. Subtypes 1 to 6 cover evolution model change, devour,
/// essence decompose, evolution unlock, evolution and soul feeding. It has no parameterless
/// constructor.
/// </summary>
public class MSGC2S_PET : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_PET(byte type)
        : base(2)
    {
        msgtype = type;
    }
}
public class MSGC2S_PET_CHANGE_EVO : MSGC2S_PET
{
    [MemberAttribute(0)]
    public uint nModelID;
    public MSGC2S_PET_CHANGE_EVO()
        : base(1)
    {
        nModelID = 0;
    }
}
public class MSGC2S_PET_DEVOUR : MSGC2S_PET
{
    /// <summary>
    /// Tied by name to nGoodList, which the constructor leaves unset, so a caller fills the list
    /// and the count together.
    /// </summary>
    [MemberAttribute(0, "nGoodList")]
    public int num;
    [MemberAttribute(1)]
    public uint[] nGoodList;
    public MSGC2S_PET_DEVOUR()
        : base(2)
    {
    }
}
public class MSGC2S_PET_ESSEDECOMPOSE : MSGC2S_PET
{
    [MemberAttribute(0, "nGoodList")]
    public int num;
    [MemberAttribute(1)]
    public uint[] nGoodList;
    public MSGC2S_PET_ESSEDECOMPOSE()
        : base(3)
    {
    }
}
public class MSGC2S_PET_EVOUNLOCK : MSGC2S_PET
{
    [MemberAttribute(0)]
    public uint nEvoID;
    public MSGC2S_PET_EVOUNLOCK()
        : base(4)
    {
        nEvoID = 0;
    }
}
/// <summary>
/// nEvoID is not set in this constructor and keeps the uint default of 0.
/// </summary>
public class MSGC2S_PET_EVOLUTION : MSGC2S_PET
{
    [MemberAttribute(0)]
    public uint nEvoID;
    public MSGC2S_PET_EVOLUTION()
        : base(5)
    {
    }
}
public class MSGC2S_PET_FEED_SOUL : MSGC2S_PET
{
    [MemberAttribute(0)]
    public uint nSoulID;
    public MSGC2S_PET_FEED_SOUL()
        : base(6)
    {
        nSoulID = 0;
    }
}
/// <summary>
/// Group class for mall requests under 97. Subtype 1 opens the mall and subtype 2 buys.
/// </summary>
public class MSGC2S_MALL : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_MALL()
        : this(0)
    {
    }
    public MSGC2S_MALL(byte type)
        : base(97)
    {
        msgtype = type;
    }
}
public class MSGC2S_MALL_OPEN : MSGC2S_MALL
{
    public MSGC2S_MALL_OPEN()
        : base(1)
    {
    }
}
/// <summary>
/// A buy request names the source, the mall type, the slot index, a check code and a count, and all
/// of them start at 0.
/// </summary>
public class MSGC2S_MALL_BUY : MSGC2S_MALL
{
    [MemberAttribute(0)]
    public int nSrc;
    [MemberAttribute(1)]
    public int nMallType;
    [MemberAttribute(2)]
    public int nPosIdx;
    [MemberAttribute(3)]
    public int dwCheckCode;
    [MemberAttribute(4)]
    public int nCount;
    public MSGC2S_MALL_BUY()
        : base(2)
    {
        nSrc = 0;
        nMallType = 0;
        nPosIdx = 0;
        dwCheckCode = 0;
        nCount = 0;
    }
}
/// <summary>
/// Payload-free request passing 88 straight to MSGC2LOGIC with no subtype byte.
/// </summary>
public class MSGC2S_BUFFSHOW : MSGC2LOGIC
{
    public MSGC2S_BUFFSHOW()
        : base(88)
    {
    }
}


/// <summary>
/// Group class for target information requests under 64. Subtypes are 1 player info, 2 fight power
/// and 3 compare with another player.
/// </summary>
public class MSGC2S_TARGET_INFO : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_TARGET_INFO(byte type)
        : base(64)
    {
        msgtype = type;
    }
    public MSGC2S_TARGET_INFO()
        : this(0)
    {
    }
}
public class MSGC2S_PLAYER_INFO : MSGC2S_TARGET_INFO
{
    [MemberAttribute(0)]
    public int playerid;
    public MSGC2S_PLAYER_INFO()
        : base(1)
    {
        playerid = 0;
    }
}
public class MSGC2S_GETFIGHTPOWER : MSGC2S_TARGET_INFO
{
    public MSGC2S_GETFIGHTPOWER()
        : base(2)
    {
    }
}
public class MSGC2S_COMPARE_OHTER_INFO : MSGC2S_TARGET_INFO
{
    [MemberAttribute(0)]
    public int nPlayerID;
    public MSGC2S_COMPARE_OHTER_INFO()
        : base(3)
    {
        nPlayerID = 0;
    }
};


/// <summary>
/// Group class for express requests under 65. Its five subclasses (list, own info, buy count, pray,
/// refresh envoy) send no payload beyond the subtype byte.
/// </summary>
public class MSGC2S_EXPRESS : MSGC2LOGIC
{
    [MemberAttribute(0)]
    public byte msgtype;
    public MSGC2S_EXPRESS(byte type)
        : base(65)
    {
        msgtype = type;
    }
}

public class MSGC2S_EXPRESS_GET_LIST : MSGC2S_EXPRESS
{
    public MSGC2S_EXPRESS_GET_LIST()
        : base(1)
    {
    }
}
public class MSGC2S_EXPRESS_GET_SELF_INFO : MSGC2S_EXPRESS
{
    public MSGC2S_EXPRESS_GET_SELF_INFO()
        : base(2)
    {
    }
}
public class MSGC2S_BUY_EXPRESS_COUNT : MSGC2S_EXPRESS
{
    public MSGC2S_BUY_EXPRESS_COUNT()
        : base(3)
    {
    }
}
public class MSGC2S_EXPRESS_PRAY : MSGC2S_EXPRESS
{
    public MSGC2S_EXPRESS_PRAY()
        : base(4)
    {
    }
}
public class MSGC2S_EXPRESS_REFRESH_ENVOY : MSGC2S_EXPRESS
{
    public MSGC2S_EXPRESS_REFRESH_ENVOY()
        : base(5)
    {
    }
};
