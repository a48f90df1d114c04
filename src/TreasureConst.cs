/// <summary>
/// msgtype of the treasure messages (MSGS2C_TREASURE), CMD.cs MSG_LOGIC2C_TREASURE_*.
/// </summary>
public enum TreasureConst : byte
{
    S2C_TREASURE_LIST = 1,
    S2C_REWARDSTATE = 2,
    S2C_CURRENTPOS = 3,
}
