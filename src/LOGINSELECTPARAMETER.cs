/// <summary>
/// Role-select sub-commands: LOGIN_SELECT_USERCMD_PARA and DELETE_SELECT_USERCMD_PARA.
/// </summary>
public enum LOGINSELECTPARAMETER : byte
{
    USER_SELECTOK_PARA = 3,
    USER_DELETESELECT_PARA = 5,
}
