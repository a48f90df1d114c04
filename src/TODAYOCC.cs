/// <summary>
/// Occupation ids (Player.byOccupation), as EOCCUPATION: the mage is 3.
/// </summary>
public enum TODAYOCC
{
    TY_MAGESOLDIER = EOCCUPATION.OC_MAGE,
}
