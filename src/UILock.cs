/*
 * A slide-to-unlock overlay. Init finds the slider and must run before SetLock. SetLock(true)
 * shows the overlay with the slider at 0 and sets the static IsLocked flag. Releasing the slider
 * at 0.99 or more unlocks it; releasing below that snaps it back to 0 a frame later.
 */
using UnityEngine;
public class UILock : MonoBehaviour
{
    public static bool IsLocked = false;
    private UISlider uiSlider;

    public void Init()
    {
        uiSlider = transform.Find("Slider").GetComponent<UISlider>();
        SetLock(false);
    }

    public void SetLock(bool block)
    {
        if (block)
        {
            uiSlider.value = 0f;
        }
        IsLocked = block;
        this.gameObject.SetActive(block);
    }

    public void onSliderChange()
    {

    }

    public void onPress()
    {
    }


    public void onRelease()
    {
        if (uiSlider.value < 0.99f)
        {
            SetZero();
        }
        else
        {
            SetLock(false);
        }
    }

    bool setzero = false;
    int waitFrameCount = 0;
    void SetZero()
    {
        // With a count of 1, the first LateUpdate takes it to 0 and the second takes it to -1, and
        // only then is the slider reset.
        waitFrameCount = 1;
        setzero = true;
    }

    void LateUpdate()
    {
        if (setzero)
        {
            waitFrameCount--;
            if (waitFrameCount < 0)
            {
                setzero = false;
                uiSlider.value = 0f;
            }
        }
    }
}
