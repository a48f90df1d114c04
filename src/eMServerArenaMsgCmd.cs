/// <summary>
/// msgtype of the cross-server arena requests (MSGC2S_MSERVERARENA_*, MSGC2S_MSERVERISLAND_*), CMD.cs
/// MSG_C2LOGIC_MSERVERARENA_* and MSG_C2LOGIC_MSERVERISLAND_*.
/// </summary>
public enum eMServerArenaMsgCmd : byte
{
    MServerArenaMsgCmd_Match = 1,
    MServerArenaMsgCmd_BuyCount = 2,
    MServerArenaMsgCmd_DayTargetList = 3,
    MServerArenaMsgCmd_DayTargetReward = 4,
    MServerArenaMsgCmd_HonorRewardList = 6,
    MServerArenaMsgCmd_GetHonorReward = 7,
    MServerArenaMsgCmd_WorldTop100List = 8,
    MServerArenaMsgCmd_WorldTop100Reward = 9,
    MServerArenaMsgCmd_CancelMatch = 10,
    MServerArenaMsgCmd_LeaveMServerArena = 11,
    eMServerArenaMsgCmd_IslandRankList = 12,
    eMServerArenaMsgCmd_GetExpBuff = 13,
}
