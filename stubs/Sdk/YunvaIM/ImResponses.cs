// Stand-in for the Yunva IM SDK (YunvaIM): the replies to requests (plain data holders).
using System.Collections.Generic;

namespace YunvaIM
{
    /// <summary>Reply to YunVaOnLogin. result 0 is success.</summary>
    public class ImThirdLoginResp
    {
        public int result;
        public string msg;
        public string nickName;
        public int userId;
    }

    /// <summary>Reply to the channel login that follows a login: the channels joined, by index.</summary>
    public class ImChannelLoginResp
    {
        public int result;
        public string msg;
        public List<string> wildCard = new List<string>();
    }

    /// <summary>Reply to LoginChannel / LogoutChannel: the channels the user is in afterwards.</summary>
    public class ImChannelMotifyResp
    {
        public int result;
        public string msg;
        public List<string> wildcard = new List<string>();
    }

    /// <summary>Reply to getChannelGetParamReq: the channel announcement.</summary>
    public class ImChannelGetParamResp
    {
        public int result;
        public string msg;
        public string announcement;
    }

    /// <summary>Reply to getChannelHistoryMsg: the past messages of a channel.</summary>
    public class ImChannelHistoryMsgResp
    {
        public int result;
        public string msg;
        public List<ImChannelMessageNotify> channelHisList = new List<ImChannelMessageNotify>();
    }

    /// <summary>Reply to RecordStopRequest: the length (ms) and file of the recording.</summary>
    public class ImRecordStopResp
    {
        public int result;
        public string msg;
        public uint time;
        public string strfilepath;
    }

    /// <summary>Sent when a playback started by RecordStartPlayRequest ends.</summary>
    public class ImRecordFinishPlayResp
    {
        public int result;
        public string describe;
        public string ext;
    }

    /// <summary>Reply to SendChannelVoiceMessage.</summary>
    public class ImChannelSendMsgResp
    {
        public int result;
        public string msg;
        public string textMsg;
        public string url;
        public int voiceDurationTime;
        public string expand;
    }

    /// <summary>Reply to SendP2PVoiceMessage.</summary>
    public class ImChatFriendResp
    {
        public int result;
        public string msg;
        public string text;
        public string audiourl;
        public int audiotime;
    }

    /// <summary>Reply to YunVaGetThirdBindInfo: the Yunva id bound to a game user id.</summary>
    public class ImGetThirdBindInfoResp
    {
        public int result;
        public string msg;
        public int yunvaId;
    }
}
