/// <summary>
/// Player attributes that are currencies, by their EMoneyList value.
/// </summary>
public enum EPlayerAttribute
{
    ECOIN_POKEDEX = EMoneyList.ECOIN_POKEDEX,
}
