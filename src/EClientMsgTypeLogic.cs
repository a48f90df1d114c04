/// <summary>
/// byType of client-to-logic message families, from the CMD.cs MSG_C2LOGIC_* heads of the same name
/// (newmove: MSG_C2LOGIC_NEWSHAPEMOVE, whose sub-codes SHAPEMOVE 1, STOP 2 follow it as those of
/// MSG_LOGIC2C_NEWSHAPEMOVE, the server's family 4, do; relation: MSG_C2LOGIC_NRELATION).
/// </summary>
public enum EClientMsgTypeLogic : byte
{
    client_msgtype_newmove = 4,
    client_msgtype_vip = 46,
    client_msgtype_relation = 63,
    client_msgtype_wing = 68,
    client_msgtype_suit = 83,
    client_msgtype_newarena = 95,
    client_msgtype_thousaand = 99,
    client_msgtype_leaderwar = 100,
    client_msgtype_nfashion = 101,
    client_msgtype_retrieve = 105,
    client_msgtype_treasure = 107,
    client_msgtype_newfvf = 111,
    client_msgtype_elder = 113,
    client_msgtype_property = 114,
    client_msgtype_polish = 116,
    client_msgtype_ng = 122,
    client_msgtype_mserverarena = 123,
    client_msgtype_mine = 124,
    client_msgtype_ornament = 125,
}
