/// <summary>
/// msgtype of the country requests, CMD.cs MSG_C2LOGIC_COUNTRY_GETVAR.
/// </summary>
public enum COUNTRY : byte
{
    COUNTRY_GETVAR = 19,
}
