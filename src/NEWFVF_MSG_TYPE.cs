/// <summary>
/// msgtype of the trade-war messages (MSGS2C_NEWFVF), CMD.cs MSG_LOGIC2C_NEWFVF_*, matched by the message
/// class each case of OnGCZMsg reads (ALLINFO 1, BIDRANKLIST 2, ... BEGINTIP 14).
/// </summary>
public enum NEWFVF_MSG_TYPE : byte
{
    NEWFVF_BASE_INFO = 1,
    NEWFVF_BID_INFO = 2,
    NEWFVF_UPDATE_TYPE_OFFICAL = 3,
    NEWFVF_CAMP_INFO = 4,
    NEWFVF_BUFF_INFO = 5,
    NEWFVF_GUILD_INFO = 6,
    NEWFVF_KILLINFO = 7,
    NEWFVF_SCOREINFO = 8,
    NEWFVF_END = 9,
    NEWFVF_CLOSE_CAMP = 10,
    NEWFVF_LEAGUEINFO = 11,
    NEWFVF_UPDATE_COND_REWARD = 12,
    NEWFVF_REWARD_SELECT = 13,
    NEWFVF_BEGINTIP = 14,
}
