/// <summary>
/// byType of the team messages (MSGS2C_TEAM), CMD.cs MSG_LOGIC2C_USERONLINECOMMAND 1 to CHANGEONLINETYPE 15.
/// </summary>
public enum TalkCmdID : byte
{
    Cmd_UsrOnline = 1,
    Cmd_UsrOffline = 2,
    Cmd_QryTeamRecList = 3,
    Cmd_QesteTifAgreedOnTp = 4,
    Cmd_QesteTifAgreedLetMeIn = 5,
    Cmd_AddTeamMember = 6,
    Cmd_AddTeamMemberList = 7,
    Cmd_DeleteTeamMember = 8,
    Cmd_DeleteTeam = 9,
    Cmd_ChangeTeamLeader = 10,
    Cmd_UpdateTeamMemberInfo = 11,
    Cmd_TeamRecPublic = 12,
    Cmd_UpdateAutoAgreeJoin = 13,
    Cmd_UpdateTargetInfo = 14,
    Cmd_ChangeOnlineType = 15,
}
