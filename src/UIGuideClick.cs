/*
 * Ends a guide step when this object is clicked (type 1) or pressed down (type 2), passing next to
 * UIManager.OnGuideEnd.
 */
using System;
using UnityEngine;

public class UIGuideClick : MonoBehaviour
{
    private int next = 0;
    private int type = 0;

    public void SetGuide(int next, int ontype)
    {
        this.type = ontype;
        this.next = next;
    }

    private void OnClick()
    {
        if (this.type == 1)
        {
            UnitySingleton<UIManager>.Instance.OnGuideEnd(this.next);
            // Removing the component makes the step fire only once; other type values never fire.
            UnityEngine.Object.Destroy(this);
        }
    }

    private void OnPress(bool bPressed)
    {
        if (this.type != 2)
        {
            return;
        }
        if (bPressed)
        {
            UnitySingleton<UIManager>.Instance.OnGuideEnd(this.next);
            UnityEngine.Object.Destroy(this);
        }
    }
}
