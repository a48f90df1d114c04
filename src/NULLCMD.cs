/// <summary>
/// CMD_NULL and RELATION_USERCMD of CMD.cs.
/// </summary>
public enum NULLCMD : byte
{
    SERVER_CMD = 0,
    RELATIONUSERCMD = 21,
}
