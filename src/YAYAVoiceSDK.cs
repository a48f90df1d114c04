/*
 * Implements the VoiceBaseSDK voice-chat backend on YunVaImSDK. Init starts the SDK and registers
 * listeners for notifications, and Login then signs in to the world channel and uses SdkOK and
 * LoginOK to gate later calls. Channel joins and leaves are answered through OnChannelMotifyResp,
 * which reloads the joined channel set. Recording, playback and sending go through SDK requests
 * whose callbacks pass results to the base class, through OnRecordStop, OnPlayEnd, OnSendResult
 * and AddVoice. A static cache maps each server-and-player user id to a YunVa id for private
 * messages.
 */
using System;
using UnityEngine;
using YunvaIM;
using System.Collections.Generic;

public class YAYAVoiceSDK : VoiceBaseSDK
{
    public const int APPID = 1000245;
    /// <summary>
    /// A shared counter: Play and SendChannel both increment it and pass it as a string tag, so
    /// every request gets a different tag.
    /// </summary>
    int flag = 0;

    /// <summary>
    /// Returns true even when YunVa_Init fails; callers must look at SdkOK to learn whether the SDK
    /// started.
    /// </summary>
    public override bool Init()
    {
        base.Init();
        // Listeners are added before the SDK starts so that no early notification is missed.
        InitEvent(); //初始化事件监听

        int code = YunVaImSDK.instance.YunVa_Init(0, APPID, Application.persistentDataPath, false, false);
        if (code == 0)
        {
            SdkOK = true;
            if (LOG.Log)
                Debug.LogWarning("初始化成功...");
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("初始化失败... " + code);
        }

        return true;
    }

    private void InitEvent()
    {
        EventListenerManager.AddListener(ProtocolEnum.IM_CHANNEL_MESSAGE_NOTIFY, OnChannelMessageNotify);
        EventListenerManager.AddListener(ProtocolEnum.IM_CHAT_FRIEND_NOTIFY, OnP2PMessageNotify);

        EventListenerManager.AddListener(ProtocolEnum.IM_CHANNEL_PUSH_MSG_NOTIFY, OnChannelMsgPushNotify);

        EventListenerManager.AddListener(ProtocolEnum.IM_CLOUDMSG_LIMIT_NOTIFY, OnCloudMsgLimitNotify);

        EventListenerManager.AddListener(ProtocolEnum.IM_RECORD_VOLUME_NOTIFY, ImRecordVolume);
    }


    void OnChannelLoginResp(ImChannelLoginResp data)
    {
        if (data.result == 0)
        {
            if (LOG.Log)
                Debug.LogWarning("频道登陆成功...");
            DoChannel(data.wildCard);
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("频道登陆失败..." + data.result);
        }
    }

    void OnLoginResponse(ImThirdLoginResp data)
    {
        if (data.result == 0)
        {//成功
            LoginOK = true;
            ClearChannel(ref loginChannel);
            if (LOG.Log)
                Debug.LogWarning(String.Format("登录成功，昵称:{0},用户ID:{1}", data.nickName, data.userId));

            YunVaImSDK.instance.RecordSetInfoReq(true);
        }
        else
        {//失败
            if (LOG.Log)
                Debug.LogWarning(data.result + String.Format("登录失败，错误消息：{0}", data.msg));
        }
    }

