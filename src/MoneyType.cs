/// <summary>
/// Currency types shown in the price bar (UIManager.SetCurrencys takes them as ints, as
/// SetDefaultCurrency's 51, 53, 52 are): gold, coupons and gems, the EMoneyList values.
/// </summary>
public static class MoneyType
{
    public const int Gold = (int)EMoneyList.EML_GOLD;
    public const int ProduceGem = (int)EMoneyList.EML_GEM;
    public const int Coupons = (int)EMoneyList.EML_COUPONS;
}
