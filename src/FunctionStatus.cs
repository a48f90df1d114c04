/// <summary>
/// Function-limit IDs (DataManager.FunctionCanUse). 6 is auto-fight, the ID UIBottomRight checks
/// before showing the auto-fight button.
/// </summary>
public enum FunctionStatus
{
    FUNCTION_AUTOFIGHT = 6,
}
