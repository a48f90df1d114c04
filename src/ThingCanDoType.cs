/// <summary>
/// Index of a "can do" entry (DataManager.CheckOneThingCanDo), numbered as DataManager.GetSystemsRedTip numbers
/// the systems and as the literal calls use them (1 elder, 3 ride, 6 medal, 8 genie): elder 1, property points 4, knight 7.
/// </summary>
public enum ThingCanDoType
{
    ELDER_SYSTEM = 1,
    REFINEMENT = 4,
    KNIGHT_SYSTEM = 7,
}
