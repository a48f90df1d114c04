/// <summary>
/// Time limit kind of a compose (MyCompose.TimeType); 0 is none, so a relative limit is 1.
/// </summary>
public enum TIME_TYPE
{
    TIME_RELATIVE = 1,
}
