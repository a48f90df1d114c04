/// <summary>
/// msgtype of the mine messages (MSGS2C_MINE), CMD.cs MSG_LOGIC2C_MINE_*; s2c_Null is the header-only read.
/// </summary>
public enum MINEType : byte
{
    s2c_Null = 0,
    s2c_All = 1,
    s2c_Var = 2,
    s2c_Stage_Reach = 3,
    s2c_Reward = 4,
    s2c_Clear = 5,
}
