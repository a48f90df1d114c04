/// <summary>
/// Scene kinds, implicitly numbered from 0, with Unknow as the default.
/// </summary>
public enum ESceneType
{
	Unknow,
	Loading,
	Start,
	Fight,
}
