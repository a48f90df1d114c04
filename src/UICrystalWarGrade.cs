/*
 * Resolves a slider and the two arrow sprites on its thumb once, then shows or hides the whole
 * window object on request.
 */
using System.Runtime.CompilerServices;
using UnityEngine;

public class UICrystalWarGrade : UIWindow
{
    private bool bInit;
    private UISlider Slider;
    private UISprite SprLArow;
    private UISprite SprRArow;
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.Slider = base.transform.FindChild("Slider").GetComponent<UISlider>();
        this.SprLArow = this.Slider.transform.FindChild("Thumb/arow1").GetComponent<UISprite>();
        this.SprRArow = this.Slider.transform.FindChild("Thumb/arow2").GetComponent<UISprite>();
        this.bInit = true;
    }
    /// <summary>
    /// Initialises first, so the widget fields are set even when the window first appears through
    /// this call.
    /// </summary>
    public void ShowWarGraderUI(bool bshow)
    {
        this.InitCompent();
        base.gameObject.SetActive(bshow);
    }
}
