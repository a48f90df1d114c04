/*
 * Pops up achievements as they are reached, one at a time. AddAchieveReach appends to a static
 * queue, shared by every instance, and starts the display only when nothing is showing. SetData
 * takes the head entry, fills the popup and removes the entry from the queue. FixedUpdate counts
 * five seconds down and then calls SetData again for the next entry. An empty queue hides the
 * window.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIAchieveReach : UIWindow
{
    private bool bInit;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labReward = transform.FindChild("Lab_Reward").GetComponent<UILabel>();
        labPoint = transform.FindChild("Lab_Point").GetComponent<UILabel>();
        Icon = transform.FindChild("Icon").GetComponent<UISprite>();
    }

    private UILabel labName;
    private UILabel labReward;
    private UILabel labPoint;
    private UISprite Icon;
    public static List<AchievementQueue> showList = new List<AchievementQueue>();
    /// <summary>
    /// Null entries are dropped here. While an entry is showing, new ones only wait in the queue.
    /// </summary>
    public void AddAchieveReach(AchievementQueue info)
    {
        if (info == null)
        {
            return;
        }

        showList.Add(info);

        if (!bShow)
        {
            SetData();
        }
    }
    public void SetData()
    {
        Init();

        AchievementQueue info = null;

        if (showList.Count > 0)
        {
            info = showList[0];

            // A null head can only come from a direct write to the public static list. It is
            // removed and the window is hidden, and the rest of the queue waits for the next
            // SetData.
            if (info == null)
            {
                showList.RemoveAt(0);
                Hide();
                return;
            }
            showtime = 5;
            bShow = true;
            labName.text = UnitySingleton<DataManager>.Instance.GetString(info.StringID);
            labPoint.text = info.Point.ToString();
            labReward.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(info.TextID), info.FinalValue);
            Icon.spriteName = info.Icon;

            showList.RemoveAt(0);
           base.Show(); 
        }
        else
        {
            Hide();
        }
    }
    private float showtime = 5;
    private bool bShow = false;
    /// <summary>
    /// Time.deltaTime inside FixedUpdate returns the fixed step, so the 5-second countdown advances
    /// once per physics step.
    /// </summary>
    void FixedUpdate()
    {
        if (bShow)
        {
            showtime -= Time.deltaTime;
            if (showtime < 0)
            {
                SetData();
            }
        }
    }
    bool NowIsTemporarilyHide = false;
    /// <summary>
    /// Unlike Hide, this leaves bShow set, so showing state is not cleared.
    /// </summary>
    public void TemporarilyHide()
    {

        base.Hide();
    }

    /// <summary>
    /// Shows the window and then advances at once, displaying the next queued entry, or hiding
    /// again if the queue is empty.
    /// </summary>
    public void TryShow()
    {
        base.Show();
        OnClick();
    }
    /// <summary>
    /// Clearing bShow stops the countdown and lets the next AddAchieveReach start a new display.
    /// </summary>
    public override void Hide()
    {

        bShow = false;
        NowIsTemporarilyHide = false;
        base.Hide();
    }

    public void OnClick()
    {
        SetData();
    }

}
