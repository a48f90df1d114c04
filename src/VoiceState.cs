/*
 * Shows the voice overlay: children for loading, recording and cancel, plus a countdown label and
 * a volume bar. The state setter only flags a change, and the next FixedUpdate switches children.
 * Init must run first to find the children by path.
 */
using UnityEngine;

public class VoiceState : MonoBehaviour
{
    GameObject objLoading;
    GameObject objRecording;
    GameObject objCancel;

    UILabel labTime;
    UISprite spVolume;

    EVoiceState voiceState;
    bool voice_state_change = false;

    public EVoiceState iVoiceState
    {
        get { return voiceState; }
        set 
        {
            if (voiceState != value)
            { 
                voice_state_change = true;
            }

            voiceState = value;

            if (voiceState == EVoiceState.Voice_Recording)
            {
                // Entering recording shows the remaining time at once rather than on the next
                // one-second tick.
                SetTime((int)VoiceManager.sdk.GetLastTime());
            }
        }
    }

    public void Init()
    {
        objLoading = transform.FindChild("Loading").gameObject;
        objRecording = transform.FindChild("Recording").gameObject;
        objCancel = transform.FindChild("Cancel").gameObject;


        labTime = transform.FindChild("Recording/lab_time").GetComponent<UILabel>();
        spVolume = transform.FindChild("Recording/volume").GetComponent<UISprite>();

        labTime.text = string.Empty;
    }

    void UpdateState()
    {
        objLoading.SetActive(iVoiceState == EVoiceState.Voice_Loading);
        objRecording.SetActive(iVoiceState == EVoiceState.Voice_Recording);
        objCancel.SetActive(iVoiceState == EVoiceState.Voice_Cancel);
    }

    void FixedUpdate()
    {
        if (voice_state_change)
        {
            voice_state_change = false;
            UpdateState();
        }

        if (Time.frameCount % 10 == 0)
        {
            // Folds the SDK volume into eight steps; e.g. 43 % 8 = 3 gives a fill of 0.42, and the
            // most is 0.98.
            spVolume.fillAmount = 0.14f * (VoiceManager.sdk.i_volume % 8);
        }
    }
    public void SetTime(int time)
    {
        // Only the last five seconds appear; zero, negatives and larger values blank the label.
        if (time > 0 && time <= 5)
        {
            labTime.text = time.ToString();
        }
        else
        {
            labTime.text = string.Empty;
        }
    }
}
