/// <summary>
/// msgtype the elder message classes pass to MSGS2C_ELDER, CMD.cs MSG_LOGIC2C_ELDER_* (as EMCMD_ELDER); s2c_Null is
/// the header-only read.
/// </summary>
public enum ELDERType : byte
{
    s2c_Null = 0,
    s2c_poten_refresh = 1,
    s2c_poten_levelupret = 2,
    s2c_dby_refresh = 3,
    s2c_Op_Eqp = 4,
}
