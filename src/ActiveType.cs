/// <summary>
/// Activity IDs that ActiveManager treats specially. The arena's ID appears nowhere else in the
/// code; 5 is the arena's number in the currency list too (EMoneyList.EML_ARENACOUNT).
/// </summary>
public enum ActiveType
{
    Arena = 5,
}
