/// <summary>
/// CMD.EVENTLOG_SUGGEST and EVENTLOG_SUGGEST_RESULT.
/// </summary>
public enum ENUM_USEREVENTLOGPARA : byte
{
    EventLogSuggest_PARA = 3,
    EventLogSuggestResult_PARA = 4,
}
