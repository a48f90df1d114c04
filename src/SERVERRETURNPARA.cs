/// <summary>
/// Login step under SELECT_USERCMD (CMD.LOGIN_STEP_SELECT_USERCMD_S).
/// </summary>
public enum SERVERRETURNPARA : byte
{
    RETURN_ENTERSPACE_STEP_CMD = 15,
}
