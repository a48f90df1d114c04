/// <summary>
/// msgtype of MISC messages the MSGMISC classes pass to their base; constants because the bases take a byte with no
/// cast. The replies the client dispatches take the MSG2C_MISC_TYPE value its switch has for them (territory owner
/// list and update, recast result); the family-carriage pair, which no case reads, are CMD.cs
/// MSG_LOGIC2C_FAMILYCARRIAGE_NOTIFY/FLAG; the recast request is MSG_C2LOGIC_MISC_RECAST_GOODS.
/// </summary>
public static class OPERATECODE
{
    public const byte TERRITORY_OWNER_LIST = (byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_OCCUPIED_INFO;
    public const byte TERRITORY_OWNER_UPDATE = (byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_UPDATE_OCCUPIED_STATE_NOTIFY;
    public const byte FAMILYCARRIAGE_NOTIFY = 76;
    public const byte FAMILYCARRIAGE_FLAG = 79;
    public const byte RECASTITEM = 38;
    public const byte RECASTRET = (byte)MSG2C_MISC_TYPE.SubMSG2C_MISC_RECAST_RESULT;
}
