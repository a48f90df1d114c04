/// <summary>
/// Rename reply under SELECT_USERCMD (CMD.RET_USERCHANGENAME_RETURN).
/// </summary>
public enum SELETPREMTER : byte
{
    RETURN_USER_CHANGENAME_PARA = 13,
}
