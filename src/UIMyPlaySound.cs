/*
 * Plays the sound click_sound_id when NGUI sends OnClick to this object.
 */
using UnityEngine;

public class UIMyPlaySound : MonoBehaviour {

    public int click_sound_id;

    void OnClick()
    {
        UnitySingleton<SoundManager>.Instance.PlayClickSound(click_sound_id);
    }
}
