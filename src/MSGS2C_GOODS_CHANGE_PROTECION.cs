#region 物品保护时间变化通知
/*!
* 服务器开启或关闭物品的保护时间后，通知客户端改变物品的保护时间状态
*/
public class MSGS2C_GOODS_CHANGE_PROTECION : MSGS2C_BASEMSG
{
    [Member(0)]
    public int nTargetID;

    /// <summary>
    /// Passes the bare number 203 to MSGS2C_BASEMSG rather than an MSGPARAM constant.
    /// </summary>
    public MSGS2C_GOODS_CHANGE_PROTECION()
        : base(203)
    {
        nTargetID = 0;
    }
};
#endregion
