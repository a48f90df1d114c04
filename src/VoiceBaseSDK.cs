/*
 * Holds the shared recording, sending and playback state, while subclasses override the hooks that
 * reach a voice service. A subclass calls OnRecordStop with the clip length and path. OnRecordStop
 * arms a ten-second timeout in pre_vi and sends via SendOne or SendChannel. OnSendResult then
 * fills the message given to SetVoiceMSG and sends it over the game network. Playback looks up
 * paths by 64-bit id in voice_list, and the playingID setter keeps the played set, audio pause and
 * auto-play queue in step. FixedUpdate runs the timeout, a per-second recording countdown and
 * volume.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

public class VoiceBaseSDK : MonoBehaviour
{
    protected bool isRecording = false;
    public bool IsRecording
    {
        get { return isRecording; }
        // True stamps the start time and pauses all audio. False sets StartRecordTime to -1, which
        // UpdateTimeShow treats as idle, and unpauses only if music is not turned off in settings.
        set
        { 
            if (value)
            {
                StartRecordTime = Time.realtimeSinceStartup;
                AudioListener.pause = true;
            }
            else
            {
                StartRecordTime = -1;
                if (!LocalSetting.SysSetting.CloseMusic)
                { AudioListener.pause = false; }
            }
            if (LOG.Log)
            { Debug.LogWarning("StartRecordTime-> " + StartRecordTime); }
            
            isRecording = value; 
        }
    }
    protected bool SdkOK = false;
    /// <summary>
    /// 録音の時間 
    /// </summary>	
    public float StartRecordTime = 0;



    /// <summary>
    /// Compared with the clip length passed to OnRecordStop; a shorter clip only shows a tip.
    /// </summary>
    public readonly int MinTime = 920; // 录音最短时间,单位毫秒
    /// <summary>
    /// Added to realtimeSinceStartup values in GetLastTime, so it counts seconds.
    /// </summary>
    public readonly int MaxTime = 30; // 録音の最大時間 

    protected bool LoginOK = false;

    //首次登陆语音的频道
    public List<string> my_wildcard = new List<string>(10);
    //登陆的时候加入的频道
    protected List<string> loginChannel = new List<string>(10);

    /// <summary>
    /// Clip queued by StopAndPlay to start once the current one ends; read in OnPlayEnd.
    /// </summary>
    protected ulong nextID = 0;

    protected ulong _playingID = 0;

    //该状态表示自动播放状态
    protected bool isAuto = false;

    /// <summary>
    /// Ids waiting for auto-play, taken from the front by PlayAuto.
    /// </summary>
    List<ulong> autoList = new List<ulong>();

    /// <summary>
    /// 送信書き込まれる
    /// </summary>
    protected MSGC2S_NEWCHAT voiceMSG = new MSGC2S_NEWCHAT();

    /// <summary>
    /// Voice id to clip path. AddVoice keeps the first path stored for an id.
    /// </summary>
    protected Dictionary<ulong, string> voice_list = new Dictionary<ulong, string>();

    private ulong tempID = 0;

    protected bool cancel = false;


    bool _UpdateTimeShow = false;
    float tempEndTime = 0f;
    float tempTime = 1f;

    public int i_volume = 0;

    /// <summary>
    /// Tracks the single pending send: DisName holds the flag text a result must echo, and timer
    /// drives the timeout.
    /// </summary>
    VoiceInfo pre_vi = new VoiceInfo();
    public bool IsPlaying= false;

//已播放列表
    Dictionary<ulong, bool> voice_played = new Dictionary<ulong, bool>();

    public virtual bool Init()
    {
        return true;
    }

    public virtual void Login(string _name, uint playerID)
    {
        // Rebuilds both lists as ten "NULL" entries, so channels stored in loginChannel earlier
        // are replaced.
        InitChannels(ref my_wildcard);
        InitChannels(ref loginChannel);
        if (LOG.Log)
        { Debug.LogWarning("Login->" + _name + "," + playerID); }
    }

    public void Login()
    {
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer != null)
        {
            Login(UnitySingleton<PlayerManager>.Instance.MainPlayer.DisName, UnitySingleton<PlayerManager>.Instance.MainPlayerID);
        }
    }

    /// <summary>
    /// 游戏退出的时候调用这个方法
    /// </summary>
    public virtual void LoginOut()
    {
        voice_list.Clear();
        ClearChannel(ref my_wildcard);
    }

    #region 频道

    //进入或退出频道的操作暂不进行队列操作
    public void TryEnterChannel(EVoiceChannel channel, string channelID)
    {
        if (LoginOK)
        {
            EnterChannel(channel, channelID);
        }
        else
        {
            SetChannel(ref loginChannel, channel, channelID);
        }
    }

    protected virtual void EnterChannel(EVoiceChannel channel, string channelID)
    {
        if (LOG.Log)
        { Debug.LogWarning(string.Format("EnterChannel->{0},{1}", channel, channelID)); }
    }

    public void TryOutChannel(EVoiceChannel channel, string channelID)
    {
        if (LoginOK)
        {
            OutChannel(channel, channelID);
        }
        else
        {
            // Leaving before login blanks the slot.
            SetChannel(ref loginChannel, channel, string.Empty);
        }
    }

    protected virtual void OutChannel(EVoiceChannel channel, string channelID)
    {
        if (LOG.Log)
        { Debug.LogWarning(string.Format("OutChannel->{0},{1}", channel, channelID)); }
    }

    protected void SetChannel(ref List<string> list, EVoiceChannel channel, string id)
    {
        // Channel values past the list length are ignored.
        if ((int)channel < list.Count)
        {
            list[(int)channel] = id;
        }
    }

    protected void ClearChannel(ref List<string> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i] = string.Empty;
        }
    }

    protected string GetChannel(List<string> list, EVoiceChannel channel)
    {
        int i = (int)channel;
        if (i >= 0 && i < list.Count)
        {
            return list[i];
        }
        return string.Empty;
    }

    protected void InitChannels(ref List<string> list)
    {
        list.Clear();
        for (int i = 0; i < 10; i++)
        {
            list.Add("NULL");
        }
    }

    protected string GetChannels(List<string> list)
    {
        string str = string.Empty;
        for (int i = 0; i < list.Count; i++)
        {
            // Every entry gets a leading comma; e.g. ["a","NULL"] gives ",a,NULL".
            str += ("," + list[i]);
        }
        return str;
    }
    #endregion

    #region record msg

    public bool TryRecordStartRequest()
    {           
        if (LoginOK)
        {
            if (LOG.Log)
            {    UnityEngine.Debug.LogWarning("正在录音...");    }
            UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_Recording);
            // IsRecording is set before StopAndClear, so the playingID reset inside Stop sees a
            // recording and keeps audio paused rather than unpausing it.
            IsRecording = true;
            StopAndClear();
            RecordStartRequest();
            return true;
        }
        else
        {
            if (LOG.Log)
            {
                UnityEngine.Debug.LogWarning("RecordStartRequest->帐号尚未登录");
            }
            return false;
        }
    }  

    protected virtual void RecordStartRequest()
    {

    }

    /// <summary>
    /// 取消录音
    /// </summary>
    public void TryRecordStopRequest(bool bCancel = false)
    {
        // Kept for OnRecordStop, which drops the clip when it is set.
        cancel = bCancel;
        if (LoginOK)
        {            
            if (LOG.Log)
            { 
                UnityEngine.Debug.LogWarning(string.Format("RecordStopRequest-> bCancel:{0}", bCancel)); 
            }
            RecordStopRequest();
        }
        else
        {            
            if (LOG.Log)
            {         
                UnityEngine.Debug.LogWarning("RecordStopRequest->帐号尚未登录");    
            }
        }
        // The overlay is cleared even when not logged in.
        UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_NUll);
    }

    protected virtual void RecordStopRequest()
    {
        IsRecording = false;
    }


    /// <summary>
    /// 收到自回调
    /// </summary>
    protected void OnRecordStop(int voicetime, string path="")
    {       
        if (LOG.Log)
        {  
            UnityEngine.Debug.LogWarning("OnRecordStop:path=" + path + ",time=" + voicetime + ",cancel=" + cancel);      
        }
        if (cancel)
        { return; }      
        if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning("Time.realtimeSinceStartup :" + Time.realtimeSinceStartup + ",StartRecordTime" + StartRecordTime);  
        }
        // E.g. a 500 ms clip is below 920 and only shows a tip, while 1500 ms goes on to be sent.
        if (voicetime < MinTime)
        {   // 时间太短        
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160407));
        }
        else
        {
            if (voiceMSG != null)
            {
                UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_Loading);
                string voiceFlag = voiceMSG.GetVoiceFlag();
                if (LOG.Log)
                {
                    UnityEngine.Debug.LogWarning("voiceMSG.iTargetID:" + voiceMSG.iTargetID + ",text:" + voiceFlag);
                }
                // Arms the pending send with this flag first, so only a result echoing the same
                // text is accepted.
                TrySend(voiceFlag);
                if (voiceMSG.nType == (int)ECHATTYPE.CHAT_PRIVATE)
                {
                    SendOne(voiceMSG.iTargetID, path, voicetime, voiceFlag);
                }
                else
                {
                    // Uses the voice channel name stored in my_wildcard for the chat type;
                    // unmapped types give an empty string.
                    SendChannel(GetChannelName((ECHATTYPE)voiceMSG.nType), path, voicetime, voiceFlag);
                }
            }
            else
            {
                if (LOG.Log)
                {      
                    UnityEngine.Debug.LogWarning("voiceMSG is null.");       
                }
            }
        }
    }
    #endregion
    #region audio msg
    /// <summary>
    /// 正在播放的 ID
    /// </summary>
    public ulong playingID
    {
        get { return _playingID; }
        set
        {
            if (value > 0)
            {
                AddPlayedList(value);
                UpdateVoicePlayedList(true);
            }
            else
            {
                UpdateVoicePlayedList(false);
            }
            // Auto-play advances only when a real id changes to zero. _playingID is updated first
            // so the nested Play sees nothing playing and starts the next queued id.
            if (_playingID > 0 && value == 0 && isAuto)
            {      //自动播放逻辑 _playingID一定要播放过
                _playingID = value;
                PlayAuto();
            }
            else
            {
                _playingID = value;
            }

        }
    }

    IEnumerator PlayWait(ulong uID)
    {
        UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_NUll);
        // Polls up to five times, one second apart, for AddVoice to supply the path; e.g. a path
        // arriving at 2.5 s is found on the fourth check, at about 3 s.
        int waitTime = 5;

        while (waitTime > 0)
        {
            // Another Play or Stop changed playingID; after a stop, OnPlayEnd runs so a pending
            // nextID can start.
            if (playingID != uID)
            {
                if (playingID == 0)
                { OnPlayEnd(0); }
                yield break;
            }

            if (voice_list.ContainsKey(uID))
            {
                TryPlay(voice_list[uID]);

                yield break;
            }

            waitTime--;
            yield return new WaitForSeconds(1f);
        }

        // Gives up after about five seconds and ends as a normal finish, which also lets the auto
        // queue advance.
        OnPlayEnd(0);

        yield break;
    }

    public void Play(ulong uID, bool autoPlay)
    {
        // A manual tap during playback stops the clip if it is the same id, otherwise records the
        // new id in nextID.
        if (playingID > 0 && !autoPlay)
        { //已经有音频在播放，再点击，停止正在播放的
            if (uID == playingID)
            {
                // autoPlay is false here, so isAuto is cleared before Stop and the setter does not
                // start a queued clip.
                isAuto = autoPlay;
                ClearAutoList();
                Stop();
            }
            else
            {
                StopAndPlay(uID);
            }
        }
        else
        {
            // Id zero is ignored. Auto-play calls land here even while a clip plays and replace
            // the current id.
            if (uID > 0)
            {
                playingID = uID;
                isAuto = autoPlay;
                if (!isAuto)
                {
                   ClearAutoList(); 
                }

                if (voice_list.ContainsKey(uID))
                {
                    TryPlay(voice_list[uID]);
                }
                else
                {
                    StartCoroutine(PlayWait(uID));
                    if (LOG.LogError)
                    { Debug.LogError("Not Found voice_list id " + uID); }

                }
            }
        }
    }

    protected void TryPlay(string urlfilepath)
    {
        if (LOG.Log)
        { Debug.LogWarning("Play播放语音 " + urlfilepath); }
        Play(urlfilepath);
    }

    protected virtual void Play(string urlfilepath)
    {

    }

    public virtual void Stop()
    {
        if (LOG.Log)
        { Debug.LogWarning("Stop播放语音."); }
        playingID = 0;
    }

    // 停止正在播放的，并清空播放队列
    protected void StopAndClear()
    {
        // Clearing isAuto and the queue before Stop keeps the playingID setter from starting
        // another clip.
        isAuto = false;
        ClearAutoList();
        Stop();
    }

    protected void StopAndPlay(ulong nextID)
    {
        Stop();
        this.nextID = nextID;
    }

    /// <summary>
    /// 播放结束
    /// </summary>
    /// <param name="result">0表示正常结束,1出错</param>
    protected void OnPlayEnd(int result = 0)
    {
        if (LOG.Log)
        { Debug.LogWarning("OnPlayEnd播放语音: " + playingID); }
        playingID = 0;
        if (nextID > 0)
        {
            Play(nextID, false);
            nextID = 0;
        }
    }

    #endregion

    #region auto msg

    public void TryAddAutoList(ulong uid)
    {
        if (IsRecording)
        { return; }
        // When idle, the id is queued and started at once; during auto-play it is only queued;
        // during a manually started clip it is dropped.
        if (playingID == 0)
        {
            autoList.Add(uid);
            PlayAuto();
        }
        else if (isAuto)
        {
            autoList.Add(uid);
        }
    }

    protected void ClearAutoList()
    {
        autoList.Clear();
    }

    protected void PlayAuto()
    {
        if (autoList.Count > 0)
        {
            tempID = autoList[0];
            autoList.RemoveAt(0);
            Play(tempID, true);
        }
    }
    #endregion

    public virtual void SendChannel(string channel, string strfilepath, int _time, string text)
    {
        if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning(string.Format("SendChannel->LoginOK:{0},channel:{1},strfilepath:{2},_time:{3},text:{4}", LoginOK, channel,strfilepath,_time,text));
        }
        // The base reports success at once with the same text, so the send path completes without
        // a voice service.
        OnSendResult(0, text, strfilepath, _time);
    }

    public virtual void SendOne(uint playerID, string strfilepath, int audioTime, string text)
    {
        if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning(string.Format("SendChannel->LoginOK:{0},playerID:{1},strfilepath:{2},_time:{3},text:{4}", LoginOK, playerID, strfilepath, audioTime, text));
        }
       
        OnSendResult(0, text, strfilepath, audioTime);
    }

    protected void OnSendResult(int result, string text,string url, int _time,int error= 160400)
    {        
        if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning(string.Format("OnSendResult->result:{0},text:{1},url:{2},_time:{3},error:{4},pre_vi.DisName:{5}", result,text, url,_time,error, pre_vi.DisName));
        }
        if (result == 0)
        {
            // A result with other text, such as a late reply after a timeout, returns here without
            // touching the pending state or the overlay.
            if (text != pre_vi.DisName)
            { 
                return; 
            }
            if (voiceMSG != null)
            {
                // The id is a 64-bit hash of the flag text, and the path is registered under it so
                // the sender can replay the clip.
                ulong tmpID = Helper.GetHash64(text);
                AddVoice(tmpID, url);

                pre_vi.id = tmpID;
                pre_vi.time = _time;//添加时间
                voiceMSG.SetData("\0", ChatDataType.VoiceLink, pre_vi.GetData());

                UIChat.lastTime = Time.realtimeSinceStartup;
                // Marked as played so the sender's own clip is not flagged as unheard.
                AddPlayedList(tmpID);
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(voiceMSG));       
            }
            else
            {
                ErrorSend(result, error);
            }
        }
        else
        {
            ErrorSend(result, error);
        }

        pre_vi.TimerOut();
        // Each message is sent once. Without a new SetVoiceMSG, the next OnRecordStop only logs.
        voiceMSG = null;      
        UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_NUll);
    }

    protected void ErrorSend(int result, int error)
    {         
        if (LOG.Log)
        {
            UnityEngine.Debug.LogWarning("发送失败 error:" + error);
        }
        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(error));
    }

    /// <summary>
    /// 外部直接判定传入
    /// </summary>
    /// <param name="msg"></param>
    public void SetVoiceMSG(MSGC2S_NEWCHAT msg)
    {
        voiceMSG = msg;
        msg = null;
    }

    /// <summary>
    /// only 获得的是游戏内部的频道类型
    /// </summary>
    /// <returns></returns>
    protected string GetChannelName(ECHATTYPE type)
    {
        string chStr = string.Empty;
        string gameChannel = string.Empty;

        switch (type)
        {
            case ECHATTYPE.CHAT_NORMAL:
                break;
            case ECHATTYPE.CHAT_REGION:
                break;
            case ECHATTYPE.CHAT_UNION:
                break;
            case ECHATTYPE.CHAT_PRIVATE:
                break;
            case ECHATTYPE.CHAT_TEAM:
                // gameChannel is built from game ids but only logged; the returned name comes from
                // my_wildcard.
                gameChannel = EVoiceChannel.Duiwu.ToString() + UnitySingleton<TeamManager>.Instance.teamLeaderID;
                chStr = GetChannel(my_wildcard, EVoiceChannel.Duiwu);
                break;
            case ECHATTYPE.CHAT_TRADE:
                gameChannel = EVoiceChannel.Gonghui.ToString() + UnitySingleton<TradeManager>.Instance.GetMainTradeID();
                chStr = GetChannel(my_wildcard, EVoiceChannel.Gonghui);
                break;
            case ECHATTYPE.CHAT_COUNTRY:
                break;
            case ECHATTYPE.CHAT_WORLD:
                gameChannel = EVoiceChannel.Shijie.ToString();
                chStr = GetChannel(my_wildcard, EVoiceChannel.Shijie);
                break;
            case ECHATTYPE.CHAT_BATTLE:
                if (SceneManager.msgRgnenter != null)
                {
                    gameChannel = EVoiceChannel.ZhanChang.ToString() + SceneManager.msgRgnenter.nRegionID;
                }
                chStr = GetChannel(my_wildcard, EVoiceChannel.ZhanChang);
                break;
            case ECHATTYPE.CHAT_LEAGUE:
                gameChannel = EVoiceChannel.TongMeng.ToString() + UnitySingleton<TradeManager>.Instance.AllianceID;
                chStr = GetChannel(my_wildcard, EVoiceChannel.TongMeng);
                break;
        }
        if (LOG.Log)
        {UnityEngine.Debug.LogWarning("getchannel: " + chStr + "," + gameChannel);}
        
        return chStr;
    }

    public void AddVoice(ulong uID, string path)
    {
        if (!voice_list.ContainsKey(uID))
        {
            voice_list[uID] = path;
        }
    }

    /// <summary>
    /// 发送时启用超时判定
    /// </summary>
    /// <param name="text"></param>
    protected void TrySend(string text)
    {
        pre_vi.DisName = text;
        pre_vi.timer = 10f;
        pre_vi.updateTimer = true;
    }

    void FixedUpdate()
    {
        if (pre_vi.updateTimer)
        {
            // On timeout the pending text is cleared first, then a nonzero result reports error id
            // 160401 through ErrorSend.
            if (pre_vi.timer < 0f)
            {
                pre_vi.TimerOut();
                OnSendResult(10000, string.Empty, string.Empty, 0, 160401);
            }
            pre_vi.timer -= Time.fixedDeltaTime;
        }


        // Fixed steps accumulate so UpdateTimeShow runs about once per second; the carry-over
        // keeps the rate even.
        tempTime -= Time.fixedDeltaTime;
        if (tempTime <= 0f)
        {
            tempTime += 1f;
            _UpdateTimeShow = true;
        }

        if (_UpdateTimeShow)
        {
            _UpdateTimeShow = false;
            UpdateTimeShow();
        }

        UpdateVolume();
    }

    void UpdateTimeShow()
    {
        if (IsRecording && StartRecordTime > 0)
        {
            // E.g. for a recording started at 100 s, at 125.4 s this gives 4.6 and the label shows
            // 4. Past 130 s it turns negative and the recording is stopped.
            tempEndTime = GetLastTime();
            if (tempEndTime < 0)
            {
                TryRecordStopRequest();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.SetTime((int)tempEndTime); 
            }
        }
    }
    //获取录音时间范围
    public float GetLastTime()
    {
        return StartRecordTime + MaxTime - Time.realtimeSinceStartup;
    }

    protected virtual void UpdateVolume()
    {
        if (Time.frameCount % 10 == 0)
        {
            // The base volume is random in 1..99 every tenth frame, since the integer Random.Range
            // excludes its maximum.
            i_volume = UnityEngine.Random.Range(1, 100);
        }
    }

    /// <summary>
    /// Check当前id是否已经播放过
    /// </summary>
    /// <param name="uid"></param>
    /// <returns></returns>
    public bool HasPlayed(ulong uid)
    {
        return voice_played.ContainsKey(uid);
    }

    public void AddPlayedList(ulong id)
    {
        if (!voice_played.ContainsKey(id))
        {
            voice_played[id] = true;
        }
    }

    public void ClearVoicePlayedList()
    {
        voice_played.Clear();
    }

    //更新聊天界面红点显示状态
    void UpdateVoicePlayedList(bool isPlaying)
    {
        IsPlaying = isPlaying;      

        // Audio stays paused while music is turned off, a clip plays or a recording runs.
        if (LocalSetting.SysSetting.CloseMusic || IsPlaying || IsRecording)
        { 
            AudioListener.pause = true;
        }
        else
        {
            AudioListener.pause = false;
        }

        // Tells the chat, mini chat and social views to refresh their unheard markers.
        UIChat.needUpdateVoice = true;
        UIChatMini.needUpdateVoice = true;
        UISocialNew.needUpdateVoice = true;
    }
}
