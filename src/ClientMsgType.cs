/// <summary>
/// byType of client-to-logic base messages (MSGC2S_BASEMSG), from the CMD.cs MSG_C2LOGIC_* constants
/// (LOADRESOURCECOMPLETE, BUY_STOREHP_GOODS, PLAYER_CHECKCARD, RELIVE_SELECT, RUNCLIENTSCRIPT, SETRESTOREHPPROP,
/// OFFLINEAF_SETONOFF, SHOPBUY, SHOP_MUTISELL, SHOP_OPEN, SHOP_SELL).
/// </summary>
public enum ClientMsgType : byte
{
    client_msgtype_shopsell = 25,
    client_msgtype_shopopen = 28,
    client_msgtype_loadres_complete = 78,
    client_msgtype_checkcard = 95,
    client_msgtype_set_restorehp_prop = 96,
    client_msgtype_runclientscript = 98,
    client_msgtype_relive_select = 99,
    client_msgtype_buy_storehp_goods = 100,
    client_msgtype_shopmutisell = 104,
    client_msgtype_setoffline_af = 105,
    client_msgtype_enter_leaderwar_test = 136,
    client_msgtype_uploadScore = 137,
    client_msgtype_wishingtree = 138,
    client_msgtype_shopbuy = 202,
}
