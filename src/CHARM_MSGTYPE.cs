/// <summary>
/// msgtype of the charm messages that OnCharmValueMSG switches on, CMD.cs MSG_LOGIC2C_CHARM_THUMB_UP_RETURN and
/// PLACE_FLOWERS_RETURN (as eCHARM).
/// </summary>
public enum CHARM_MSGTYPE : byte
{
    GOODCOUNT = 1,
    STORE = 2,
}
