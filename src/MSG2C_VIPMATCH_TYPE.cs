/// <summary>
/// msgtype of the VIP messages (MSGS2C_VIPMATCH): the value update, CMD.cs MSG_LOGIC2C_VIP_UPDATEVALUE 1, and
/// the due-time update, which MSGS2C_VIP_UPDATEDUETIME passes as 2.
/// </summary>
public enum MSG2C_VIPMATCH_TYPE
{
    MSG2C_VIP_EXP = 1,
    MSG2C_VIP_DUETIME = 2,
}
