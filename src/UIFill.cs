/*
 * Shows an icon with a fill mark over it: the icon and mark child sprites are found on Awake, and
 * each setter first calls Init if it has not run, so setters work even before Awake.
 */
using UnityEngine;

public class UIFill : MonoBehaviour
{
    private UISprite Icon;
    private bool bInit;
    private UISprite Mark;

    private void Awake()
    {
        this.Init();
    }

    public void Init()
    {
        this.Icon = base.transform.FindChild("icon").GetComponent<UISprite>();
        this.Mark = base.transform.FindChild("mark").GetComponent<UISprite>();
        this.bInit = true;
    }

    public void SetActive(bool b)
    {
        if (!this.bInit)
        {
            this.Init();
        }
        base.gameObject.SetActive(b);
    }

    public void SetFill(float fill)
    {
        if (!this.bInit)
        {
            this.Init();
        }
        // fillAmount is the drawn fraction of the mark sprite, so 0.25 shows a quarter of it.
        this.Mark.fillAmount = fill;
    }

    public void SetIcon(string icon)
    {
        if (!this.bInit)
        {
            this.Init();
        }
        this.Icon.spriteName = icon;
    }
}
