/// <summary>
/// nType of MSGC2S_MOLING_EQUIP: put a moling on or take it off. Equip is 0, the value the rune
/// equip request (MSGC2S_RUNE_EQUIP, the same message shape) leaves in nType.
/// </summary>
public enum molingStatus
{
    Equiped = 0,
    Unequiped = 1,
}
