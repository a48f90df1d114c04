/// <summary>
/// msgtype of the league-war messages (MSGS2C_LEAGUE_WAR), CMD.cs MSG_LOGIC2C_LEAGUE_WAR_*; s2c_Null is the header-only read.
/// </summary>
public enum LEAGUE_WARType : byte
{
    s2c_Null = 0,
    s2c_screen = 1,
    s2c_Operate = 2,
    s2c_SynList = 3,
    s2c_MessageOperate = 5,
    s2c_SynMessage = 6,
    s2c_UpdateList = 7,
    s2c_FightList = 8,
    s2c_KillRank = 9,
    s2c_StateNpc = 10,
    s2c_UseSkill = 11,
    s2c_Time = 12,
    s2c_copyroomresult = 13,
    s2c_WaitTime = 14,
}
