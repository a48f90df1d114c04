/// <summary>
/// msgtype of the elder messages that OnElderMsg switches on, CMD.cs MSG_LOGIC2C_ELDER_* matched by the message
/// each case reads (POTENUPDATE 1, POTENLEVELUPRET 2, DBY_LEVELEXPUPDATE 3, EQUIP 4).
/// </summary>
public enum EMCMD_ELDER : byte
{
    ELDER_POTENUPDATE = 1,
    ELDER_LEVELEXPUPDATE = 2,
    ELDER_DBY_LEVELEXPUPDATE = 3,
    ELDER_EQUIP = 4,
}
