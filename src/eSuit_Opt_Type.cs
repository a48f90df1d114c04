/// <summary>
/// msgtype of the suit requests (MSGC2S_SUIT_*), CMD.cs MSG_C2LOGIC_SUIT_*.
/// </summary>
public enum eSuit_Opt_Type : byte
{
    eSuit_Opt_Type_Recast = 1,
}
