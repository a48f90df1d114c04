/// <summary>
/// msgtype of the suit messages (MSGS2C_SUIT), CMD.cs MSG_LOGIC2C_SUIT_RECAST.
/// </summary>
public enum SUIT_MESSAGE
{
    SUITRECASTRIG = 1,
}
