/// <summary>
/// Builds ORNAMENT server-to-client messages: the typed constructor passes LogicSType_ORNAMENT and
/// stores the ORNAMENTType subtype, the parameterless one uses s2c_Null, and the upgrade reply adds
/// a main goods ID plus num bytes of material pack indexes.
/// </summary>
public class MSGS2C_ORNAMENT : MSGLOGIC2C
{
    [Member(0)]
    public byte msgtype;

    public MSGS2C_ORNAMENT()
        : this((byte)ORNAMENTType.s2c_Null)
    {
    }

    public MSGS2C_ORNAMENT(byte type)
        : base((byte)LOGICSTYPE.LogicSType_ORNAMENT)
    {
        msgtype = type;
    }
}

//饰品强化
public class MSGS2C_ORNAMENT_UPGRADE : MSGS2C_ORNAMENT
{
    [Member(0)]
    public uint nMainGoodsID;
    [Member(1, "data")]
    public int num;
    /// <summary>
    /// 材料的背包*索引 ii为具体索引from PackDefine.cs
    /// </summary>
    [Member(2)]
    public byte[] data;

    public MSGS2C_ORNAMENT_UPGRADE()
        : base((byte)ORNAMENTType.s2c_upgrade)
    {
        nMainGoodsID = 0;
        num = 0;
    }
};
