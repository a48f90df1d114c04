/// <summary>
/// msgtype of the knight requests, CMD.cs MSG_C2LOGIC_KNIGHT_ACTIVATION.
/// </summary>
public enum KNIGHT : byte
{
    KNIGHT_ACTIVATION = 1,
}
