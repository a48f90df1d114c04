/// <summary>
/// msgtype of the seal-exchange messages (MSGS2C_SEALEXCHANGE), CMD.cs MSG_LOGIC2C_SEALEXCHANGE_RESULT.
/// </summary>
public enum MSG2C_SEALEXCHANGE_TYPE
{
    MSG2C_SEALEXCHANGE_RESULT = 1,
}
