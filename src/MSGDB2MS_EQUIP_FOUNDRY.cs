/**************装备熔炼消息***************/
public class MSGS2C_MISC_EQUIP_FOUNDRY : MSGS2C_MISC
{
    [Member(0)]
    public int nResult; //! 0 成功 1 失败

    /// <summary>
    /// The subtype byte comes from casting the SubMSG2C_MISC_EQUIP_FOUNDRY enum value, so it
    /// follows that enum rather than a literal.
    /// </summary>
    public MSGS2C_MISC_EQUIP_FOUNDRY()
        : base((byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_EQUIP_FOUNDRY)
    {
        nResult = 0;
    }
};
#region 饰品
/// <summary>
/// Subtype 17 pairs an equipped item and the backpack index it leaves with an unequipped item and
/// the backpack index it goes to; ids and indexes are uint here, unlike the int fields of
/// MSGS2C_EQUIP.
/// </summary>
public class MSGS2C_ORNAMENT_EQUIP : MSGS2C_BACKPACK
{
    [Member(0)]
    public int nStatus;
    [Member(1)]
    public uint nEquipID;
    [Member(2)]
    public uint nRemoveBackPackPosIndex;
    [Member(3)]
    public int nEquipPosType;//emEquipPosition
    [Member(4)]
    public uint nUnequipID;
    [Member(5)]
    public uint nAddBackPackPosIndex;

    public MSGS2C_ORNAMENT_EQUIP()
        : base(17)
    {
        nStatus = 0;
        nEquipID = 0;
        nRemoveBackPackPosIndex = 0;
        nEquipPosType = 0;
        nUnequipID = 0;
        nAddBackPackPosIndex = 0;
    }
}

/// <summary>
/// Subtype 18, the removal counterpart of MSGS2C_ORNAMENT_EQUIP; nPos is uint while nBackPackIndex
/// stays int.
/// </summary>
public class MSGS2C_ORNAMENT_UNEQUIP : MSGS2C_BACKPACK
{
	[Member(0)]
	public int nStatus;
    [Member(1)]
    public uint nID;
    [Member(2)]
    public uint nPos;//emEquipPosition
    [Member(3)]
    public int nBackPackIndex; // 解除装备后，装备放在那个背包位置

    public MSGS2C_ORNAMENT_UNEQUIP()
        : base(18)
    {
        nStatus = 0;
        nID = 0;
        nPos = 0;
        nBackPackIndex = 0;
    }
};
#endregion

#region 魔印

/// <summary>
/// Same field layout as MSGS2C_ORNAMENT_EQUIP but with subtype 19, so a reader tells the two apart
/// only by msgtype.
/// </summary>
public class MSGS2C_MOYIN_EQUIP : MSGS2C_BACKPACK
{
    [Member(0)]
    public int nStatus;
    [Member(1)]
    public uint nEquipID;
    [Member(2)]
    public uint nRemoveBackPackPosIndex;
    [Member(3)]
    public int nEquipPosType;//emEquipPosition
    [Member(4)]
    public uint nUnequipID;
    [Member(5)]
    public uint nAddBackPackPosIndex;

    public MSGS2C_MOYIN_EQUIP()
        : base(19)
    {
        nStatus = 0;
        nEquipID = 0;
        nRemoveBackPackPosIndex = 0;
        nEquipPosType = 0;
        nUnequipID = 0;
        nAddBackPackPosIndex = 0;
    }
}

/// <summary>
/// Mirrors MSGS2C_ORNAMENT_UNEQUIP field for field under subtype 20.
/// </summary>
public class MSGS2C_MOYIN_UNEQUIP : MSGS2C_BACKPACK
{
    [Member(0)]
    public int nStatus;
    [Member(1)]
    public uint nID;
    [Member(2)]
    public uint nPos;//emEquipPosition
    [Member(3)]
    public int nBackPackIndex; // 解除装备后，装备放在那个背包位置

    public MSGS2C_MOYIN_UNEQUIP()
        : base(20)
    {
        nStatus = 0;
        nID = 0;
        nPos = 0;
        nBackPackIndex = 0;
    }
};

#endregion

/// <summary>
/// Subtype 1; the constructor does not set nContainerType or ucNotShow, which start at 0 because C#
/// zeroes fields before any constructor runs.
/// </summary>
public class MSGS2C_ADDGOOD : MSGS2C_BACKPACK
{
	[Member(0)]
	public uint nContainerType;				// 见emGridContsType
	[Member(1)]
	public int girdIndex;				// girdIndex > -1
    [Member(2)]
    public byte ucNotShow;//是否需要在客户端屏幕提示添加物品
	/// <summary>
	/// num is linked by name to the data byte array declared after it.
	/// </summary>
	[Member(3,"data")]
	public int num;
	[Member(4)]
	public byte[] data;

