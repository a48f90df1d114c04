// Stand-in for the Yunva IM SDK (YunvaIM): the command channel a native reply arrives on.
namespace YunvaIM
{
    /// <summary>
    /// Only named by the YvCallBack delegate; no reply reaches it on this host, so no channel is listed.
    /// </summary>
    public enum CmdChannel
    {
    }
}
