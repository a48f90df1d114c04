/*
 * A duel timer overlay with two phases. Show activates it with a waiting indicator and the time
 * label disabled, and EndWait hides the waiting indicator; both lazily resolve the child widgets
 * first.
 */
using UnityEngine;

public class UIDuelTimeShow : MonoBehaviour
{
    private bool bInit;
    private GameObject objWait;
    private UILabel labTime;
    private TweenScale tweenS;
    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        // The tween is taken from the time label itself, not from this object.
        this.objWait = base.transform.FindChild("objWait").gameObject;
        this.labTime = base.transform.FindChild("Lable_Time").GetComponent<UILabel>();
        this.tweenS = this.labTime.GetComponent<TweenScale>();
    }
    public void Show()
    {
        base.gameObject.SetActive(true);
        this.InitCompent();
        this.objWait.SetActive(true);
        this.labTime.enabled = false;
    }
    public void EndWait()
    {
        this.InitCompent();
        base.gameObject.SetActive(true);
        this.objWait.gameObject.SetActive(false);
    }
}
