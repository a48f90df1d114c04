/// <summary>
/// Currency type numbers (those of EMoneyList and GameCurrency's currency table), as int constants since
/// GameCurrency.GetCurrencyGoodsIndex takes them without a cast: 52 gems (Cash is the paid currency, the
/// gems), and the three demon-spirit currencies 12 to 14 (EML_MOLING1-3) that a demon-spirit recipe costs.
/// </summary>
public static class CurrencyType
{
	public const int Gem = 52;
	public const int Cash = 52;
	public const int shihun = 12;
	public const int zhiyuan = 13;
	public const int rage = 14;
}
