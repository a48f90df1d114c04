/// <summary>
/// MSGS2C_REDPACKET_STATE.state: 1 is already received (the field's comment: 0 可领取，1 已经领取).
/// </summary>
public enum HONGBAOGET
{
    HONGBAO_GET_STATE_MONEY_OK = 1,
}
