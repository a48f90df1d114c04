/// <summary>
/// Goods colour (quality) filter of the decompose screens: -1 all colours, otherwise the goods quality
/// (4 purple, 5 gold, 6 bright gold), the same numbers UITradeDepot.GetStageQuality names with the same texts.
/// </summary>
public enum GOODS_COLOR_TYPE
{
	GCT_NULL = -1,
	GCT_PURPLE = 4,
	GCT_GOLD = 5,
	GCT_BGOLD = 6
}
