/// <summary>
/// 查看玩家信息返回包
/// </summary>
public class MSGS2C_TARGET_INFO : MSGLOGIC2C
{
    #region Param Define

    /// <summary>
    /// Sub-type byte for view replies. The subclasses fill it from LOGICCMDID values, while the
    /// base always receives S2CMsg.S2C_TARGET_INFO.
    /// </summary>
    [Member(0)]
    public byte msgtype;

    /// <summary>
    /// Declared before the parameterless constructor, which chains here with sub-type 0.
    /// </summary>
    public MSGS2C_TARGET_INFO(byte type)
        : base((byte)S2CMsg.S2C_TARGET_INFO)
    {
        msgtype = type;
    }
    public MSGS2C_TARGET_INFO()
        : this(0)
    {
    }
    #endregion
}

/// <summary>
/// 查看玩家信息返回包
/// </summary>
public class MSGS2C_PLAYER_INFO : MSGS2C_TARGET_INFO
{
    #region Param Define
    /// <summary>
    /// 目标角色的ID
    /// </summary>
    [Member(0)]
    public uint playerid;


    /// <summary>
    /// 角色数据的长度
    /// </summary>
    [Member(1, "data")]
    public int num;
    /// <summary>
    /// 角色数据
    /// </summary>
    [Member(2)]
    public byte[] data;

    #endregion

    /// <summary>
    /// playerid and num start at 0 and data at null. num is tied to the raw data bytes by name, and
    /// the bytes are not broken into fields here.
    /// </summary>
    public MSGS2C_PLAYER_INFO()
        : base((byte)LOGICCMDID.C_VIEWPLAYER)
    {
        playerid = 0;
        num = 0;
    }
}

/// <summary>
/// 疲劳度信息返回包
/// </summary>
public class MSGS2C_TIREDCHANGED : MSGS2C_TARGET_INFO
{
    [Member(0)]
    public int tiredValue;
    public MSGS2C_TIREDCHANGED()
        : base((byte)LOGICCMDID.C_VIEWTIRED)
    {
        tiredValue = 0;
    }
}


/// <summary>
/// 战力信息返回包
/// </summary>
public class MSGS2C_GETFIGHTPOWER : MSGS2C_TARGET_INFO
{
    /// <summary>
    /// The class stores the total and the ten per-source parts separately and does no summing or
    /// checking between them.
    /// </summary>
    [Member(0)]
    public int nTotalFightPower;
    [Member(1)]
    public int nRoleBaseFightPower;
    [Member(2)]
    public int nEquipBaseFightPower;
    [Member(3)]
    public int nEquipUpgradeFightPower;
    [Member(4)]
    public int nEquipRecastFightPower;
    [Member(5)]
    public int nEquipInlayFightPower;
    [Member(6)]
    public int nWingsFightPower;
    [Member(7)]
    public int nTitleFightPower;
    [Member(8)]
    public int nDaimonFightPower;
    [Member(9)]
    public int nPassivityFightPower;           //天赋战力
    [Member(10)]
    public int nDragonFightPower;              //龙! 战力
    /// <summary>
    /// Private constructor: only the class itself or reflection can create it, and it zeroes all
    /// eleven fields.
    /// </summary>
    private MSGS2C_GETFIGHTPOWER()
        : base((byte)LOGICCMDID.C_VIEWFIGHTPOWER)
    {
        nTotalFightPower = 0;
        nRoleBaseFightPower = 0;
        nEquipBaseFightPower = 0;
        nEquipUpgradeFightPower = 0;
        nEquipRecastFightPower = 0;
        nEquipInlayFightPower = 0;
        nWingsFightPower = 0;
        nTitleFightPower = 0;
        nDaimonFightPower = 0;
        nPassivityFightPower = 0;
        nDragonFightPower = 0;
    }
}

/// <summary>
/// 总战力信息返回包
/// </summary>
public class MSGS2C_TOTALFIGHTPOWER : MSGS2C_TARGET_INFO
{
    [Member(0)]
    public int nTotalFightPower;
    /// <summary>
    /// Carries only the total under LOGICCMDID.C_VIEWALLFIGHTPOWER and uses the same
    /// private-constructor pattern as the detailed breakdown.
    /// </summary>
    private MSGS2C_TOTALFIGHTPOWER()
        : base((byte)LOGICCMDID.C_VIEWALLFIGHTPOWER)
    {
        nTotalFightPower = 0;
    }
}
