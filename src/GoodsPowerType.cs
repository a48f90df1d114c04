/// <summary>
/// Goods power operations numbered 1 to 5, from Power_Upgrade through Power_Refine.
/// </summary>
public enum GoodsPowerType
{
	Power_Upgrade = 1,
	Power_Inlay,
	Power_Enchant,
	Power_Forging,
	Power_Refine,
}
