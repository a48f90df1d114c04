/// <summary>
/// Index of the daily vitality chests (the stage a MSGS2C_MISC_VITALITY_REWARD names), in the order of the
/// vitality they need. The source gives no numbers: the chests are numbered from 1.
/// </summary>
public enum MSG2C_VITALITYSTAGE_TYPE
{
    DAILY30 = 1,
    DAILY60 = 2,
    DAYLIY90 = 3,
    DAILY115 = 4,
    DAILY150 = 5,
}