    /// <summary>
    /// Does nothing but log unless Init has set SdkOK, and it clears the id cache first so that no
    /// cached id outlives a session.
    /// </summary>
    public override void Login(string _name, uint playerID)
    {
        base.Login(_name, playerID);
        myID_yuwaID.Clear();
        if (SdkOK)
        {
            // Adds the Null and World entries to loginChannel, and OnLoginResponse clears the list
            // again once the login succeeds.
            SetChannel(ref loginChannel, EVoiceChannel.Null, EVoiceChannel.Null.ToString());
            SetChannel(ref loginChannel, EVoiceChannel.Shijie, EVoiceChannel.Shijie.ToString());
            
            // The doubled braces print literal braces, so for a name Bob on server 3 with player
            // 42 the attach is the JSON text {"nickname":"Bob", "uid":"3_42"}.
            string attach = string.Format("{{\"nickname\":\"{0}\", \"uid\":\"{1}\"}}", _name, GetMyUserID(playerID));
            if (LOG.Log)
                Debug.LogWarning("Login Channel: " + GetChannels(loginChannel));
            // Two callbacks: OnLoginResponse sets LoginOK, and OnChannelLoginResp records the
            // channels that were actually joined.
            YunVaImSDK.instance.YunVaOnLogin(attach, VoiceManager.ServerID.ToString(), loginChannel.ToArray(), 0, OnLoginResponse, OnChannelLoginResp);

        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("初始化尚未成功！");
        }
    }


    public override void LoginOut()
    {
        base.LoginOut();
        myID_yuwaID.Clear();
        YunVaImSDK.instance.YunVaLogOut();
    }

    /// <summary>
    /// Maps list position to channel: a wildcard list of A and B sets channel 0 to A and channel 1
    /// to B in my_wildcard.
    /// </summary>
    void DoChannel(List<string> wildcard)
    {
        string str = string.Empty;
        for (int i = 0; i < wildcard.Count; ++i)
        {
            SetChannel(ref my_wildcard, (EVoiceChannel)i, wildcard[i]);
            str += i + "," + wildcard[i] + "\n";
        }
        if (LOG.Log)
            Debug.LogWarning("频道变化后，该用户登录的频道集合：\n" + str);
    }

    void OnChannelMotifyResp(ImChannelMotifyResp data)
    {
        if (data.result == 0)
        {
            DoChannel(data.wildcard);
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("添加(删除).频道失败");
        }
    }

    /**
    * 加入频道
    * @param channelId:频道ID
    */
    protected override void EnterChannel(EVoiceChannel channel, string channelID)
    {
        if (LoginOK)
        {
            // The enum value is passed to the SDK as an int, and the reply reloads the channel set
            // through DoChannel.
            YunVaImSDK.instance.LoginChannel((int)channel, channelID, OnChannelMotifyResp);
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("EnterChannel->帐号尚未登录");
        }
    }

    protected override void OutChannel(EVoiceChannel channel, string channelID)
    {
        if (LoginOK)
        {
            YunVaImSDK.instance.LogoutChannel((int)channel, channelID, OnChannelMotifyResp);
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("LogoutChannel->帐号尚未登录");
        }
    }

    void OnImChannelGetParamResp(ImChannelGetParamResp data)
    {
        if (LOG.Log)
            Debug.LogWarning(String.Format("公告result:{0},msg{1},announcement:{2}", data.result, data.msg, data.announcement));
    }

    public void ChannelGetParam()
    {
        YunVaImSDK.instance.getChannelGetParamReq(OnImChannelGetParamResp);
    }

    void OnImChannelHistoryMsgResp(ImChannelHistoryMsgResp data)
    {
        if (LOG.Log)
            Debug.LogWarning("获取条数：" + data.channelHisList.Count);
    }
    public void GetChannelHistoryMsg()
    {
        YunVaImSDK.instance.getChannelHistoryMsg(0, -5, "World", OnImChannelHistoryMsgResp);
    }

    protected override void RecordStartRequest()
    {
        // DateTime.Now.ToFileTime gives a file name that changes on each call, saved under
        // persistentDataPath with a .dota extension.
        string filePath = string.Format("{0}/{1}.dota", Application.persistentDataPath, DateTime.Now.ToFileTime());
        YunVaImSDK.instance.RecordStartRequest(filePath, 0, string.Empty);
    }

    void OnImRecordStopResp(ImRecordStopResp data)
    {
        // Passes the recorded duration and file path from the SDK to the base class.
        OnRecordStop((int)data.time, data.strfilepath);
    }

    protected override void RecordStopRequest()
    {
        base.RecordStopRequest();
        YunVaImSDK.instance.RecordStopRequest(OnImRecordStopResp);
    }

