/// <summary>
/// Ids of the shop messages: MALL_OPEN and MALL_BUY are the msgtype of the mall family (CMD.cs MSG_LOGIC2C_MALL_*);
/// the C_* are base-message byTypes, as MSGPARAM and CMD.cs give them (SHOP_OPEN 68, GOODS_CAN_BUY_NUM_CHANGE 101,
/// SHOP_SELL_RET 180, MEDALEXCHANGE 196). C_SHOP_BUY, the empty buy reply, is MSGPARAM.BASEMSG_BUYGOODSOK, whose
/// handler takes no payload.
/// </summary>
public enum MALLResID : byte
{
    MALL_OPEN = 1,
    MALL_BUY = 2,
    C_SHOP_OPEN = 68,
    C_GOODS_CANBUYNUM_CHANGE = 101,
    C_SHOP_SELL_RET = 180,
    C_POSSESSION_MEDALEXCHANGE = 196,
    C_SHOP_BUY = 216,
}
