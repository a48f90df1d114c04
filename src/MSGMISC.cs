/*
 * Declares misc messages keyed by OPERATECODE: territory owner lists and single updates built from
 * MyTradeOccupiedInfo, family carriage position and flag notices, and a recast request with its
 * reply. Unlike the other message families, these base constructors take the OPERATECODE value
 * without a Byte cast.
 */
using System;

#region family
public class MSGS2C_MISC_TERRITOY_OWNER_LIST: MSGS2C_MISC
{
    [Member(0, "data")]
    public Int32 num;
    [Member(1)]
    public MyTradeOccupiedInfo[] data;

    public MSGS2C_MISC_TERRITOY_OWNER_LIST()
        : base(OPERATECODE.TERRITORY_OWNER_LIST)
    {
        num = 0;
    }
}

public class MSGS2C_MISC_TERRITOY_OWNER_UPDATE: MSGS2C_MISC
{
    /// <summary>
    /// Given an instance at construction, so the field is not null right after the constructor
    /// runs.
    /// </summary>
    [Member(0)]
    public MyTradeOccupiedInfo changeOccupied = new MyTradeOccupiedInfo();
    public MSGS2C_MISC_TERRITOY_OWNER_UPDATE()
        : base(OPERATECODE.TERRITORY_OWNER_UPDATE)
    {
    }
}

public class MyTradeOccupiedInfo
{
    [Member(0)]
    public Int32 mapid;
    [Member(1)]
    public UInt32 occupyfamilyid;
    [Member(2, 32)]
    public String familyname;
    [Member(3)]
    public Byte state;//0 未占领，1等待战争中，2举行战争，3保卫战中
    [Member(4)]
    public UInt32 createTime;
};
// 家族马车通知
public class MSGS2C_MISC_FAMILYCARRIAGE_NOTIFY : MSGS2C_MISC
{
    [Member(0)]
    public float fCarriageX;
    [Member(1)]
    public float fCarriageZ;

    public MSGS2C_MISC_FAMILYCARRIAGE_NOTIFY()
        : base(OPERATECODE.FAMILYCARRIAGE_NOTIFY)
    {
        fCarriageX = 0;
        fCarriageZ = 0;
    }
};

// 家族马车采集通知
public class MSGS2C_MISC_FAMILYCARRIAGE_FLAG : MSGS2C_MISC
{
    [Member(0)]
    public Byte ucFamilyCarriageFlag;		// 0:进入采集 1:清空采集

    public MSGS2C_MISC_FAMILYCARRIAGE_FLAG()
        : base(OPERATECODE.FAMILYCARRIAGE_FLAG)
    {
        ucFamilyCarriageFlag = 0;
    }
};
#endregion

#region refine
/// <summary>
/// Derives from MSGC2S_MISC rather than MSGS2C_MISC; it holds an item id, five lock index fields
/// and usegem as a single byte.
/// </summary>
public class MSGC2S_MISC_RECASTGOODS : MSGC2S_MISC
{
    [Member(0)]
    public UInt32 goodid;
    [Member(1)]
    public Int32 lockindex1;
    [Member(2)]
    public Int32 lockindex2;
    [Member(3)]
    public Int32 lockindex3;
    [Member(4)]
    public Int32 lockindex4;
    [Member(5)]
    public Int32 lockindex5;
    [Member(6)]
    public Byte usegem;
    public MSGC2S_MISC_RECASTGOODS()
        : base(OPERATECODE.RECASTITEM)
    {
        goodid = 0;
        lockindex1 = 0;
        lockindex2 = 0;
        lockindex3 = 0;
        lockindex4 = 0;
    }
}

/// <summary>
/// The reply carries the item id as nGoodid plus five refine index fields.
/// </summary>
public class MSGS2C_MISC_RECASTRET : MSGS2C_MISC
{
    [Member(0)]
    public UInt32 nGoodid;
    [Member(1)]
    public Int32 refineindex1;
    [Member(2)]
    public Int32 refineindex2;
    [Member(3)]
    public Int32 refineindex3;
    [Member(4)]
    public Int32 refineindex4;
    [Member(5)]
    public Int32 refineindex5;

    public MSGS2C_MISC_RECASTRET()
        : base(OPERATECODE.RECASTRET)
    {
        nGoodid = 0;
    }
}
#endregion
