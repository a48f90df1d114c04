/*
 * Defines mail messages under GC2S_MSGID.GC2S_MAILRECORD, where Param holds the MAILProcessID
 * subtype for list, add, content, delete and accessory pickup. The content message also keeps a
 * local set of ids that callers fill through GetFujian and query with HasFujian and HasFujianNum.
 */
using System;
using System.Collections.Generic;

//----------邮件------------//

public class MSGS2C_MAILRECORD:MSGLOGIC2C
{
    [Member(0)]
    public Byte Param;

    public MSGS2C_MAILRECORD() : this(0) { }
    public MSGS2C_MAILRECORD(Byte type) : base((Byte)GC2S_MSGID.GC2S_MAILRECORD) {
        Param = type;
    }
}

public class MSGS2C_MAILRECORD_LIST : MSGS2C_MAILRECORD
{
    [Member(0, "emaillist")]
    public Int32 num;
    [Member(1)]
    public MailInfo[] emaillist;

    public MSGS2C_MAILRECORD_LIST()
        : base((Byte)MAILProcessID.MAIL_LIST)
    {
        num = 0;
    }
}

public class MSGS2C_MAILRECORD_ADD : MSGS2C_MAILRECORD
{
    [Member(0)]
    public MailInfo data;

    public MSGS2C_MAILRECORD_ADD()
        : base((Byte)MAILProcessID.MAIL_ADD)
    {
    }
}

public class MSGS2C_MAILRECORD_CONTENT : MSGS2C_MAILRECORD
{
    [Member(0)]
    public UInt32 mailid;
    [Member(1)]
    public Int32 nTextStrId;
    [Member(2, 512)]
    public String sztext;
    [Member(3, "data")]
    public Int32 num;
    [Member(4)]
    public Byte[] data;

    public MSGS2C_MAILRECORD_CONTENT()
        : base((Byte)MAILProcessID.MAIL_CONTENT)
    {
        mailid = 0;
        nTextStrId = 0;
    }

    /// <summary>
    /// Not a Member field: the keys are ids recorded by GetFujian with 0 as a dummy value, so each
    /// id counts once however often it is recorded.
    /// </summary>
    Dictionary<UInt32, Byte> get_id = new Dictionary<UInt32, Byte>(5);
    public bool HasFujian(UInt32 id)
    {
        return get_id.ContainsKey(id);
    }
    public void GetFujian(UInt32 id)
    {
        get_id[id] = 0;
    }
    /// <summary>
    /// True while num is greater than the number of distinct recorded ids; with 2 ids recorded, num
    /// 3 gives true and num 2 gives false.
    /// </summary>
    public bool HasFujianNum(Int32 num)
    {
        return num > get_id.Count;
    }
}

public class MSGS2C_MAILRECORD_DEL:MSGS2C_MAILRECORD
{
    [Member(0)]
    public UInt32 delType;
    [Member(1, "ids")]
    public Int32 num;
    [Member(2)]
    public UInt32[] ids;

    public MSGS2C_MAILRECORD_DEL()
        : base((Byte)MAILProcessID.MAIL_DEL)
    {
        delType = 0;
        num = 0;
    }
}

public class MSGS2C_MAILRECORD_GETITEM : MSGS2C_MAILRECORD
{
    [Member(0)]
    public UInt32 mailid;
    [Member(1)]
    public UInt32 itemtype;
    [Member(2)]
    public UInt32 itemid;
    [Member(3)]
    public UInt32 accessory;

    public MSGS2C_MAILRECORD_GETITEM()
        : base((Byte)MAILProcessID.MAIL_GET_ACCESSORY)
    {
        mailid = 0;
    }
}
