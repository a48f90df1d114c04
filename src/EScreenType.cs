/// <summary>
/// Screen aspect ratios as width by height, with Unkonw as the zero default.
/// </summary>
public enum EScreenType
{
    Unkonw,
    WxH_3x2,
    WxH_4x3,
    WxH_16x9,
    WxH_16x10
}
