/// <summary>
/// Parts of the character table's default equipment (DataManager.GetChaModelID); they are the
/// equipment slots, so the wing is EQUIP_POS.EPOS_WINGS.
/// </summary>
public enum ChaPartType
{
    Wing = EQUIP_POS.EPOS_WINGS,
}
