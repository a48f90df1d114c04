/// <summary>
/// msgtype of the achievement requests, CMD.cs MSG_C2LOGIC_ACHIEVEMENT_CDKEY.
/// </summary>
public enum ACHIEVEMENT : byte
{
    ACHIEVEMENT_CDKEY = 2,
}
