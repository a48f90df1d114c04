/// <summary>
/// AppConfig switch ids (XMLAppConfig.FunctionCanUse). The source gives no numbers for these two: they take ids no
/// other caller uses.
/// </summary>
public enum SystemOpenId
{
    SId_FBThumbsUpReward = 43,
    SId_AppStoreEvaluateReward = 44,
}
