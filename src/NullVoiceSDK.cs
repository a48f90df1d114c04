using UnityEngine;

/// <summary>
/// Every override is empty and skips base, so base bookkeeping never runs and OnPlayEnd is never
/// reported.
/// </summary>
public class NullVoiceSDK : VoiceBaseSDK
{
    /// <summary>
    /// 初始化SDK
    /// </summary>
    /// <returns></returns>
    public override bool Init()
    {
        // Returns true without setting SdkOK.
        return true;
    }

    /// <summary>
    /// 用户登录
    /// </summary>
    /// <param name="_name">账号</param>
    /// <param name="playerID">玩家ID</param>
    public override void Login(string _name, uint playerID)
    {
    }

    /// <summary>
    /// Login and LoginOut leave LoginOK unchanged.
    /// </summary>
    public override void LoginOut()
    {

    }


    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="channelID"></param>
    protected override void EnterChannel(EVoiceChannel channel, string channelID)
    {
    }
    /// <summary>
    /// 不进入当前房间
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="channelID"></param>
    protected override void OutChannel(EVoiceChannel channel, string channelID)
    {
    }

    protected override void RecordStartRequest()
    {

    }

    protected override void RecordStopRequest()
    {
    }

    /// <summary>
    /// 播放音频
    /// </summary>
    /// <param name="urlfilepath"></param>
    protected override void Play(string urlfilepath)
    {
    }

    /// <summary>
    /// 发送至频道
    /// </summary>
    /// <param name="channel">频道</param>
    /// <param name="strfilepath">本地录制缓存语言文件路径+名称</param>
    /// <param name="_time">录制时长</param>
    /// <param name="text">发送内容文本</param>
    public override void SendChannel(string channel, string strfilepath, int _time, string text)
    {
    }

    /// <summary>
    /// 发送指定单人
    /// </summary>
    /// <param name="playerID">目的玩家ID</param>
    /// <param name="strfilepath">本地录制缓存语言文件路径+名称</param>
    /// <param name="audioTime">录制时长</param>
    /// <param name="text">发送内容文本</param>
    public override void SendOne(uint playerID, string strfilepath, int audioTime, string text)
    {
    }
}
