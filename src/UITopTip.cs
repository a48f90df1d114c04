/*
 * Shows a transient tip for three seconds in two styles: ShowTip in red at size 24 with a
 * background, and ShowWorldTip in yellow at size 28 without one. FixedUpdate counts down and
 * deactivates the object when time runs out, clearing the remembered text.
 */
using UnityEngine;

public class UITopTip : MonoBehaviour
{
    private UILabel labTip;
    private TweenScale tweenScale;
    private bool bInit;
    private GameObject objBg;
    /// <summary>
    /// Holds the text currently on screen; a repeated call with the same text is ignored, so it
    /// does not restart the timer or the tween.
    /// </summary>
    private string curshowStr = string.Empty;
    private float showTime = 3f;
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labTip = base.transform.FindChild("Label_Tip").GetComponent<UILabel>();
        this.tweenScale = base.GetComponent<TweenScale>();
        this.objBg = base.transform.FindChild("sprBg").gameObject;
    }
    /// <summary>
    /// Clears the remembered text so that the same message shows again and restarts its timer.
    /// </summary>
    public void ForceShowTip(string str)
    {
        this.curshowStr = string.Empty;
        this.ShowTip(str);
    }
    public void ShowTip(string str)
    {
        this.InitCompent();
        if (str == this.curshowStr)
        {
            return;
        }
        base.gameObject.SetActive(true);
        this.showTime = 3f;
        this.labTip.text = str;
        this.labTip.color = Color.red;
        this.labTip.fontSize = 24;
        this.curshowStr = str;
        this.objBg.SetActive(true);
        this.tweenScale.ResetToBeginning();
        this.tweenScale.enabled = true;
    }
    public void ShowWorldTip(string str)
    {
        this.InitCompent();
        if (str == this.curshowStr)
        {
            return;
        }
        base.gameObject.SetActive(true);
        this.showTime = 3f;
        this.labTip.text = str;
        this.labTip.color = Color.yellow;
        this.labTip.fontSize = 28;
        this.curshowStr = str;
        this.objBg.SetActive(false);
        this.tweenScale.ResetToBeginning();
        this.tweenScale.enabled = true;
    }
    /// <summary>
    /// Runs only while the object is active, so the timer stops once the tip hides; each show
    /// resets it to 3 seconds.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.showTime <= 0.01f)
        {
            this.showTime = 3f;
            this.curshowStr = string.Empty;
            base.gameObject.SetActive(false);
            return;
        }
        this.showTime -= Time.deltaTime;
    }
}
