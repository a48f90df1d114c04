/// <summary>
/// msgtype of the treasure-hunt requests (MSGC2S_TREASURE_*), CMD.cs MSG_C2LOGIC_TREASURE_*.
/// </summary>
public enum eTreasure_opt_type : byte
{
    eTreasure_Opt_Type_Refresh = 1,
    eTreasure_Opt_Type_Start = 2,
    eTreasure_Opt_Type_GetReward = 3,
}
