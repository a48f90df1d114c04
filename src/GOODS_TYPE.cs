/// <summary>
/// Goods categories run 0 to 9, GT_MAXTYPE equals their count of 10, and GT_UNKNOWN follows at 11.
/// </summary>
public enum GOODS_TYPE
{
    GT_USELESS = 0,
    GT_CONSUMABLE = 1,
    GT_EQUIPMENT = 2,
    GT_MATERIAL = 3,
    GT_QUEST = 4,
    GT_MOLING = 5,
    GT_Therion = 6,
    GT_ORNAMENT = 7,
    GT_MOYING = 8,
    GT_FUSHI = 9,
    GT_MAXTYPE = 10,
    GT_UNKNOWN = 11
}
