/// <summary>
/// Bits of a chat sender's bGM flag (ChatInfo.bGM); each set bit adds its own tag to the line.
/// </summary>
[System.Flags]
public enum EGMBit
{
    EGMB_Admin = 1,
    EGMB_FindExId = 2,
    EGMB_ThirdParty = 4,
}
