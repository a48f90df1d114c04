/// <summary>
/// msgtype of the system-setting messages (MSGS2C_SYSSETTING), CMD.cs MSG_LOGIC2C_SYSSETTING_ESCAPE.
/// </summary>
public enum SystemSettingConst : byte
{
    S2CMSG_SYSSETTING_ESCAPE = 1,
}
