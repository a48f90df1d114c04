/// <summary>
/// Main command of the role-select messages (CMD.SELECT_USERCMD).
/// </summary>
public enum SMSGSELECTCMD : byte
{
    SELECT_PROTOCMD = 24,
}
