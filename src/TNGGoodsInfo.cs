/// <summary>
/// Pairs a goods index with a required amount; both start at zero.
/// </summary>
public class TNGGoodsInfo
{
	public int GoodsIndex;
	public uint GoodsNum;

	public TNGGoodsInfo()
	{
		this.GoodsIndex = 0;
		this.GoodsNum = 0u;
	}
}