    void OnImRecordFinishPlayResp(ImRecordFinishPlayResp data)
    {
        if (data.result == 0)
        {
            if (LOG.Log)
                Debug.LogWarning("播放成功");
        }
        else
        {
            if (LOG.Log)
                Debug.LogWarning("播放失败: " + data.result);
        }
        // Called whether or not playback succeeded, so the base class always learns that playback
        // has ended.
        OnPlayEnd(0);
    }

    protected override void Play(string urlfilepath)
    {
        ++flag;
        YunVaImSDK.instance.RecordStartPlayRequest(string.Empty, urlfilepath, flag.ToString(), OnImRecordFinishPlayResp);
    }

    public override void Stop()
    {
        // The SDK playback is stopped before base.Stop runs.
        YunVaImSDK.instance.RecordStopPlayRequest();
        base.Stop();
    }

    protected override void UpdateVolume()
    {
    }

    void OnImChannelSendMsgResp(ImChannelSendMsgResp data)
    {
        if (LOG.Log)
            Debug.LogWarning("OnImChannelSendMsgResp  NULL:" + (data == null));
        if (data != null)
            OnSendResult(data.result, data.textMsg, data.url, data.voiceDurationTime, 160400);
        else
            OnSendResult(9999, string.Empty, string.Empty, 0, 160400);
    }
    public override void SendChannel(string channel, string strfilepath, int _time, string text)
    {
        // Sends nothing before login, and also calls no OnSendResult, so the caller gets no
        // callback in that case.
        if (!LoginOK)
        {
            if (LOG.Log)
                Debug.LogWarning("SendChannel->帐号尚未登录");
            return;
        }
        if (LOG.Log)
            Debug.LogWarning("SendChannel,"+strfilepath+","+_time+","+channel);
        YunVaImSDK.instance.SendChannelVoiceMessage(strfilepath, _time, channel, text, OnImChannelSendMsgResp, (++flag).ToString(), string.Empty);
    }

    void OnImChatFriendResp(ImChatFriendResp data)
    {
        if (data != null)
            OnSendResult(data.result, data.text, data.audiourl, data.audiotime, 160400);
        else
            OnSendResult(9999, string.Empty, string.Empty, 0, 160400);
    }

    /// <summary>
    /// Static, so the cache is shared by all instances; it is cleared on Login and LoginOut.
    /// </summary>
    static Dictionary<string, int> myID_yuwaID = new Dictionary<string, int>();
    public override void SendOne(uint playerID, string strfilepath, int audioTime, string text)
    {
        if (!LoginOK)
        {
            if (LOG.Log)
                Debug.LogWarning("SendOne->帐号尚未登录");

            return;
        }

        string userID = GetMyUserID(playerID);
        int id = 0;
        // On a cache hit the message is sent at once with the stored YunVa id.
        if (myID_yuwaID.ContainsKey(userID))
        {
            id = myID_yuwaID[userID];
        }
        else
        {
            // On a miss, the id is looked up first and the send happens inside the callback; a
            // failed lookup gives OnSendResult with the SDK result, or 9999 when the reply is
            // null.
            YunVaImSDK.instance.YunVaGetThirdBindInfo(APPID, userID, (ImGetThirdBindInfoResp data) =>
            {
                if (data == null || data.result != 0)
                {
                    OnSendResult(data == null ? 9999 : data.result, string.Empty, string.Empty, 0, 160400);
                    return;
                }
                myID_yuwaID[userID] = data.yunvaId;
                YunVaImSDK.instance.SendP2PVoiceMessage(data.yunvaId, strfilepath, audioTime, text, OnImChatFriendResp, string.Empty, string.Empty);
            });
            // Returns here so that the send after this block does not run with id 0 while the
            // lookup is still pending.
            return;
        }
        YunVaImSDK.instance.SendP2PVoiceMessage(id, strfilepath, audioTime, text, OnImChatFriendResp, string.Empty, string.Empty);
    }

