/// <summary>
/// Currency types of the quest rewards (QuestManager's PayType icons). They are CurrencyInfo types,
/// the same numbers as EMoneyList: exp, gold, lilian, the family contribution paid for family
/// quests, and the mint money.
/// </summary>
public enum ECurrency
{
    lilian = EMoneyList.EML_LILIAN,
    money = EMoneyList.EML_MINT,
    tradePoint = EMoneyList.EML_FAMILYCONT,
    gold = EMoneyList.EML_GOLD,
    expPercent = EMoneyList.EML_EXP,
}
