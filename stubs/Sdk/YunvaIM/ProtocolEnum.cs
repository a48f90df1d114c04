// Stand-in for the Yunva IM SDK (YunvaIM): the notify kinds listeners register for.
namespace YunvaIM
{
    /// <summary>
    /// Keys of EventListenerManager: each names one kind of notify the voice service pushes.
    /// The numbers are this stand-in's own; nothing stores or sends them.
    /// </summary>
    public enum ProtocolEnum
    {
        IM_CHANNEL_MESSAGE_NOTIFY = 1,
        IM_CHAT_FRIEND_NOTIFY = 2,
        IM_CHANNEL_PUSH_MSG_NOTIFY = 3,
        IM_CLOUDMSG_LIMIT_NOTIFY = 4,
        IM_RECORD_VOLUME_NOTIFY = 5,
    }
}
