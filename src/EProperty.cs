/// <summary>
/// Player fight property ids (Player.GetPlayerFightProperty) the elder fight check compares: the mean
/// of 11 and 12 is the attack and 13 the defence, as ElderConfig.IsReachCommandFightPro reads them.
/// </summary>
public enum EProperty
{
    EPS_PATK = 11,
    EPS_MATK = 12,
    EPS_DEF = 13,
}
