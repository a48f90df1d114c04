/// <summary>
/// Logging switches read before each Debug call. BaseData sets them from BaseConfig's Log value
/// (0 off, 1 errors only, 2 everything); until then errors are on and ordinary logs off.
/// </summary>
public class LOG
{
    public static bool Log = false;

    public static bool LogError = true;
}
