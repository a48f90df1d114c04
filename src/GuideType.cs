/// <summary>
/// Guide modes with Force as 1 and NoneForce as 2, so zero is no member.
/// </summary>
public enum GuideType
{
	Force = 1,
	NoneForce = 2
};
