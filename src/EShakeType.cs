/// <summary>
/// Shake axes, with NONE as the zero default and one value per axis.
/// </summary>
public enum EShakeType
{
	NONE,
	SHAKE_X,
	SHAKE_Y,
	SHAKE_Z,
}
