/*
 * Defines dragon messages under the STOCGID.DRAGON code, with msgtype holding the DRAGONENUM
 * subtype that each derived constructor passes up. Upgrade start carries an end time, upgrade end
 * the new level, and a fight value change raw bytes.
 */
using System;

public class MSGS2C_DRAGON : MSGLOGIC2C
{
    [Member(0)]
    public Byte msgtype;

    public MSGS2C_DRAGON() : this(0) { }
    public MSGS2C_DRAGON(Byte type) : base((Byte)STOCGID.DRAGON) {
        msgtype = type;
    }
}

public class MSGS2C_DRAGON_UPGRADE : MSGS2C_DRAGON
{
    [Member(0)]
    public Int32 nDragonID;//龙魂道具Index;
    [Member(1)]
    public Int32 nCurLevel;
    [Member(2)]
    public Int32 nEndTime;

    public MSGS2C_DRAGON_UPGRADE()
        : base((Byte)DRAGONENUM.UPGRADE)
    {
        nDragonID = 0;
        nCurLevel = 0;
        nEndTime = 0;
    }
}

public class MSGS2C_DRAGON_UPGRADE_END : MSGS2C_DRAGON
{
    [Member(0)]
    public Int32 nDragonID;//龙魂道具Index
    [Member(1)]
    public Int32 nNewLevel;

    public MSGS2C_DRAGON_UPGRADE_END()
        : base((Byte)DRAGONENUM.UPGRADE_END)
    {
        nDragonID = 0;
        nNewLevel = 0;
    }
}

public class MSGS2C_DRAGON_FIGHT_VALUE_CHANGE : MSGS2C_DRAGON
{
    /// <summary>
    /// Unlike the Int32 counts elsewhere, this count is UInt32; it names the byte array data.
    /// </summary>
    [Member(0,"data")]
    public UInt32 num;
    [Member(1)]
    public Byte[] data;

    public MSGS2C_DRAGON_FIGHT_VALUE_CHANGE()
        : base((Byte)DRAGONENUM.FIGHT_VALUE_CHANGE)
    {
        num = 0;
    }
}
