/// <summary>
/// Mall categories that UIMall shows with a model preview instead of the plain grid; the numbers are
/// those of EMallType (6 fashion/wing goods, shown through SetFashion; 7 ride goods).
/// </summary>
public enum MALL_TYPE
{
	MALL_TYPE_WING = 6,
	MALL_TYPE_RIDE = 7
}
