/// <summary>
/// Charm msgtype (CMD.MSG_LOGIC2C_CHARM_THUMB_UP_RETURN, _PLACE_FLOWERS_RETURN).
/// </summary>
public enum eCHARM : byte
{
    THUMB_UP = 1,
    PLACE_FLOWERS = 2,
}
