/// <summary>
/// msgtype of the goods-reduce requests, CMD.cs MSG_C2LOGIC_REDUCE_BEGIN.
/// </summary>
public enum REDUCE : byte
{
    REDUCE_BEGIN = 2,
}
