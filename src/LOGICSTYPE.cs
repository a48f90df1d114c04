/// <summary>
/// Logic-to-client params of some message families (CMD.MSG_LOGIC2C_ELDER, _FVE, _LEAGUE_WAR, _MINE, _MSERVERARENA, _ORNAMENT).
/// </summary>
public enum LOGICSTYPE : byte
{
    LogicSType_FVE = 93,
    LogicSType_ELDER = 113,
    LogicSType_MServerArena = 123,
    LogicSType_MINE = 124,
    LogicSType_ORNAMENT = 125,
    LogicSType_LeagueWAR = 128,
}
