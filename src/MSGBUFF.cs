/*
 * Declares server-to-client messages for buffs, shape position sync, pet energy and combo skills,
 * stage clear statistics and rewards, and sweep results. Each class fixes its message code by
 * passing an enum value to its base constructor, and marks its fields with Member attributes whose
 * first argument is an index. A count field whose attribute names an array field sits just before
 * that array. A few arrays instead carry a plain number in the attribute. MSGS2C_ROOMSTATIS adds a
 * one-byte subtype, so its derived classes share the STOCGID.GROUP code and differ only in
 * msgtype.
 */
using System;

/// <summary>
/// Shares its first five fields, in the same order, with MSGS2C_DELBUFF and MSGS2C_BUFFTIMEOUT;
/// only this message adds nMultiple and ulRemain after them.
/// </summary>
public class MSGS2C_ADDBUFF : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nTragType;			// 类型
    [Member(1)]
    public Int32 nTragetID;			// ID
    [Member(2)]
    public Int32 nBuffType;			// 类型
    [Member(3)]
    public Int32 nBuffID;			// ID
    [Member(4)]
    public Int32 nBuffLevel;		// Level
    [Member(5)]
    public Int32 nMultiple;			// 同一类型buff叠加数
    [Member(6)]
    public UInt64 ulRemain;			// 剩余时间

    public MSGS2C_ADDBUFF()
        : base((byte)STOCGID.ADDBUFF)
    {
        nTragType = 0;			// 类型
        nTragetID = 0;			// ID
        nBuffType = 0;			// 类型
        nBuffID = 0;			// ID
        nBuffLevel = 0;		// Level
        nMultiple = 0;			// 同一类型buff叠加数
        ulRemain = 0;			// 剩余时间
    }
};



/// <summary>
/// Same layout as MSGS2C_BUFFTIMEOUT below, so only the STOCGID code passed to the base constructor
/// tells the two apart.
/// </summary>
public class MSGS2C_DELBUFF : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nTragType;			// 类型
    [Member(1)]
    public Int32 nTragetID;			// ID
    [Member(2)]
    public Int32 nBuffType;			// 类型
    [Member(3)]
    public Int32 nBuffID;			// ID
    [Member(4)]
    public Int32 nBuffLevel;		// Level

    public MSGS2C_DELBUFF()
        : base((byte)STOCGID.DELBUFF)
    {
        nTragType = 0;			// 类型
        nTragetID = 0;			// ID
        nBuffType = 0;			// 类型
        nBuffID = 0;			// ID
        nBuffLevel = 0;		// Level
    }
};


public class MSGS2C_BUFFTIMEOUT : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nTragType;			// 类型
    [Member(1)]
    public Int32 nTragetID;			// ID
    [Member(2)]
    public Int32 nBuffType;			// 类型
    [Member(3)]
    public Int32 nBuffID;			// ID
    [Member(4)]
    public Int32 nBuffLevel;		// Level

    public MSGS2C_BUFFTIMEOUT()
        : base((byte)STOCGID.BUFFTIMEOUT)
    {
        nTragType = 0;			// 类型
        nTragetID = 0;			// ID
        nBuffType = 0;			// 类型
        nBuffID = 0;			// ID
        nBuffLevel = 0;		// Level
    }
};

/// <summary>
/// Positions hold only x and z, with no height value.
/// </summary>
public class MSGS2C_SYNCSHAPEPOS : MSGS2C_BASEMSG
{
    [Member(0)]
    public Int32 nType;            //0:等待组队玩家 1：队员
    [Member(1, "data")]
    public Int32 num;
    [Member(2)]
    public ShapePos[] syncPos;

    public MSGS2C_SYNCSHAPEPOS()
        : base((byte)STOCGID.SYNCSHAPEPOS)
    {
        nType = 0;
        num = 0;
    }
}

/// <summary>
/// One x/z point; nType has no Member attribute, unlike the two coordinates, and starts at 0.
/// </summary>
public class ShapePos
{
    [Member(0)]
    public float fPos_x;
    [Member(1)]
    public float fPos_z;
    public int nType = 0;
}



//技能 宠物
public class MSGS2C_NEWPETMAINENERGY : MSGS2C_NEWPET
{
    [Member(0)]
    public UInt32 PetID;
    [Member(1)]
    public UInt32 MonsterID;
    [Member(2)]
    public Int32 Energy;

