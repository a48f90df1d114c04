// Stand-in for the Yunva IM SDK (YunvaIM): the notifies the service pushes (plain data holders).
using System.Collections.Generic;

namespace YunvaIM
{
    /// <summary>A message someone sent to a channel the user is in.</summary>
    public class ImChannelMessageNotify
    {
        public string userId;
        public string messageBody;
        public string nickname;
        public string ext1;
        public string ext2;
        public string channel;
        public string wildcard;
        public int messageType;
        public int voiceDuration;
        public string attach;
    }

    /// <summary>One private (friend) chat message.</summary>
    public class P2PChatMsg
    {
        public int userID;
        public string name;
        public string signature;
        public string headUrl;
        public int sendTime;
        public int type;
        public string data;
        public string imageUrl;
        public int audioTime;
        public string attach;
        public string ext1;
        public string cloudMsgID;
        public string cloudResource;
    }

    /// <summary>A private message from a friend.</summary>
    public class ImChatFriendNotify
    {
        public P2PChatMsg chatMsg = new P2PChatMsg();
    }

    /// <summary>One stored message in a cloud-limit notify.</summary>
    public class CloudMsgPacket
    {
        public int index;
        public int userID;
        public int type;
        public string data;
        public string attach;
    }

    /// <summary>The cloud store of channel messages went over its limit.</summary>
    public class ImCloudmsgLimitNotify
    {
        public int count;
        public List<CloudMsgPacket> pacektList = new List<CloudMsgPacket>();
    }

    /// <summary>A message the service itself pushes down a channel.</summary>
    public class ImChannelPushMsgNotify
    {
        public int type;
        public string data;
    }

    /// <summary>The microphone volume while recording.</summary>
    public class ImRecordVolumeNotify
    {
        public string ext;
        public int v_volume;
    }
}
