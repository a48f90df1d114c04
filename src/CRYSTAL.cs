/// <summary>
/// msgtype of the crystal-war messages (MSGS2C_CRYSTAL) that OnCrystalWarMsg switches on, the base(...) value of
/// the message each case reads (SYNC_CRYSTALSTATUS 1, SYNC_TEAMSTATUS 2, USE_CANNON 3, LEAVE_CRYSTAL 4,
/// SYNC_ALLCRYSTALSTATUS 5, SYNC_CANNONSTATUS 6).
/// </summary>
public enum CRYSTAL
{
    SC_CRYSTAL_SYNC_CRYSTALSTATUS = 1,
    SC_CRYSTAL_SYNC_TEAMSTATUS = 2,
    SC_CRYSTAL_USE_CANNON = 3,
    SC_CRYSTAL_LEAVE_CRYSTAL = 4,
    SC_CRYSTAL_REFRESH_ALLCRYSTAL = 5,
    SC_CRYSTAL_SYNC_CANNONSTATUS = 6,
}
