/// <summary>
/// msgtype of the pokedex messages that OnTuJianMSG switches on, CMD.cs MSG_LOGIC2C_POKEDEX_* matched by the
/// message each case reads (LEVELUP 1, BUY 2, SALE 3, STAGE 4, BUY_OPEN 5; as eLogicCmd_Pokedex).
/// </summary>
public enum POKEDEX_MSGTYPE : byte
{
    LEVELUP = 1,
    BUY = 2,
    ENFORCE = 3,
    BUYPOINT = 4,
    BUYOPEN = 5,
}
