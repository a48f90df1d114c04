/// <summary>
/// msgtype of the social requests, CMD.cs MSG_C2LOGIC_SOCIAL_MOD.
/// </summary>
public enum SOCIAL : byte
{
    SOCIAL_MOD = 1,
}
