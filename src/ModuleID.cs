/// <summary>
/// IDs of AppConfig's function switches (XMLAppConfig.FunctionCanUse). The ZhengGang money switch
/// appears nowhere else as a number; 48 is free (the code uses 2, 17-25, 30, 39, 40, 45 and 47).
/// </summary>
public enum ModuleID
{
    ModuleZhengGangMoney = 48,
}
