// Stand-in for the Yunva IM SDK (YunvaIM): the voice/IM client, with no voice service or microphone on this host.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace YunvaIM
{
    /// <summary>
    /// The SDK's entry point. There is no voice server and no microphone here, so every request is
    /// answered, one frame later on the main thread as the real SDK's dispatcher does, through the
    /// callback the caller passed, with result NotAvailable and no data. Init reports the same code,
    /// so the game sees the voice service as unavailable.
    /// </summary>
    public class YunVaImSDK : MonoBehaviour
    {
        /// <summary>Result code of every reply: the voice service is not reachable from this host.</summary>
        internal const int NotAvailable = -1;
        const string NotAvailableMsg = "Yunva voice service not available on this host";

        static YunVaImSDK s_instance;
        readonly Queue<Action> pending = new Queue<Action>();

        public static YunVaImSDK instance
        {
            get
            {
                if (s_instance == null)
                {
                    GameObject go = new GameObject("YunVaImSDK");
                    DontDestroyOnLoad(go);
                    s_instance = go.AddComponent<YunVaImSDK>();
                }
                return s_instance;
            }
        }

        void Update()
        {
            int n = pending.Count;
            while (n-- > 0)
                pending.Dequeue()();
        }

        void Reply<T>(Action<T> callback, T data)
        {
            if (callback != null)
                pending.Enqueue(() => callback(data));
        }

        static void Log(string what)
        {
            Debug.Log("[YunVaImSDK] " + what + ": " + NotAvailableMsg);
        }

        public int YunVa_Init(int context, int appId, string path, bool isTest, bool oversea)
        {
            Log("YunVa_Init appId=" + appId);
            return NotAvailable;
        }

        public void YunVaOnLogin(string tt, string gameServerID, string[] wildCard, int readStatus,
            Action<ImThirdLoginResp> loginResponse, Action<ImChannelLoginResp> channelLoginResponse)
        {
            Log("YunVaOnLogin");
            // The channel login follows a successful login only, so only the login reply comes.
            Reply(loginResponse, new ImThirdLoginResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void YunVaLogOut()
        {
            Log("YunVaLogOut");
        }

        public void RecordSetInfoReq(bool isOpenVolume)
        {
            Log("RecordSetInfoReq");
        }

        public void LoginChannel(int index, string wildCard, Action<ImChannelMotifyResp> response)
        {
            Log("LoginChannel " + wildCard);
            Reply(response, new ImChannelMotifyResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void LogoutChannel(int index, string wildCard, Action<ImChannelMotifyResp> response)
        {
            Log("LogoutChannel " + wildCard);
            Reply(response, new ImChannelMotifyResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void getChannelGetParamReq(Action<ImChannelGetParamResp> response)
        {
            Log("getChannelGetParamReq");
            Reply(response, new ImChannelGetParamResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void getChannelHistoryMsg(int index, int count, string wildCard, Action<ImChannelHistoryMsgResp> response)
        {
            Log("getChannelHistoryMsg " + wildCard);
            Reply(response, new ImChannelHistoryMsgResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void RecordStartRequest(string filePath, int speech, string ext)
        {
            // No microphone: nothing is captured and no file is written.
            Log("RecordStartRequest " + filePath);
        }

        public void RecordStopRequest(Action<ImRecordStopResp> response)
        {
            Log("RecordStopRequest");
            // Nothing was captured: a recording of length 0 with no file.
            Reply(response, new ImRecordStopResp { result = NotAvailable, msg = NotAvailableMsg, time = 0, strfilepath = string.Empty });
        }

        public void RecordStartPlayRequest(string filePath, string url, string ext, Action<ImRecordFinishPlayResp> response)
        {
            Log("RecordStartPlayRequest " + url);
            Reply(response, new ImRecordFinishPlayResp { result = NotAvailable, describe = NotAvailableMsg, ext = ext });
        }

        public void RecordStopPlayRequest()
        {
            Log("RecordStopPlayRequest");
        }

        public void SendChannelVoiceMessage(string voiceFilePath, int voiceDurationTime, string wildCard, string text,
            Action<ImChannelSendMsgResp> response, string expand, string attach)
        {
            Log("SendChannelVoiceMessage " + wildCard);
            Reply(response, new ImChannelSendMsgResp { result = NotAvailable, msg = NotAvailableMsg, expand = expand });
        }

        public void YunVaGetThirdBindInfo(int appId, string uid, Action<ImGetThirdBindInfoResp> response)
        {
            Log("YunVaGetThirdBindInfo " + uid);
            Reply(response, new ImGetThirdBindInfoResp { result = NotAvailable, msg = NotAvailableMsg });
        }

        public void SendP2PVoiceMessage(int userId, string voiceFilePath, int voiceDurationTime, string text,
            Action<ImChatFriendResp> response, string ext1, string attach)
        {
            Log("SendP2PVoiceMessage to " + userId);
            Reply(response, new ImChatFriendResp { result = NotAvailable, msg = NotAvailableMsg });
        }
    }
}
