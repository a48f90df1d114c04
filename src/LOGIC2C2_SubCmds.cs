/// <summary>
/// Main command of the client-to-logic messages (CMD.MSG_C2LOGIC).
/// </summary>
public enum LOGIC2C2_SubCmds : byte
{
    MSGC2LOGIC = 21,
}
