/// <summary>
/// Kinds of other role: Unknow is the default 0, then Role 1 and Pet 2.
/// </summary>
public enum EOtherRoleType
{
	Unknow,
	Role,
	Pet
}
