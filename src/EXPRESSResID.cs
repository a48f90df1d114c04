/// <summary>
/// msgtype of the escort messages (MSGS2C_EXPRESS), CMD.cs MSG_LOGIC2C_EXPRESS_* (the robbery-CD update is 6).
/// </summary>
public enum EXPRESSResID : byte
{
    EXPRESS_LIST = 1,
    EXPRESS_SELF_INFO = 2,
    EXPRESS_SPEEDUP = 3,
    EXPRESS_ADD_FIGHT_RESULT = 4,
    EXPRESS_END = 5,
    EXPRESS_CLEAR_ROBBERY_CD = 6,
    EXPRESS_ROBBERY_PROC = 7,
    EXPRESS_GETPLAYERINFO = 8,
}
