/// <summary>
/// Declares an empty class with no fields, methods or behaviour.
/// </summary>
public class NetBuffer
{

}
