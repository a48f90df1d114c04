/// <summary>
/// Seal msgtype (CMD.MSG_LOGIC2C_SEAL_*; ACTIVATE is its LEVELUP).
/// </summary>
public enum eSEAL : byte
{
    ACTIVATE = 1,
    USE = 2,
    INFO = 3,
}
