/// <summary>
/// cType of the PK data messages that OnPAData switches on, CMD.cs MSG_LOGIC2C_PKDATA_* (same values as OPERATES_RESULT_c).
/// </summary>
public enum EPlayerAttributeDataType : byte
{
    EPADT_PKSTATE = 1,
    EPADT_PKVALUE = 3,
    EPADT_HONOR = 4,
    EPADT_ADDTEMPKILLER = 8,
}
