/// <summary>
/// result of a family request (MSGS2C_FAMILY_CREATERESULT): 1 is success; the message starts at 0.
/// </summary>
public enum RESULT
{
    SUCCEED = 1,
}
