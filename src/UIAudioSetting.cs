/*
 * Binds eight on-screen toggles to fields of LocalSetting.SysSetting. Show caches the toggles once
 * and then copies the stored settings into them, so the panel reflects the current values each
 * time it opens. Each Change method writes one toggle's value back. The sound toggle is inverted
 * against CloseMusic and also mutes or unmutes the SoundManager at once, while the voice auto-play
 * toggles only store their flag.
 */
using UnityEngine;

/// <summary>
/// 声音设置
/// </summary>
public class UIAudioSetting : MonoBehaviour
{
    private UIToggle tog_Sound;
    private UIToggle tog_WifiPlay;
    private UIToggle tog_NoWifiPlay;
    private UIToggle tog_PlayWorld;
    private UIToggle tog_PlayTrade;
    private UIToggle tog_PlayTeam;
    private UIToggle tog_PlayFuben;
    private UIToggle tog_PlayTongMeng;

    private bool bInit;
    /// <summary>
    /// The bInit guard limits the FindChild lookups to the first call, so Show can call this every
    /// time the panel opens.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        tog_Sound = transform.FindChild("Check_Sound").GetComponent<UIToggle>();
        tog_WifiPlay = transform.FindChild("Check_AutoPlayVoiceInWifi").GetComponent<UIToggle>();
        tog_NoWifiPlay = transform.FindChild("Check_AutoPlayVoiceIn4G").GetComponent<UIToggle>();
        tog_PlayWorld = transform.FindChild("Check_WorldChannel").GetComponent<UIToggle>();
        tog_PlayTrade = transform.FindChild("Check_TradeChannel").GetComponent<UIToggle>();
        tog_PlayTeam = transform.FindChild("Check_TeamChannel").GetComponent<UIToggle>();
        tog_PlayFuben = transform.FindChild("Check_RoomChannel").GetComponent<UIToggle>();
        tog_PlayTongMeng = transform.FindChild("Check_TongMengChannel").GetComponent<UIToggle>();
    }

    private void InitSetting()
    {
        // A checked toggle means sound is on, while the stored flag records music as closed, hence
        // the negation here and in ChangeSound.
        tog_Sound.value = !LocalSetting.SysSetting.CloseMusic;
        tog_WifiPlay.value = LocalSetting.SysSetting.AutoPlayVoiceWifi;
        tog_NoWifiPlay.value = LocalSetting.SysSetting.AutoPlayVoiceNOWifi;
        tog_PlayWorld.value = LocalSetting.SysSetting.AutoPlayVoiceWorld;
        tog_PlayTrade.value = LocalSetting.SysSetting.AutoPlayVoiceTrade;
        tog_PlayTeam.value = LocalSetting.SysSetting.AutoPlayVoiceTeam;
        tog_PlayFuben.value = LocalSetting.SysSetting.AutoPlayVoiceFuBen;
        tog_PlayTongMeng.value = LocalSetting.SysSetting.AutoPlayTongMeng;
    }

    public void Show()
    {
        InitComponent();

        InitSetting();

        gameObject.SetActive(true);
    }

    public void ChangeSound()
    {
        // Reads tog_Sound.value, so it relies on the toggle already holding its new state. A
        // checked toggle clears CloseMusic and cancels the mute; an unchecked one sets CloseMusic
        // and silences sound.
        LocalSetting.SysSetting.CloseMusic = !tog_Sound.value;

        if (tog_Sound.value) UnitySingleton<SoundManager>.Instance.CancelMute();
        else UnitySingleton<SoundManager>.Instance.SoundSilent();
        
    }

    public void ChangeWifi()
    {
        LocalSetting.SysSetting.AutoPlayVoiceWifi = tog_WifiPlay.value;
    }

    public void ChangeNoWifi()
    {
        LocalSetting.SysSetting.AutoPlayVoiceNOWifi = tog_NoWifiPlay.value;
    }

    public void ChangeWolrd()
    {
        LocalSetting.SysSetting.AutoPlayVoiceWorld = tog_PlayWorld.value;
    }

    public void ChangeTrade()
    {
        LocalSetting.SysSetting.AutoPlayVoiceTrade = tog_PlayTrade.value;
    }

    public void ChangeTongMeng()
    {
        LocalSetting.SysSetting.AutoPlayTongMeng = tog_PlayTongMeng.value;
        
    }

    public void ChangeTeam()
    {
        LocalSetting.SysSetting.AutoPlayVoiceTeam = tog_PlayTeam.value; 
    }

    public void ChangeFuben()
    {
        LocalSetting.SysSetting.AutoPlayVoiceFuBen = tog_PlayFuben.value;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
