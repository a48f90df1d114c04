/*
 * Shows queued battle notices one at a time as a short animation. AddNotify puts a type number
 * into the queue. While no animation is running, FixedUpdate takes the first entry, maps it to a
 * text string, and starts a scale-in. When the scale-in finishes it calls DoFly, and when the
 * fly-out finishes it calls ShowEnd, which clears the busy flag so the next entry can play.
 */
using System.Collections.Generic;

using UnityEngine;

public class UIBattleNotify : UIWindow
{
    UISprite spr;
    UILabel lab;

    TweenPosition tp;
    TweenScale ts;

    /// <summary>
    /// True from the start of a notice until the fly-out tween finishes. While true, the queue is
    /// not read.
    /// </summary>
    bool start;

    List<int> showList = new List<int>();


    float updatetime = 0.5f;

    public override void Show()
    {
        spr = transform.FindChild("Tip/Sprite").GetComponent<UISprite>();
        lab = transform.FindChild("Tip/Label").GetComponent<UILabel>();

        tp = transform.FindChild("Tip").GetComponent<TweenPosition>();
        ts = transform.FindChild("Tip").GetComponent<TweenScale>();

        // The tip stays hidden until the first notice is taken from the queue.
        tp.gameObject.SetActive(false);

        base.Show();
    }

    public void AddNotify(int type)
    {
        showList.Add(type); 
    }

    void ShowNotify()
    {
        if (showList.Count > 0)
        {
            int descID = 0;
            // Types 1, 2 and 3 each select a fixed string. Any other type leaves descID at 0 and
            // still plays the animation.
            switch (showList[0])
            {
                case 1:
                    descID = 150475;
                    break;
                case 2:
                    descID = 150476;
                    break;
                case 3:
                    descID = 150567;
                    break;
            }
            lab.text = UnitySingleton<DataManager>.Instance.GetString(descID);
            showList.RemoveAt(0);
            start = true;

            tp.gameObject.SetActive(true);
            DoScale();
        }
    }

    public void DoScale()
    {
        ts.transform.localPosition = Vector3.zero;
        ts.from = new Vector3(5, 5, 1);
        ts.to = Vector3.one;
        ts.delay = 0.2f;
        ts.style = UITweener.Style.Once;
        // EventDelegate calls DoFly by name, so renaming it or making it non-public breaks the
        // chain.
        EventDelegate ed = new EventDelegate(this, "DoFly");
        ts.onFinished.Add(ed);
        ts.ResetToBeginning();
        ts.enabled = true;
    }

    public void DoFly()
    {
        tp.transform.localPosition = Vector3.zero;
        tp.from = Vector3.zero;
        // Slides the tip 1500 units to the right after a 0.3 s delay. ShowEnd is also called by
        // name.
        tp.to = new Vector3(1500, 0, 0);
        tp.delay = 0.3f;
        tp.style = UITweener.Style.Once;
        EventDelegate ed = new EventDelegate(this, "ShowEnd");
        tp.onFinished.Add(ed);
        tp.ResetToBeginning();
        tp.enabled = true;
    }

    public void ShowEnd()
    {
        start = false;
    }

    void FixedUpdate()
    {
        if (!start)
        {
            ShowNotify();
        }
    }
}
