/// <summary>
/// nType of the screen-effect message (MSGS2C_WINDOWSEFFECT). UIManager.ShowEffect gives type 2 the black screen,
/// so BALCK is 2; the source has no numbers for the others: red 1, white 3, slow motion 4.
/// </summary>
public enum WINDOWSEFFECT_TYPE
{
    WINDOWSEFFECT_RED = 1,
    WINDOWSEFFECT_BALCK = 2,
    WINDOWSEFFECT_WHITE = 3,
    WINDOWSEFFECT_SLOW = 4,
}
