/// <summary>
/// msgtype of the stigmata messages (MSGS2C_STIGMATA), the base(...) value of the message each case of OnShengHenMsg reads.
/// </summary>
public enum SHENGHEN
{
    SC_S2C_STIGMATA_LEVELEXP = 1,
    SC_S2C_STIGMATA_STOREHP = 2,
    SC_S2C_STIGMATA_STAREXP = 3,
    SC_S2C_STIGMATA_SKILLUP = 4,
    SC_S2C_STIGMATA_LEVELUP_RETURN = 5,
    SC_S2C_STIGMATA_STAR_RETURN = 6,
}
