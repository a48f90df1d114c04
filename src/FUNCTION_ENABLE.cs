/// <summary>
/// Function-limit id (DataManager.FunctionCanUse, passed without a cast) of the activity button in
/// UIRight. It appears nowhere as a number; 132 is used by no other caller.
/// </summary>
public static class FUNCTION_ENABLE
{
    public const int NEWACTIVITY_LEAGUEWAR = 132;
}
