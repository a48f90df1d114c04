/// <summary>
/// AppConfig function switches (XMLAppConfig.FunctionCanUse): 17 is voice chat.
/// </summary>
public enum E_CfgFunctionSwitchType
{
    ECFUNC_VOICE = 17,
}
