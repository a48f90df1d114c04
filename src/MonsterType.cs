/// <summary>
/// Monster kinds (Monster.m_MonsterType) as Monster.ENMONSTERTYPE numbers them: 0 an attackable
/// monster, 1 a function NPC.
/// </summary>
public enum MonsterType
{
    MTYPE_COMMON = 0,
    MONSTER_TYPE_NPC = 1,
}
