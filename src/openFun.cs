/// <summary>
/// Function-limit IDs (DataManager.FunctionCanUse) of the automatic jobs: auto-devour feeds the
/// genie, so it opens with the genie window (9, the ID UIBottom_new checks for Btn_Pet).
/// </summary>
public enum openFun
{
    OF_AUTOPET = 9,
}
