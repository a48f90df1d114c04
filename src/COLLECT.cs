/// <summary>
/// msgtype of the collect requests, CMD.cs MSG_C2LOGIC_COLLECT_GETREWARD.
/// </summary>
public enum COLLECT : byte
{
    COLLECT_GETREWARD = 1,
}
