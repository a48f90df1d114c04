/// <summary>
/// Lottery kinds valued 0, 1, 2 and 4, leaving 3 unassigned.
/// </summary>
public enum LotteryType
{
    NULL_LOTTERY = 0,
    EQUIP_LOTTERY = 1,
    TOTEM_LOTTERY = 2,
    XBLOG_LOTTERY = 4
}
