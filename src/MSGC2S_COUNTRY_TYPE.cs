/// <summary>
/// msgtype of the country messages (MSGS2C_COUNTRY) that OnActiveCountry switches on: the variable reply, CMD.cs
/// MSG_LOGIC2C_COUNTRY_GETVAR (MSGS2C_COUNTRY_GETVAR passes 16).
/// </summary>
public enum MSGC2S_COUNTRY_TYPE
{
    COUNTRY_GETVAR = 16,
}
