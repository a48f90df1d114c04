/// <summary>
/// msgtype of the building requests, CMD.cs MSG_C2LOGIC_BUILDING_* and RIDEBUILDING_*.
/// </summary>
public enum BUILDING : byte
{
    BUILDING_MOUNT = 1,
    BUILDING_DISMOUNT = 2,
    BUILDING_SKILL = 3,
    BUILDING_MOVE = 4,
    BUILDING_MOVESTART = 5,
    BUILDING_MOVESTOP = 6,
    BUILDING_CLICKCMD = 7,
}