    public MSGS2C_NEWPETMAINENERGY()
        : base((Byte)STOCGID.NEWPETMAINENERGY)
    {
        PetID = 0;
        Energy = 0;
    }
}

/// <summary>
/// Member order is pet id, combo id, level, then nRet, and the base code is
/// STOCGID.NEWPETCOMBOSKILLRET.
/// </summary>
public class MSGS2C_NEWPETCOMBOSKILLLEVELUPRET : MSGS2C_NEWPET
{
    [Member(0)]
    public UInt32 PetID;
    [Member(1)]
    public UInt32 CombID;
    [Member(2)]
    public Int32 nLevel;
    [Member(3)]
    public Int32 nRet;
    public MSGS2C_NEWPETCOMBOSKILLLEVELUPRET()
        : base((Byte)STOCGID.NEWPETCOMBOSKILLRET)
    {
        PetID = 0;
        nLevel = 0;
    }
}

//-----------过关统计信息----------------------------//

public class MSGS2C_ROOMSTATIS : MSGLOGIC2C
{
    /// <summary>
    /// Derived classes pass an OPERATEENUM value up through the byte constructor below, so msgtype
    /// is set before their own fields.
    /// </summary>
    [Member(0)]
    public Byte msgtype;

    /// <summary>
    /// The parameterless form chains to the byte form with subtype 0, keeping STOCGID.GROUP as the
    /// base code.
    /// </summary>
    public MSGS2C_ROOMSTATIS() : this(0) { }
    public MSGS2C_ROOMSTATIS(Byte type) : base((Byte)STOCGID.GROUP) {
        msgtype = type;
    }
}

/// <summary>
/// Stage clear summary: result, room, stage, time and kill totals, then experience, gold and soul
/// rewards, and a variable-length goods list. Member indices restart at 0 here even though the base
/// class also uses index 0 for msgtype.
/// </summary>
public class MSGS2C_ROOMSTATISINFO : MSGS2C_ROOMSTATIS
{
    [Member(0)]
    public Byte ucRet;      //结果 0、失败 1、完成 2、到达下一阶段
    [Member(1)]
    public Int32 nRoomIndex;        //房间ID
    [Member(2)]
    public Byte ucStageid;  //阶段ID
    [Member(3)]
    public UInt32 nCrossTime;       //通关时间
    [Member(4)]
    public Int32 nKillMonsterCount;        //杀怪数量
    [Member(5)]
    public UInt32 nElderidunlock;   //解除封印次数
    [Member(6)]
    public UInt32 nMapidunlock;     //解放城镇
    /// <summary>
    /// Experience values here are 64-bit signed, while gold, soul and nspecgold are 32-bit
    /// unsigned.
    /// </summary>
    [Member(7)]
    public Int64 nRewardPlayerExp;
    [Member(8)]
    public UInt32 nRewardPlayerGold;
    [Member(9)]
    public UInt32 nRewardPlayerSoul;
    [Member(10)]
    public Int64 nHighPlayerExp;
    [Member(11)]
    public Int64 nRewardPlayerPJExp;
    [Member(12)]
    public UInt32 nspecgold;
    /// <summary>
    /// num carries the name of the data array that follows it at index 14.
    /// </summary>
    [Member(13,"data")]
    public Int32 num;
    [Member(14)]
    public RoomSettleGoodsInfo[] data;

    public MSGS2C_ROOMSTATISINFO()
        : base((Byte)OPERATEENUM.DETAIL)
    {
        ucRet = 0;
        nRoomIndex = 0;
        ucStageid = 0;
        nCrossTime = 0;
        nKillMonsterCount = 0;
        nElderidunlock = 0;
        nRewardPlayerExp = 0;
        nRewardPlayerGold = 0;
        nRewardPlayerSoul = 0;
        nHighPlayerExp = 0;
        nspecgold = 0;
        num = 0;
    }
}

/// <summary>
/// One entry of the settle goods list: a goods index and its count.
/// </summary>
public class RoomSettleGoodsInfo
{
    [Member(0)]
    public Int32 nRewardGoodIndex;
    [Member(1)]
    public Int32 nRewardGoodCount;
}

/// <summary>
/// A one-byte cost type paired with a signed amount.
/// </summary>
public class MoneyCost
{
    [Member(0)]
    public Byte costType;
    [Member(1)]
    public Int32 costValue;
}

/// <summary>
/// A signed type code paired with a signed value.
/// </summary>
public class PayGoods
{
    [Member(0)]
    public Int32 type;
    [Member(1)]
    public Int32 Value;
}

