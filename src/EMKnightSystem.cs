/// <summary>
/// msgtype of the knight messages (MSGS2C_KNIGHT), CMD.cs MSG_LOGIC2C_KNIGHT_ACTIVATION.
/// </summary>
public enum EMKnightSystem : byte
{
    KNIGHT_ACTIVATION = 1,
}
