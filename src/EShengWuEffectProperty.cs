/// <summary>
/// Relic (圣物) level stats read by UIShengwu: the same property ids UISwQH reads by number
/// (6503 hp, 6501 attack, 6502 defence).
/// </summary>
public enum EShengWuEffectProperty
{
    ESWEP_ATK = 6501,
    ESWEP_DEF = 6502,
    ESWEP_HP = 6503,
}
