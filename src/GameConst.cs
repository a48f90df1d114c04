/// <summary>
/// Wire sizes of the game messages. Role names are 32-byte fields like the other name fields of
/// the message classes.
/// </summary>
public partial class GameConst
{
    public const int ACTORMAXNAME = 32;
    /// <summary>
    /// msgtype of the sit-down messages (CMD.cs MSG_LOGIC2C_SITDWON_VALUE, _TOTAL_TIME, _TO_DOUBLE_AREA,
    /// MSG_LOGIC2C_SITDOWN_ACTIVITYEND) and of the inlay result (MSG_LOGIC2C_INLAY_RESULT).
    /// </summary>
    public const byte MSGTYPE_SITDOWN_VALUE = 1;
    public const byte MSGTYPE_SITDOWN_TOTAL_TIME = 2;
    public const byte MSGTYPE_SITDOWN_TO_DOUBLE_AREA = 3;
    public const byte MSGTYPE_SITDOWN_ACTIVITYEND = 4;
    public const byte MSGTYPE_ASTGEM_INLAY = 1;
}
