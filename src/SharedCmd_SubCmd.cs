/// <summary>
/// Main command of the logic-to-client messages (CMD.MSG_LOGIC2C).
/// </summary>
public enum SharedCmd_SubCmd : byte
{
    MSGLOGIC2C = 20,
}
