/// <summary>
/// Base sub-command of the logic-to-client messages (CMD.MSG_LOGIC2C_BASEMSG).
/// </summary>
public enum MSG_CMDLOGIC2C : byte
{
    _MSG_CMDLOGIC2C_BASEMSG = 1,
}
