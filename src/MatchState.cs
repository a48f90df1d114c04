public enum MatchState
{
    MatchState_Free = 0,
    MatchState_Matching = 1,
    MatchState_Success = 2
}
