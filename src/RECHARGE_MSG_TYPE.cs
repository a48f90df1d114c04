/// <summary>
/// msgtype of the recharge messages (MSGS2C_RECHARGE); the order reply MSGS2C_RECHARGE_ORDER passes 1.
/// </summary>
public enum RECHARGE_MSG_TYPE : byte
{
    RECHARGE_ORDER = 1,
}