    public MSGS2C_ADDGOOD()
        : base(1)
	{
		girdIndex = 0;
		num = 0;
	}
};

/// <summary>
/// Subtype 2; unlike the ornament and moyin variants, every id and index here is int.
/// </summary>
public class MSGS2C_EQUIP : MSGS2C_BACKPACK
{
    [Member(0)]
    public int nStatus;
    [Member(1)]
    public int nEquipID;
    [Member(2)]
    public int nRemoveBackPackPosIndex;
    [Member(3)]
    public int nEquipPosType;//emEquipPosition
    [Member(4)]
    public int nUnequipID;
    [Member(5)]
    public int nAddBackPackPosIndex;

    public MSGS2C_EQUIP()
        : base(2)
    {
        nStatus = 0;
        nEquipID = 0;
        nRemoveBackPackPosIndex = 0;
        nEquipPosType = 0;
        nUnequipID = 0;
        nAddBackPackPosIndex = 0;
    }
}

public class MSGS2C_UNEQUIP : MSGS2C_BACKPACK
{
	[Member(0)]
	public int nStatus;
    [Member(1)]
    public int nID;
    [Member(2)]
    public int nPos;//emEquipPosition
    [Member(3)]
    public int nBackPackIndex; // 解除装备后，装备放在那个背包位置

    /// <summary>
    /// Only nStatus is reset here; nID, nPos and nBackPackIndex still read 0 because of default
    /// field initialization.
    /// </summary>
    public MSGS2C_UNEQUIP()
        : base(3)
	{
		nStatus = 0;
	}
};

public class MSGS2C_AMOUNTCHANGED : MSGS2C_BACKPACK
{
	[Member(0)]
	public uint nContainerType; // 见emGridContsType 0-背包, 1000-出战,  1-仓库
	[Member(1)]
	public uint nID;			// 物品ID
	[Member(2)]
	public uint nAmount;		// 数量
    [Member(3)]
    public byte ucNotShow;//是否需要客户端飘屏显示更新数量
    /// <summary>
    /// Subtype 4; ucNotShow is not assigned and so starts at 0.
    /// </summary>
    public MSGS2C_AMOUNTCHANGED()
        : base(4)
	{
		nContainerType = 0;
		nID = 0;
		nAmount = 0;
	}
};

 public class MSGS2C_REMOVEGOOD : MSGS2C_BACKPACK
{
	[Member(0)]
	public uint nContainerType; // 见emGridContsType
	[Member(1)]
	public uint nID;
    /// <summary>
    /// Subtype 5: a removal names only the container and item id, with no amount.
    /// </summary>
    public MSGS2C_REMOVEGOOD()
        : base(5)
	{
		nContainerType = 0;
		nID = 0;
	}
};

public class MSGS2C_PICKUP : MSGS2C_BACKPACK
{
    [Member(0)]
    public uint nGoodID;
    [Member(1)]
    public uint nPosIndexInBackPack;
    [Member(2)]
    public uint nAmount;

    /// <summary>
    /// Subtype 6; the empty body leaves all three fields at their default of 0.
    /// </summary>
    public MSGS2C_PICKUP()
        : base(6)
	{
	}
};

public class MSGS2C_CONTAINER_SIZE : MSGS2C_BACKPACK
{
	[Member(0)]
	public byte nType; // 容器类型
	[Member(1)]
	public byte nMaxPosIndex;	// 最大PosIndex
    /// <summary>
    /// Subtype 9; both fields are bytes, so nMaxPosIndex cannot exceed 255.
    /// </summary>
    public MSGS2C_CONTAINER_SIZE()
        : base(9)
	{
		nType = 0;
		nMaxPosIndex = 0;
	}
};

public class MSGS2C_CONTAINER_UNLOCKING : MSGS2C_BACKPACK
{
	[Member(0)]
	public byte nType;
	[Member(1)]
	public byte nPosIndex;
	[Member(2)]
    public int nEndTime;

    /// <summary>
    /// Subtype 10; nPosIndex is also a byte, so it stays within 0 to 255.
    /// </summary>
    public MSGS2C_CONTAINER_UNLOCKING()
        : base(10)
	{
		nType = 0;
		nPosIndex = 0;
		nEndTime = 0;
	}
};
