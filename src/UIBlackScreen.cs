/*
 * Full-screen fade overlay: a TweenAlpha on the bg sprite animates its opacity, while the panel's
 * starting render queue and the root BoxCollider are set per call. Both ShowBlack overloads bind
 * the components lazily before use.
 */
using UnityEngine;

/// <summary>
/// 黑屏UI
/// </summary>
public class UIBlackScreen: UIWindow
{
    private bool bInit = false;
    private TweenAlpha tweenA;
    private BoxCollider Collider;
    private UISprite sp;
    void InitCompent()
    {
        if (bInit)
            return;

        bInit = true;

        tweenA = transform.FindChild("bg").GetComponent<TweenAlpha>();
        // The tween starts disabled so nothing animates until a ShowBlack call configures it.
        tweenA.enabled = false;
        Collider = transform.GetComponent<BoxCollider>();
        sp = transform.FindChild("bg").GetComponent<UISprite>();
    }
    public void ShowEnd()
    {
        Hide();
    }
    public void ShowBlack(int type, float nTime, bool bCanClick, int deep = 0)
    {
        InitCompent();
        Show();
        tweenA.ResetToBeginning();
        tweenA.duration = nTime;
        // Type 1 fades from 0 to 1, type 2 from 1 to 0, and any other value holds at 1 for nTime;
        // sp.alpha is set to the start value at once so the first frame matches the tween.
        if (type == 1)
        {
            tweenA.from = sp.alpha = 0.0f;
            tweenA.to = 1.0f;
        }
        else if (type == 2)
        {
            tweenA.from = sp.alpha = 1.0f;
            tweenA.to = 0.0f;
        }
        else
        {
            tweenA.from = sp.alpha = 1.0f;
            tweenA.to = 1.0f;
        }
        tweenA.enabled = true;
        transform.GetComponent<UIPanel>().startingRenderQueue = deep == 0 ? 3300 : 3050;
        Collider.enabled = bCanClick;
    }

    /// <summary>
    /// Shows the sprite fully opaque with no animation; the render queue and collider keep whatever
    /// the last timed ShowBlack set.
    /// </summary>
    public void ShowBlack()
    {
        InitCompent();
        tweenA.enabled = false;
        sp.alpha = 1.0f;
        Show();
    }

}
