/// <summary>
/// Goods quality (GoodsData.Quality), which is also the EMyColor the name is drawn in: 5 orange;
/// platinum is the quality above red (6), 7.
/// </summary>
public enum GOODS_QUALITY
{
    GQ_ORANGE = 5,
    GQ_PLATINUM = 7,
}
