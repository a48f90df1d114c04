/// <summary>
/// msgtype of the family-war requests, CMD.cs MSG_C2LOGIC_FVF_*.
/// </summary>
public enum FVF : byte
{
    FVF_QUERYINFO = 1,
    FVF_QUERYMEMBERLIST = 2,
    FVF_APPOINT = 3,
    FVF_WORSHIP = 4,
    FVF_REWARDGIFT = 5,
    FVF_LEAVECOPY = 6,
    FVF_GOTOKINGCITY = 7,
    FVF_LEFTTIME = 8,
}
