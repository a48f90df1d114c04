/// <summary>
/// Fly states implicitly numbered 0 to 2, with NONE as the default.
/// </summary>
public enum FlySate
{
	NONE,
	IDLE,
	Run,
}
