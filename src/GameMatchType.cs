/// <summary>
/// Match kinds valued 0 to 3, with MatchType_NULL as the zero default.
/// </summary>
public enum GameMatchType
{
    MatchType_NULL = 0,
    MatchType_Duplication = 1,
    MatchType_Battle = 2,
    MatchType_ArenaPVP = 3
}
