/// <summary>
/// MonsterBase.NPCType values of quest targets. They share the numbers of Monster.ENMONSTERTYPE:
/// a talking NPC is looked up as monster type 1 (Player's room target), a gather NPC is type 3
/// (Building checks NPCType == 3 before gathering), and a monster to fight is type 0.
/// </summary>
public enum NpcType
{
    NPC_TYPE_MONSTER = 0,
    NPC_TYPE_NORMAL = 1,
    NPC_TYPE_COLLECT = 3,
}
