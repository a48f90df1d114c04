/// <summary>
/// Pokedex msgtype (CMD.MSG_LOGIC2C_POKEDEX_*).
/// </summary>
public enum eLogicCmd_Pokedex : byte
{
    LEVELUP = 1,
    BUY = 2,
    SALE = 3,
    STAGE = 4,
    BUY_OPEN = 5,
    SKILL_LEVELUP = 6,
}
