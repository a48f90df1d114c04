/// <summary>
/// Defines ride messages sent with STOCGID codes through MSGS2C_RIDES: feeding a soul returns its
/// id and current count, activating a skin returns its id, and a skin level-up returns level,
/// current points and skin id.
/// </summary>
public class MSGS2C_RIDES_FEED_SOUL : MSGS2C_RIDES
{
    [Member(0)]
    public uint nSoulID;
    [Member(1)]
    public int nCurCount;

    public MSGS2C_RIDES_FEED_SOUL() : base((byte)STOCGID.FEED_SOUL)
    {
        nSoulID = 0;
        nCurCount = 0;
    }
}

public class MSGS2C_RIDES_SKIN_ACTIVE : MSGS2C_RIDES
{
    [Member(0)]
    public uint nSkinID;

    public MSGS2C_RIDES_SKIN_ACTIVE() : base((byte)STOCGID.ACTIVE_SKIN)
    {
        nSkinID = 0;
    }
}

public class MSGS2C_RIDES_SKIN_LEVELUP : MSGS2C_RIDES
{
    [Member(0)]
    public uint nLevel;
    [Member(1)]
    public uint nCurPoint;
    [Member(2)]
    public uint nSkinID;

    public MSGS2C_RIDES_SKIN_LEVELUP() : base((byte)STOCGID.LEVELUP_SKIN)
    {
        nLevel = 0;
        nCurPoint = 0;
        nSkinID = 0;
    }
}
