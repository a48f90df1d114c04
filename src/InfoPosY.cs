/// <summary>
/// A vertical position paired with a flag that marks whether it is in use.
/// </summary>
public struct InfoPosY
{
    public float y;
    public bool used;
}
