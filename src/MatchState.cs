/// <summary>
/// Match states valued 0 to 2; MatchState_None aliases MatchState_Free, so both equal zero.
/// </summary>
public enum MatchState
{
    MatchState_Free = 0,
    MatchState_None = MatchState_Free,
    MatchState_Matching = 1,
    MatchState_Success = 2
}
