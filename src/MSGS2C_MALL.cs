/// <summary>
/// Server-to-client mall replies. MSGS2C_MALL stamps the S2CMsg.S2C_MALL category and keeps the
/// sub-type in msgtype, and the open and buy replies pass their MALLResID values through it. The
/// open reply carries a counted array of MallGoods. The buy reply returns lMallType, dwAmountLimit
/// and dwCheckCode, fields with the same names and types as in MallGoods.
/// </summary>
public class MSGS2C_MALL : MSGLOGIC2C
{
    #region Param Define
    [Member(0)]
    public byte msgtype;
    #endregion
    #region Construction
    public MSGS2C_MALL()
        : this(0)
    {
    }
    public MSGS2C_MALL(byte type)
        : base((byte)S2CMsg.S2C_MALL)
    {
        msgtype = type;
    }
    #endregion
}

/// <summary>
/// 打开商城
/// </summary>
public class MSGS2C_MALL_OPEN : MSGS2C_MALL
{
    #region Param Define
    /// <summary>
    /// num is linked by name to the data array and starts at 0, while data stays null.
    /// </summary>
    [Member(0, "data")]
    public int num;
    [Member(1)]
    public MallGoods[] data;
    #endregion

    public MSGS2C_MALL_OPEN()
        : base((byte)MALLResID.MALL_OPEN)
    {
        num = 0;
    }
}

public class MallGoods
{
    /// <summary>
    /// Values of lFlag above 0 (a discount is shown otherwise).
    /// </summary>
    public enum Flag
    {
        SUPPLYING = 1,
    }

    [Member(0)] 
    public byte lSrc;
    [Member(1)] 
    public byte lMallType;
    [Member(2)] 
    public byte lPosIdx;
    [Member(3)] 
    public uint lIdx;
    [Member(4)] 
    public uint nCount;
    [Member(5)]	
    public byte lType;
    [Member(6)]	
    public byte lFlag;
    [Member(7)] 
    public byte lPriceType;
    [Member(8)]	
    public uint dwOrigPrice;
    [Member(9)] 
    public uint dwNowPrice;
    [Member(10)] 
    public byte dwVipLimit;
    [Member(11)] 
    public byte dwLimitType;
    [Member(12)] 
    public int dwAmountLimit;
    [Member(13)] 
    public uint dwTimeLimit;
    [Member(14)] 
    public uint dwCheckCode;
}

public class MSGS2C_MALL_BUY : MSGS2C_MALL
{
    #region Param Define
    [Member(0)] 
    public int nRet;
    [Member(1)] 
    public byte lMallType;
    [Member(2)] 
    public int dwAmountLimit;
    [Member(3)] 
    public uint dwCheckCode;
    #endregion

    /// <summary>
    /// nRet is the only field the constructor sets; the rest keep their C# default of 0.
    /// </summary>
    public MSGS2C_MALL_BUY()
        : base((byte)MALLResID.MALL_BUY)
    {
        nRet = 0;
    }
}
