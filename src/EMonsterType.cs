/// <summary>
/// Monster kinds (Monster.m_MonsterType) compared in BaseObject; Monster.ENMONSTERTYPE holds 0 to 6,
/// the chariot takes the next value.
/// </summary>
public enum EMonsterType
{
    EMONSTERTYPE_CHARIOT = 7,
}
