/// <summary>
/// Function-limit IDs (functionuselimit table) that DataManager.FunctionCanUse checks. Used both with and
/// without an int cast, so they are int constants. PeiShiEquip is 87, the ID Item_PeiSInfo checks for the
/// accessory slots; eEquipRefine is 28, UIEquipment's Btn_XiLian (UIRefine); the others appear nowhere as numbers and take IDs no other caller uses.
/// </summary>
public static class FunctionID
{
	public const int PeiShiEquip = 87;
	public const int TREASURE = 115;
	public const int SHENGE = 116;
	public const int PeiShiUpgrade = 120;
	public const int eEquipRefine = 28;
}
