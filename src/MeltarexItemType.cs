/// <summary>
/// Goods types of the display records built for element runes (GoodsData.G_Type). An element rune
/// is a rune stone, GOODS_TYPE.GT_FUSHI (the windows that show it are UIYsFuShi_*).
/// </summary>
public enum MeltarexItemType
{
    ET_YS_RUNE = GOODS_TYPE.GT_FUSHI,
}
