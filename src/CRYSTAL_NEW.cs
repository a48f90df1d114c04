/// <summary>
/// msgtype of the later crystal-war messages, the base(...) value of MSGS2C_CRYSTAL_KILLRANKLIST (11) and
/// MSGS2C_CRYSTAL_RESULT (12).
/// </summary>
public enum CRYSTAL_NEW
{
    SC_CRYSTAL_KILLRANKLIST = 11,
    SC_CRYSTAL_RESULT = 12,
}
