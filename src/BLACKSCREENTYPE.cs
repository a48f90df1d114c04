/// <summary>
/// UIBlackScreen.ShowBlack types: 1 fades in, 2 fades out, any other holds the screen black; the
/// effect's black screen holds it, 3.
/// </summary>
public enum BLACKSCREENTYPE
{
    BS_XIONG = 3,
}
