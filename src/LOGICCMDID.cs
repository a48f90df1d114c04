/// <summary>
/// msgtype of the target-info messages (MSGS2C_TARGET_INFO), as OnCheckInfo switches on them: PLAYER_INFO 1 and
/// TIREDCHANGED 4 from CMD.cs, the fight-power reply 2 and the total fight power 3 from the handler each case calls.
/// </summary>
public enum LOGICCMDID : byte
{
    C_VIEWPLAYER = 1,
    C_VIEWFIGHTPOWER = 2,
    C_VIEWALLFIGHTPOWER = 3,
    C_VIEWTIRED = 4,
}
