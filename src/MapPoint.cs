/// <summary>
/// Minimap markers. MapPointType is MiniPosInfo.type, drawn by UITopRight_Map: 3 is the teammate
/// marker (player_minimap).
/// </summary>
public static class MapPoint
{
    public enum MapPointType
    {
        TEAMER = 3,
    }
}
