/// <summary>
/// msgtype of the dragon messages that OnDragonMsg switches on, CMD.cs MSG_LOGIC2C_DRAGON_* (as DRAGONENUM).
/// </summary>
public enum DragonChildType : byte
{
    DCT_DRAGONSTART = 1,
    DCT_DRAGONEND = 2,
    DCT_UPDATEDRAGONVALUE = 3,
}
