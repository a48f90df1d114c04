/// <summary>
/// msgtype of the arena-PVP requests (group 109), CMD.cs MSG_C2LOGIC_PVP_GETMAININFO and PVP_GETREWARD.
/// </summary>
public enum PVP : byte
{
    PVP_GETMAININFO = 1,
    PVP_GETREWARD = 2,
}
