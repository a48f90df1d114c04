/// <summary>
/// Currency types as GameCurrency keys them (the EMoneyList values).
/// </summary>
public enum EnumCurrencyType
{
    Gold = EMoneyList.EML_GOLD,
    Gem = EMoneyList.EML_GEM,
}
