/// <summary>
/// Requirement types of an elder fight (ElderFightInfo.GetMyValueWithType): 1 attack, 2 defence, as
/// ElderConfig.IsReachCommandFightPro reads them.
/// </summary>
public enum EProType
{
    ProType_Atk = 1,
    ProType_Def = 2,
}
