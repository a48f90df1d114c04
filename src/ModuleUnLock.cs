/// <summary>
/// Function-limit IDs of the skill window's tabs, passed to DataManager.FunctionCanUse without a cast.
/// 1030 is the ID UIYsSkill itself checks for the elemental skills; the talent tab's ID appears nowhere
/// as a number and takes one no other caller uses.
/// </summary>
public static class ModuleUnLock
{
	public const int Model_Talent = 119;
	public const int Model_ElementalSkill = 1030;
}
