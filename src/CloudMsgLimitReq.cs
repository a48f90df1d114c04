/// <summary>
/// 云端数据请求
/// </summary>
public class CloudMsgLimitReq
{
    /// <summary>
    /// 拉取的频道类型
    /// </summary>
    public string source;

    /// <summary>
    /// 云端消息id，第一次为0
    /// </summary>
    public int id;

    /// <summary>
    /// 查询起始位置,0为从最新消息获取
    /// </summary>
    public int index;

    /// <summary>
    /// 获取消息条数，最大200
    /// </summary>
    public int limit;
}
