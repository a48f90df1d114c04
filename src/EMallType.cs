/// <summary>
/// Mall tab kinds start at 1, so none is 0 and MallType_VIP is 8.
/// </summary>
public enum EMallType
{
	MallType_Hot = 1,
	MallType_XianShi,
	MallType_XiaoHao,
	MallType_BaoShi,
	MallType_BangJing,
	MallType_ShiZhuang,
	MallType_ZuoQi,
	MallType_VIP
}
