/// <summary>
/// AppConfig function switches (XMLAppConfig.FunctionCanUse): 2 recharge (UIRecharge, UIVip), 45 the
/// guest-account user centre (Item_Recharge checks it with the same guest condition).
/// </summary>
public enum FUNCTION_ID
{
    RECHARGE = 2,
    USER_CENTER = 45,
}
