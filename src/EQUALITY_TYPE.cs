/// <summary>
/// Item, pet and skill quality grades (Helper's quality frames and names). White is 0, which is why
/// GetQualityNameString names it by "case 0"; the colours then rise green (LUOLUO, 绿), blue, purple,
/// gold, red, and SUPER is the sixth step that Item_RefinePro checks as quality 6.
/// </summary>
public enum EQUALITY_TYPE
{
    QUALITY_BAI = 0,
    QUALITY_LUOLUO = 1,
    QUALITY_LAN = 2,
    QUALITY_ZI = 3,
    QUALITY_JIN = 4,
    QUALITY_RED = 5,
    QUALITY_SUPER = 6,
}
