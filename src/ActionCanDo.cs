/// <summary>
/// Index of a "can do" entry (DataManager.CheckOneThingCanDo), as ThingCanDoType: the guild skill is red tip 5.
/// </summary>
public enum ActionCanDo
{
    TradeChuShi = 5,
}
