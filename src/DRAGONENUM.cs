/// <summary>
/// msgtype of the dragon messages (MSGS2C_DRAGON), CMD.cs MSG_LOGIC2C_DRAGON_*.
/// </summary>
public enum DRAGONENUM : byte
{
    UPGRADE = 1,
    UPGRADE_END = 2,
    FIGHT_VALUE_CHANGE = 3,
}
