/// <summary>
/// Windows a jump link returns to afterwards (GoWayInfo.GoWay's lastID is a UI_ID_NAME).
/// </summary>
public static class GoWayWinType_W
{
    public const int Trade_W = (int)UI_ID_NAME.UITrade;
}
