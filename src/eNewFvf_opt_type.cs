/// <summary>
/// msgtype of the new family-war requests (MSGC2S_NEWFVF_*), CMD.cs MSG_C2LOGIC_NEWFVF_*.
/// </summary>
public enum eNewFvf_opt_type : byte
{
    eNewFvf_Appoint = 1,
    eNewFvf_SelectCamp = 2,
    eNewFvf_QuestFvfMap = 3,
    eNewFvf_GetQuestFvfInfo = 11,
    eNewFvf_BattleFvfMap = 12,
    eNewFvf_NowReward = 13,
}
