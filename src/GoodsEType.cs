/// <summary>
/// Goods operation kinds, with NULL as zero and Inherit_Upgrade as 1.
/// </summary>
public enum GoodsEType
{
	NULL,
	Inherit_Upgrade,
}
