/*
 * Drives a hold-to-talk chat button. Pressing starts a recording on the shared voice SDK for a
 * chat channel, dragging up far enough marks it for cancel, and releasing stops it with that
 * cancel flag. The button type decides the channel: Private targets the role selected in
 * UISocialNew, Kuaijie keeps its own channel that a click cycles and SetUpdate resyncs, and other
 * types follow UIChat.curType. Kuaijie presses record only after being held about a third of a
 * second, so a short tap acts as a channel switch.
 */
using UnityEngine;
using System.Collections;

public class UIChatVoice : MonoBehaviour
{
    bool isCancel = false;

    /// <summary>
    /// Vertical drag summed since OnDragStart and compared with 200 to decide cancel.
    /// </summary>
    float dragY = 0;   
    ECHATTYPE etype = ECHATTYPE.CHAT_WORLD;
    uint privateID = 0;

    string sName=string.Empty;

    VoiceButtonType vType = VoiceButtonType.Normal;
    private bool _isPressed;
    private int pressedCount;

    void OnDragStart()
    {
        dragY = 0;
        isCancel = false;
    }

    void OnDrag(Vector2 detail)
    {
        if (!VoiceManager.sdk.IsRecording)
        {return;}

        dragY += detail.y;
        // Because deltas are summed, moving back down clears the cancel again; e.g. +150 then +80
        // gives 230 and shows cancel, and a later -50 gives 180 and returns to recording.
        if (dragY > 200f)
        {
            isCancel = true;
            UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_Cancel);
        }
        else
        {
            isCancel = false;
            UnitySingleton<UIManager>.Instance.SetVoiceState(EVoiceState.Voice_Recording);
        }
    }

    void OnPress(bool isPressed)
    {
        _isPressed = isPressed;
        // Frame stamp of the latest press or release, which the delayed TryRecording compares
        // against.
        pressedCount = Time.frameCount;
        if (isPressed)
        {
            if (vType == VoiceButtonType.Kuaijie)
            {
                UnitySingleton<App>.Instance.StartCoroutine(TryRecording(pressedCount));
            }
            else
            {
                TryRecording();
            }
        }
        else
        {
            if (VoiceManager.sdk.IsRecording) {
                // The cancel flag gathered while dragging decides whether the clip is sent or
                // dropped.
                VoiceManager.sdk.TryRecordStopRequest(isCancel);
            }
        }
    }

    UILabel uiLab = null;

    public void SetVoice(VoiceButtonType vBType)
    {
        vType = vBType;
        if (vType == VoiceButtonType.Kuaijie)
        {
            // Kuaijie use needs a child named "lab" holding a UILabel.
            uiLab = transform.FindChild("lab").GetComponent<UILabel>();
            uiLab.text = UIChat.GetChannelString(etype, 1);
        }
    }

    public void _OnClik()
    {
        if (vType == VoiceButtonType.Kuaijie)
        {
            if (!VoiceManager.sdk.IsRecording)
            {
                ECHATTYPE etypecopy = etype;

                int tempcount = 0;
                // Walks the five-channel cycle until an allowed channel is found. If only the
                // start channel is allowed, four misses lead back to it, and the tip shows while
                // it stays selected. If none are allowed, the fifth miss makes tempcount 5, shows
                // the tip and restores the start channel.
                while (true)
                {
                    etype = GetNextChannel(etype);
                    if (UIChat.CanTalkChannel(etype))
                    {
                        if (etypecopy == etype)
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160406));
                        }
                        if (uiLab != null)
                        {
                            uiLab.text = UIChat.GetChannelString(etype, 1);
                        }
                        break;
                    }
                    tempcount++;
                    if (tempcount > 4)
                    {
                        UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(160406));
                        etype = etypecopy;
                        break;
                    }
                }
            }
        }
    }

    ECHATTYPE GetNextChannel(ECHATTYPE channel)
    {
        switch (channel)
        {          
            case ECHATTYPE.CHAT_WORLD: return ECHATTYPE.CHAT_TRADE;
            case ECHATTYPE.CHAT_TRADE: return ECHATTYPE.CHAT_LEAGUE;
            case ECHATTYPE.CHAT_LEAGUE: return ECHATTYPE.CHAT_TEAM;
            case ECHATTYPE.CHAT_TEAM: return ECHATTYPE.CHAT_BATTLE;
            case ECHATTYPE.CHAT_BATTLE: return ECHATTYPE.CHAT_WORLD;
         }

        return channel;
    }

    public void Show()
    {
        gameObject.SetActive(UIChat.CanTalkChannel(ECHATTYPE.CHAT_WORLD)&& DataManager.AppConfig.FunctionCanUse(17));//打开频道条件判断
    }
    /// <summary>
    /// 使用另一种方式，来对调用次数相关的调用做出修改
    /// </summary>
    /// <param name="count"></param>
    /// <returns></returns>
    IEnumerator TryRecording(int count)
    {        
        yield return new WaitForSeconds(0.333f);  
        // A release within the delay clears _isPressed, and a release plus a new press changes
        // pressedCount, so either way this stale wait does nothing.
        if (count == pressedCount && _isPressed)
        {
            TryRecording();  
        }          
    }

    void TryRecording()
    { 
        if (!VoiceManager.sdk.IsRecording)
        {   
            isCancel = false;
            if (vType == VoiceButtonType.Private)
            {
                etype = ECHATTYPE.CHAT_PRIVATE;
                privateID = UISocialNew.SelectRoleID;
                sName = UnitySingleton<DataManager>.Instance.GetSocialInfoName(UISocialNew.SelectType, privateID);


            }
            else if (vType != VoiceButtonType.Kuaijie)
            {
                etype = UIChat.curType;
            }
            // Recording starts only if UIChat.SendChat accepts the channel. sName and privateID
            // keep whatever the last Private press set.
            if (UIChat.SendChat(etype, null, sName, true, privateID))
            {
                VoiceManager.sdk.TryRecordStartRequest();
            }    
        }        
    }
    /// <summary>
    /// Static and cleared on first read, so one SetUpdate is consumed by the first Kuaijie button
    /// whose Update sees it.
    /// </summary>
    private static bool bUpdate = false;
    public static void SetUpdate()
    {
        bUpdate = true;
    }
    void Update()
    {
        if (vType == VoiceButtonType.Kuaijie)
        {
            if (bUpdate)
            {
                bUpdate = false;
                etype = UIChat.curType;
                if (uiLab != null)
                {
                    uiLab.text = UIChat.GetChannelString(UIChat.curType, 1);
                }
            }
        }
    }
}
