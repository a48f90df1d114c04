/// <summary>
/// msgtype of the duel messages (group 73, read as MSGS2C_PUBLICWAR) that DuelMsg switches on, CMD.cs
/// MSG_LOGIC2C_PUBLICWAR_* in order (CLOSE 1, SUCCES 2, RESULT 3, WARBEGIN 4, PREWEEKRANK 5).
/// </summary>
public enum DuelChildType : byte
{
    DEL_MATE_END = 1,
    DEL_MATE_SUCCESS = 2,
    DEL_DUEL_RESULT = 3,
    DEL_CANCEL_DUEL_LIMIT = 4,
    DEL_SHOW_LAST_TEMPLE = 5,
}