/// <summary>
/// Its constructor is private, so code outside the class cannot create this message with new.
/// </summary>
public class MSGS2C_ROOMSTATISS_ALLGOODS : MSGS2C_ROOMSTATIS
{
    [Member(0)]
    public Byte choisePos;
    /// <summary>
    /// Unlike the counted arrays here, rewards has no count field; the attribute holds the number 4
    /// in place of a field name.
    /// </summary>
    [Member(1,4)]
    public DuplicateReward[] rewards;

    private MSGS2C_ROOMSTATISS_ALLGOODS()
        : base((Byte)OPERATEENUM.REWARD)
    {
        choisePos = 0;
    }
}

/// <summary>
/// Carries one chosen position together with the goods index and number picked there.
/// </summary>
public class MSGS2C_ROOMSTATISSELECT : MSGS2C_ROOMSTATIS
{
    [Member(0)]
    public Byte count;
    [Member(1)]
    public Byte ucPos;
    [Member(2)]
    public UInt32 nGoodsIndex;
    [Member(3)]
    public UInt32 nGoodsNumber;

    public MSGS2C_ROOMSTATISSELECT()
        : base((Byte)OPERATEENUM.SELECT)
    {
        ucPos = 0;
        nGoodsIndex = 0;
        nGoodsNumber = 0;
    }
}

/// <summary>
/// One reward slot of MSGS2C_ROOMSTATISS_ALLGOODS: position byte, goods index and amount.
/// </summary>
public class DuplicateReward
{
    [Member(0)]
    public Byte nPos;
    [Member(1)]
    public UInt32 nGoodsIndex;
    [Member(2)]
    public UInt32 nNumber;
}

public class MSGS2C_BLOOD_DROPSTAT : MSGS2C_ROOMSTATIS
{
    /// <summary>
    /// Another array with no count field; the attribute carries 7 in place of a field name.
    /// </summary>
    [Member(0,7)]
    public int[] bloodstat;

    public MSGS2C_BLOOD_DROPSTAT()
        : base((Byte)OPERATEENUM.BLOOD_DROPSTAT)
    {
    }
}


/// <summary>
/// Sweep result with experience, one card goods reward, and a drop list of DuplicitonRe items that
/// each hold an index, a number and an id.
/// </summary>
public class MSGS2C_COPYROOM_RAIDSRESULT : MSGS2C_COPYROOM
{
    [Member(0)]
    public Int32 index;
    [Member(1)]
    public UInt32 exp;
    [Member(2)]
    public UInt32 nCardGoodsIndex;
    [Member(3)]
    public UInt32 nCardGoodsnumber;
    [Member(4)]
    public UInt32 nCardGoodsID;
    [Member(5, "data")]
    public Int32 num;
    [Member(6)]
    public DuplicitonRe[] data;

    public MSGS2C_COPYROOM_RAIDSRESULT()
        : base((Byte)OPERATECOPYROOM.RAIDS)
    {
        exp = 0;
        nCardGoodsIndex = 0;
        nCardGoodsnumber = 0;
        num = 0;
    }
}

public class DuplicitonRe
{
    [Member(0)]
    public UInt32 nDropGoodsIndex;
    [Member(1)]
    public UInt32 nDropGoodsNumber;
    [Member(2)]
    public UInt32 nDropGoodsID;
}

/// <summary>
/// Sweep result with 64-bit experience, a coin type and count, and drops of DuplicitonRe_NEW, which
/// leave out the goods id of DuplicitonRe.
/// </summary>
public class MSGS2C_COPYROOM_NEW_RAIDS_RESULT : MSGS2C_COPYROOM
{
    [Member(0)]
    public Int32 nRoomIndex;
    [Member(1)]
    public UInt64 nExp;
    [Member(2)]
    public Int32 nCoinType;
    [Member(3)]
    public Int32 nCoinCount;
    [Member(4, "data")]
    public Int32 num;
    [Member(5)]
    public DuplicitonRe_NEW[] data;

    public MSGS2C_COPYROOM_NEW_RAIDS_RESULT()
        : base((Byte)OPERATECOPYROOM.NEW_RAIDS_RESULT)
    {
        nRoomIndex = 0;
        nExp = 0;
        nCoinType = 0;
        nCoinCount = 0;
        num = 0;
    }
}

public class DuplicitonRe_NEW
{
    [Member(0)]
    public UInt32 nDropGoodsIndex;
    [Member(1)]
    public UInt32 nDropGoodsNumber;
}
