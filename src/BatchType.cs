/// <summary>
/// What UIManager.ShowBatch asks UIBatchGoods to do with the chosen count: the EGoodDisposeType values.
/// </summary>
public enum BatchType
{
    use = EGoodDisposeType.UseGood,
    decompose = EGoodDisposeType.TrowGood,
}
