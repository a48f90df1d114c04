/// <summary>
/// Main command of the time messages (CMD.TIME_USERCMD).
/// </summary>
public enum TIMER_USERCMD : byte
{
    _TIMER_USERCMD = 2,
}
