/// <summary>
/// msgtype of the trade-boss messages (MSGS2C_FVE), CMD.cs MSG_LOGIC2C_FVE_*; s2c_Null is the header-only read.
/// </summary>
public enum FVEType : byte
{
    s2c_Null = 0,
    s2c_rankinfo = 1,
    s2c_roomplayerrank = 2,
    s2c_score = 3,
    s2c_fightresult = 4,
    s2c_getrewardresult = 5,
}
