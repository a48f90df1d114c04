/// <summary>
/// What UIBatchGoods does with the chosen count: use the goods, split the stack (TrySpitGoods), or buy.
/// UIManager.ShowBatch passes BatchType values here, so BatchType.use is UseGood and BatchType.decompose is TrowGood.
/// </summary>
public enum EGoodDisposeType
{
	UseGood = 1,
	TrowGood = 2,
	BuyGood = 3
}
