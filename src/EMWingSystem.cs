/// <summary>
/// msgtype of the wing messages that OnWingMsg switches on, CMD.cs MSG_LOGIC2C_WING_*.
/// </summary>
public enum EMWingSystem : byte
{
    WING_COMPOSE_RESULT = 1,
    WING_EVOLUTION_RESULT = 2,
    WING_LEVELUP = 3,
    WING_FEED_SOUL = 4,
    WING_JINGLIAN = 5,
    WING_JIHUO = 6,
}
