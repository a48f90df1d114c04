/// <summary>
/// msgtype of the month-sign messages, group 49: the requests (CMD.cs MSG_C2LOGIC_MONTHSIGN_GETINFO 3, DO 4,
/// GETEXTRAREWARD 5) and the replies OnMonthSignMsg switches on (MSG_LOGIC2C_MONTHSIGN_GETINFO 3, DONE 4,
/// GETEXTRAREWARD 5, CLEAR 6).
/// </summary>
public enum SIGN : byte
{
    SIGN_GETINFO = 3,
    SIGN_DOSIGN = 4,
    SIGN_GETEXTRAREWARD = 5,
    SC_MONTHSIGN_GETINFO = 3,
    SC_MONTHSIGN_DONE = 4,
    SC_MONTHSIGN_GETEXTRAREWARD = 5,
    SC_MONTHSIGN_CLEARSIGN = 6,
}
