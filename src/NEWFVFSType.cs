/// <summary>
/// msgtype the trade-war message classes pass to MSGS2C_NEWFVF, CMD.cs MSG_LOGIC2C_NEWFVF_* (same values as NEWFVF_MSG_TYPE).
/// </summary>
public enum NEWFVFSType : byte
{
    s2c_Notify_MapBuffInfo = 5,
    s2c_Notify_SrongHoldInfo = 6,
    s2c_Notify_FamilyRankList = 8,
    s2c_Notify_Result = 9,
    s2c_Notify_SelectCampResult = 10,
    s2c_UpdateLeagueInfo = 11,
    s2c_UpdateCondReward = 12,
    s2c_BeginTip = 14,
}
