/// <summary>
/// List kind of UIRideJP.Show: 1 mount souls, 2 Genie souls (its comment: 坐骑1 幻兽2).
/// </summary>
public enum ERideJPLogicType
{
    Type_Genie = 2,
}
