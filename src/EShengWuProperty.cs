/// <summary>
/// Relic (圣物) property types whose values are stored in tenths and shown as a percentage; the ids are
/// the ones UISwHL.IsFloatByType and DataManager.IsFloatByType list, in the same order.
/// </summary>
public enum EShengWuProperty
{
	ESWP_TJXX = 6508,
	ESWP_BSGL = 6510,
	ESWP_SHGL = 6511,
	ESWP_TKSH = 6513,
	ESWP_TKSH2 = 6514,
	ESWP_TKSH3 = 6515,
	ESWP_CHSH = 6516,
	ESWP_CHXX = 6517,
	ESWP_YSZJ = 6518,
	ESWP_PFYC = 6519,
	ESWP_JNFT = 6520,
	ESWP_YSGLSC = 6521,
	ESWP_YSWFSH = 6522,
	ESWP_YSMFSH = 6523,
	ESWP_YSBHJD = 6524
}
