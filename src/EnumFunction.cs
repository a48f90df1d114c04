/// <summary>
/// Function-limit ids (DataManager.FunctionCanUse, passed without a cast): the spirit (Shenge) page,
/// the same function UIGameActive checks before opening it.
/// </summary>
public static class EnumFunction
{
    public const int SPIRIT = FunctionID.SHENGE;
}
