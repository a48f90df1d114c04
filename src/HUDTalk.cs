/*
 * Shows a speech bubble: it puts a localized string on a label, sizes the background to the
 * measured text, and hides the object once the given time has passed. Talk starts it, Update
 * counts down, and OnTalkEnd or Hide deactivates it.
 */
using UnityEngine;

public class HUDTalk : MonoBehaviour
{
    private const float baseX = 50f;
    private const float baseY = 20f;
    private UILabel talk_lab;
    private UISprite talk_bg;
    private float timelast = 5f;
    private bool talkStart;
    private bool bInit;
    private void Start()
    {
        this.InitCompent();
    }

    private void InitCompent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.talk_lab = base.transform.FindChild("talk_lab").GetComponent<UILabel>();
        this.talk_bg = base.transform.FindChild("talk_bg").GetComponent<UISprite>();
    }

    public void Talk(int lanID, float lasttime)
    {
        this.Talk(DataManager.Instance.GetString(lanID), lasttime);
    }

    private void Talk(string talk, float lasttime)
    {
        this.InitCompent();
        // An empty string leaves the bubble unchanged and hidden.
        if (!string.IsNullOrEmpty(talk))
        {
            this.talk_lab.text = talk;
            this.timelast = lasttime;
            // NGUIText is set up from this label's font first, so CalculatePrintedSize measures
            // the text as the label will draw it.
            NGUIText.finalSize = this.talk_lab.defaultFontSize;
			this.talk_lab.UpdateNGUIText();
            this.SetBgSize(NGUIText.CalculatePrintedSize(talk));
            this.talkStart = true;
            base.gameObject.SetActive(true);
        }
    }

    private void Update()
    {
        // A duration of zero or less never counts down, so that bubble stays until Hide is called.
        if (this.timelast > 0f && this.talkStart)
        {
            this.timelast -= Time.deltaTime;
            if (this.timelast < 0f)
            {
                this.OnTalkEnd();
            }
        }
    }

    private void OnTalkEnd()
    {
        this.talkStart = false;
        base.gameObject.SetActive(false);
    }

    public void Hide()
    {
        this.OnTalkEnd();
    }

    /// <summary>
    /// Adds fixed padding of 50 by 20; text measuring 200 by 24 gives a background of 250 by 44.
    /// </summary>
    private void SetBgSize(Vector2 v)
    {
        this.talk_bg.width = (int)(50f + v.x);
        this.talk_bg.height = (int)(20f + v.y);
    }
}
