/// <summary>
/// msgtype of the talent messages (MSGS2C_NG) that OnTalnetMsg switches on, CMD.cs MSG_LOGIC2C_NG_*.
/// </summary>
public enum EMNGMSGType : byte
{
    NG_POINT = 1,
    NG_ADD_POINT = 2,
    NG_RESET = 3,
}
