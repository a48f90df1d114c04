/// <summary>
/// Function-limit IDs of the bag window's sub-menus: the accessory (配饰) tab is 87, the ID Item_PeiSInfo checks.
/// </summary>
public enum ESubMenuType
{
	ESMT_PEISHI = 87
}
