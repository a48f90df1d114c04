/// <summary>
/// msgtype of the event-log messages (MSGS2C_EVENTLOG), CMD.cs MSG_LOGIC2C_EVENTLOG_LIST and _ADD.
/// </summary>
public enum MSG2C_EVENTLOG_TYPE
{
    MSG2C_EVENTLOG_LIST = 1,
    MSG2C_EVENTLOG_ADD = 2,
}
