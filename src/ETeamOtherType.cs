/// <summary>
/// Team categories valued 0 through 5, with ETEAM_NULL as the zero default.
/// </summary>
public enum ETeamOtherType
{
    ETEAM_NULL = 0,
    ETEAM_TARGET = 1,
    ETEAM_APPLY = 2,
    ETEAM_FRIEND = 3,
    ETEAM_NEARBY = 4,
    ETEAM_GUILD = 5
}
