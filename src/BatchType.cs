/// <summary>
/// What UIManager.ShowBatch asks UIBatchGoods to do with the chosen count: the EGoodDisposeType values.
/// </summary>
public enum BatchType
{
    use = (int)EGoodDisposeType.UseGood,
    decompose = (int)EGoodDisposeType.TrowGood,
}
