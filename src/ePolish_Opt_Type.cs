/// <summary>
/// msgtype of the polish requests (MSGC2S_POLISH_*), CMD.cs MSG_C2LOGIC_POLISH_DRILL and _POS.
/// </summary>
public enum ePolish_Opt_Type : byte
{
    eDrill = 1,
    ePolish = 2,
}
