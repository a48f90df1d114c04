using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;

public class MYVoiceSDK : VoiceBaseSDK
{
    /// <summary>
    /// 初始化SDK
    /// </summary>
    /// <returns></returns>
    public override bool Init()
    {
        base.Init();

        SdkOK = true;
        return true;
    }

    /// <summary>
    /// 用户登录
    /// </summary>
    /// <param name="_name">账号</param>
    /// <param name="playerID">玩家ID</param>
    public override void Login(string _name, uint playerID)
    {
        base.Login(_name, playerID);
        LoginOK = true;

    }

    public override void LoginOut()
    {
        base.LoginOut();
        LoginOK = false;
    }


    /// <summary>
    /// 进入房间
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="channelID"></param>
    protected override void EnterChannel(EVoiceChannel channel, string channelID)
    {
        base.EnterChannel(channel, channelID);
    }
    /// <summary>
    /// 不进入当前房间
    /// </summary>
    /// <param name="channel"></param>
    /// <param name="channelID"></param>
    protected override void OutChannel(EVoiceChannel channel, string channelID)
    {
        base.OutChannel(channel, channelID);
    }

    protected override void RecordStartRequest()
    {
        base.RecordStartRequest();

    }

    protected override void RecordStopRequest()
    {
        base.RecordStopRequest();
        // Integer Random.Range excludes 50, so the reported length is 3000–49000 in steps of 1000.
        OnRecordStop(1000 * UnityEngine.Random.Range(3, 50), string.Empty);
    }

    /// <summary>
    /// 播放音频
    /// 播放完成，调用OnPlayEnd带入参数
    /// </summary>
    /// <param name="urlfilepath"></param>
    protected override void Play(string urlfilepath)
    {
        // Nothing is played; after 3 s the path is logged as an error and OnPlayEnd(0) is
        // reported.
        StartCoroutine(OnEnd(urlfilepath));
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
        base.SendChannel(channel, strfilepath, _time, text);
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
        base.SendOne(playerID, strfilepath, audioTime, text);
    }

    IEnumerator OnEnd(string str)
    {
        yield return new WaitForSeconds(3);
        Debug.LogError(str);
        OnPlayEnd(0);
    }
}
