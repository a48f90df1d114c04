/// <summary>
/// Show room kinds: ESHOW_NULL is 0, and the rest take consecutive hex values from 0x3e9.
/// </summary>
public enum EShowRoomType
{
    ESHOW_NULL = 0,
    ESHOW_LEFTTYPE1 = 0x3e9,
    ESHOW_LEFTTYPE2 = 0x3ea,
    ESHOWL_ELDER = 0x3eb
}
