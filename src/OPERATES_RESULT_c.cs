/// <summary>
/// cType of the PK data messages the PKMessage classes pass, CMD.cs MSG_LOGIC2C_PKDATA_*.
/// </summary>
public enum OPERATES_RESULT_c : byte
{
    PKDATA_SETPKSTATE = 1,
    PKDATA_SETPKVALUE = 3,
    PKDATA_SETHONOR = 4,
    GC2S_PVP_ADDTEMPKILLER = 8,
}
