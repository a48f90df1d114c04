/// <summary>
/// Main command of the login messages (CMD.LOGON_USERCMD).
/// </summary>
public enum LOGONPROTOCOLCMD : byte
{
    LOGON_PROTOCMD = 104,
}
