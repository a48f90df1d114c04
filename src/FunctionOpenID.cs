/// <summary>
/// Function-limit IDs the item tips check before an action: 8 the HP pool (as UITopLeft_New checks it),
/// 10 equipment strengthening (Btn_Forging), 26 gem inlay (UIEquipment's Btn_Inlay), 64 the wing system
/// (Btn_WingSystem); the auction's ID appears nowhere as a number and takes one no other caller uses.
/// </summary>
public enum FunctionOpenID
{
	hppool = 8,
	equip_improve = 10,
	equip_mass = 26,
	wingsystem = 64,
	auction = 117
}
