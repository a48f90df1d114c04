/// <summary>
/// msgtype of the room-statistics messages (MSGS2C_ROOMSTATIS), CMD.cs MSG_LOGIC2C_ROOMSTATIS_* and BLOOD_DROPSTAT.
/// </summary>
public enum OPERATEENUM : byte
{
    DETAIL = 1,
    REWARD = 2,
    SELECT = 3,
    BLOOD_DROPSTAT = 4,
}
