/// <summary>
/// Element-skill msgtype (CMD.MSG_LOGIC2C_ELESKILL_*).
/// </summary>
public enum eELESKILL : byte
{
    INLAY = 1,
    DECOMPOSE = 2,
    REMOVE = 3,
    INTENSIFY = 4,
    GETRUNE = 5,
    ACTIVE = 6,
}
