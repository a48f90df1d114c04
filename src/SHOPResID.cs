/// <summary>
/// byType of the activity-shop base messages, CMD.cs MSG_LOGIC2C_ACTIVITYSHOP_OPEN/UPDATE (MSGPARAM 205/206).
/// </summary>
public enum SHOPResID : byte
{
    C_ACTIVITYSHOP_OPEN = 205,
    C_ACTIVITYSHOP_UPDATE = 206,
}
