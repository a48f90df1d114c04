/// <summary>
/// Stronghold state for the family battle map, with a fixed number of stronghold entries.
/// </summary>
public class MSGS2C_NEWFVF_SRONGHOLDINFO : MSGS2C_NEWFVF
{
    /// <summary>
    /// Fixed-length array of 5 in the serialized layout. Changing the length changes the wire
    /// format.
    /// </summary>
    [Member(0, 5)]
    public TradeWarJDInfo[] tradeJDInfo;

    public MSGS2C_NEWFVF_SRONGHOLDINFO()
        : base((byte)NEWFVFSType.s2c_Notify_SrongHoldInfo)
    {
    }
}
/// <summary>
/// One stronghold entry. Member order sets the field order on the wire.
/// </summary>
public class TradeWarJDInfo
{
    /// <summary>
    /// 据点ID
    /// </summary>
    [Member(0)]
    public int id;

    /// <summary>
    /// 占领家族ID 
    /// </summary>
    [Member(1)]
    public uint occupyfamilyid;
    /// <summary>
    /// 占领家族名字
    /// </summary>
    [Member(2, 32)]
    public string occupyfamilyname;
    /// <summary>
    /// HP 0为无敌
    /// </summary>
    [Member(3)]
    public int hp;
}
