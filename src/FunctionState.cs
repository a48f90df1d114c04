/// <summary>
/// AppConfig function switches (XMLAppConfig.FunctionCanUse): 2 is recharge (UIRecharge, UIVip).
/// </summary>
public enum FunctionState
{
    STATE_RECHARGE_UNLOCK = 2,
}
