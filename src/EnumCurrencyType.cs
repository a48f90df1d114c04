/// <summary>
/// Currency types as GameCurrency keys them (the EMoneyList values).
/// </summary>
public enum EnumCurrencyType
{
    Gold = (int)EMoneyList.EML_GOLD,
    Gem = (int)EMoneyList.EML_GEM,
}
