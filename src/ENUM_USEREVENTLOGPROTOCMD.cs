/// <summary>
/// Main command of the feedback messages (CMD.EVENTLOG_USERCMD).
/// </summary>
public enum ENUM_USEREVENTLOGPROTOCMD : byte
{
    USEREVENTLOGPROTOCMD = 83,
}
