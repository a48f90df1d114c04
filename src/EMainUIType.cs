/// <summary>
/// Kinds of main UI panel: Unknow is 0 and UIShengwu is 6.
/// </summary>
public enum EMainUIType
{
	Unknow,
	UIRoleProperty,
	UIFashion,
	UIRide,
	UIMedel,
	UIShengHen,
	UIShengwu
}
