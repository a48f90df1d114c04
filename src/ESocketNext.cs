/// <summary>
/// Socket follow-up values, implicitly numbered from 0, with NULL as the default.
/// </summary>
public enum ESocketNext
{
	NULL,
	_Login,
	_Resiter,
	
}
