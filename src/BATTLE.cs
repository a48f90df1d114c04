/// <summary>
/// msgtype of the battle and PVP match requests (group 86), CMD.cs MSG_C2LOGIC_BATTLE_* and PVP_*.
/// </summary>
public enum BATTLE : byte
{
    BATTLE_BEGINMATCH = 1,
    BATTLE_CANCELMATCH = 2,
    BATTLE_ENTERSTART = 3,
    BATTLE_PVP_BEGINMATCH = 4,
    BATTLE_PVP_CANCELMATCH = 5,
    BATTLE_PVP_ENTERSTART = 6,
}
