/// <summary>
/// UI show modes that start at 1, so the zero default is no member.
/// </summary>
public enum EUIShowType
{
	TopLayer = 1,
	OnlyThis = 2,
}
