/// <summary>
/// State of the thousand-tower scene, set by the tower start message before the floor's scene loads: the floor
/// number, whether the scene animation plays, and whether the floor number is shown.
/// </summary>
public class ThousandSceneOperate
{
    public static int ThousandTowerFloor = 0;
    public static bool NeedPlaySceneAnimation = false;
    public static bool needshowFloor = false;
}