    /// <summary>
    /// Builds the serverID_playerID user id, so player 42 on server 3 gives 3_42, the same form
    /// used in the login attach.
    /// </summary>
    static private string GetMyUserID(uint playerID)
    {
        return string.Format("{0}_{1}", VoiceManager.ServerID, playerID);
    }

    public void OnChannelMessageNotify(object data)
    {
        ImChannelMessageNotify root = data as ImChannelMessageNotify;
        if (LOG.Log)
        {
            string str = "接收频道消息：" +
                "\nuserId:" + root.userId +
                "\nmessageBody:" + root.messageBody +
                "\nnickname:" + root.nickname +
                "\next1:" + root.ext1 +
                "\next2:" + root.ext2 +
                "\nchannel:" + root.channel +
                "\nwildcard:" + root.wildcard +
                "\nmessageType:" + root.messageType +
                "\nvoiceDuration:" + root.voiceDuration +

                "\nattach:" + root.attach +
                "\n";
            Debug.LogWarning(str);
        }
        // Stores the message body under a 64-bit hash of the attach string, computed by
        // Helper.GetHash64.
        AddVoice(Helper.GetHash64(root.attach), root.messageBody);
    }

    //2.1.3	单聊（好友聊天）消息通知
    public void OnP2PMessageNotify(object data)
    {
        ImChatFriendNotify root = data as ImChatFriendNotify;

        if (LOG.Log)
        {
            Debug.LogWarning("接收到私聊消息...");
            string str = string.Empty;
            str = "接收私聊消息：" +
                "\nuserID:" + root.chatMsg.userID +
                "\nname:" + root.chatMsg.name +
                "\nsignature:" + root.chatMsg.signature +
                "\nheadUrl:" + root.chatMsg.headUrl +
                "\nsendTime:" + root.chatMsg.sendTime +
                "\ntype:" + root.chatMsg.type +
                "\ndata:" + root.chatMsg.data +
                "\nimageUrl:" + root.chatMsg.imageUrl +
                "\naudioTime:" + root.chatMsg.audioTime +
                "\nattach:" + root.chatMsg.attach +
                "\next1:" + root.chatMsg.ext1 +
                "\ncloudMsgID:" + root.chatMsg.cloudMsgID +
                "\ncloudResource:" + root.chatMsg.cloudResource +
                "\n";
            Debug.LogWarning(str);
        }

        // Private messages go to the same AddVoice store, hashed from their own attach string.
        AddVoice(Helper.GetHash64(root.chatMsg.attach), root.chatMsg.data);
    }

    //频道云端消息超上限通知
    public void OnCloudMsgLimitNotify(object data)
    {
        // Only logs the messages that went over the limit and changes no state.
        ImCloudmsgLimitNotify root = data as ImCloudmsgLimitNotify;

        if (LOG.Log)
            Debug.LogWarning("OnCloudMsgLimitNotify：" + root.count);
        for (int i = 0; i < root.pacektList.Count; ++i)
        {
            if (LOG.Log)
                Debug.LogWarning("index:" + root.pacektList[i].index +
                         ",userID:" + root.pacektList[i].userID +
                         ",type:" + root.pacektList[i].type +
                         ",data:" + root.pacektList[i].data +
                         ",attach:" + root.pacektList[i].attach);
        }

    }

    //接收频道下发消息
    public void OnChannelMsgPushNotify(object data)
    {
        ImChannelPushMsgNotify root = data as ImChannelPushMsgNotify;
        if (LOG.Log)
            Debug.LogWarning("type:" + root.type + " &&& data:" + root.data);
    }

    private YunvaIM.ImRecordVolumeNotify v;
    public void ImRecordVolume(object data)
    {
        // Only an ImRecordVolumeNotify updates i_volume; data of any other type leaves it
        // unchanged.
        v = data as YunvaIM.ImRecordVolumeNotify;
        if (v != null)
        {
            i_volume = v.v_volume;
        }
    }
}
