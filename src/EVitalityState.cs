/// <summary>
/// Vitality entry states valued 0 to 2, with EVTLSTAT_CANT as the zero default.
/// </summary>
public enum EVitalityState
{
    EVTLSTAT_CANT = 0,
    EVTLSTAT_AVALIABLE = 1,
    EVTLSTAT_ALREADY = 2
}
