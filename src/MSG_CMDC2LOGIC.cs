/// <summary>
/// Base sub-command of the client-to-logic messages (CMD.MSG_C2LOGIC_BASEMSG).
/// </summary>
public enum MSG_CMDC2LOGIC : byte
{
    _MSG_CMDC2LOGIC_BASEMSG = 1,
}
