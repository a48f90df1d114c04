/// <summary>
/// Map UI kinds with NONE as the zero default, followed by CurMap and WorldMap.
/// </summary>
public enum EUIMapType
{
	NONE,
	CurMap,
	WorldMap,
}
