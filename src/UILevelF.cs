/*
 * Shows a time line and a state line built from the static message UILevelF.msg, with texts chosen
 * by the message's state. Show builds both texts and opens the window. For the counting state,
 * FixedUpdate then lowers the remaining time in one-minute steps, and it re-runs Show whenever the
 * static IsRefreshUI flag is set.
 */
using UnityEngine;

public class UILevelF : UIWindow
{
    private bool bInit;
    private UILabel labTime;
    private UILabel labS;
    private int Times;
    /// <summary>
    /// Shared by all instances and read directly by Show, so it must be assigned before the window
    /// is shown.
    /// </summary>
    public static MSGS2C_FENGYIN_INFO msg;
    public static bool IsRefreshUI;
    /// <summary>
    /// True only while the remaining time is known and counting down; it gates the per-minute
    /// update in FixedUpdate.
    /// </summary>
    private bool bUpdateCDT;
    /// <summary>
    /// Seconds left until the next one-minute tick.
    /// </summary>
    private float updatetime = 60f;
    private void InitComponent()
    {
        if (this.bInit)
        {
            return;
        }
        this.bInit = true;
        this.labTime = base.transform.FindChild("Lab_Time").GetComponent<UILabel>();
        this.labS = base.transform.FindChild("Lab_State").GetComponent<UILabel>();
    }
    public override void Show()
    {
        this.InitComponent();
        this.bUpdateCDT = false;
        string timeText = string.Empty;
        string stateText = string.Empty;
        // A closed state returns before base.Show, so the window is not opened and the labels keep
        // their earlier text.
        if (UILevelF.msg.openclose == 0)
        {
            return;
        }
        // Remaining seconds are the end time minus the server time converted from milliseconds.
        // For example, endtime 1000 and ServerTime 940000 give 1000 - 940 = 60.
        if (UILevelF.msg.endtime != 0)
        {
            this.Times = UILevelF.msg.endtime - (int)(Global.ServerTime / 1000UL);
        }
        // State 0 shows fixed texts plus the next level, if any. A playernum or endtime of -1
        // shows an unknown time. Otherwise the countdown, the level, curnum and playernum are
        // shown, and the minute updates start.
        if (UILevelF.msg.state == 0)
        {
            timeText = UnitySingleton<DataManager>.Instance.GetString(900359);
            stateText = UnitySingleton<DataManager>.Instance.GetString(900361);
            // The line break is added only when the first part is non-empty, so a missing string
            // does not leave a leading blank line.
            if (!string.IsNullOrEmpty(stateText))
            {
                stateText += "\n";
            }
            if (UILevelF.msg.nextlevel != 0)
            {
                stateText += string.Format(UnitySingleton<DataManager>.Instance.GetString(900362), this.SetLevel(UILevelF.msg.nextlevel));
            }
        }
        else if (UILevelF.msg.playernum == -1 || UILevelF.msg.endtime == -1)
        {
            timeText = string.Format(UnitySingleton<DataManager>.Instance.GetString(900364), "？？？");
            stateText = string.Format(UnitySingleton<DataManager>.Instance.GetString(900363), this.SetLevel(UILevelF.msg.level), UILevelF.msg.expfactor);
            if (!string.IsNullOrEmpty(stateText))
            {
                stateText += "\n";
            }
            if (UILevelF.msg.nextlevel != 0)
            {
                stateText += string.Format(UnitySingleton<DataManager>.Instance.GetString(900362), this.SetLevel(UILevelF.msg.nextlevel));
            }
        }
        else
        {
            timeText = string.Format(UnitySingleton<DataManager>.Instance.GetString(900364), MySingleton<Helper>.Instance.SetDayTimeShow(this.Times, 1));
            if (!string.IsNullOrEmpty(timeText))
            {
                timeText += "\n";
            }
            timeText += string.Format(UnitySingleton<DataManager>.Instance.GetString(900365), this.SetLevel(UILevelF.msg.level), UILevelF.msg.curnum, UILevelF.msg.playernum);
            stateText = string.Format(UnitySingleton<DataManager>.Instance.GetString(900363), this.SetLevel(UILevelF.msg.level), UILevelF.msg.expfactor);
            if (!string.IsNullOrEmpty(stateText))
            {
                stateText += "\n";
            }
            if (UILevelF.msg.nextlevel != 0)
            {
                stateText += string.Format(UnitySingleton<DataManager>.Instance.GetString(900362), this.SetLevel(UILevelF.msg.nextlevel));
            }
            this.bUpdateCDT = true;
        }
        this.labTime.text = timeText;
        this.labS.text = stateText;
        base.Show();
    }
    private void SetTimeShow()
    {
        string timeText = string.Empty;
        timeText = string.Format(UnitySingleton<DataManager>.Instance.GetString(900364), MySingleton<Helper>.Instance.SetDayTimeShow(this.Times, 1));
        if (!string.IsNullOrEmpty(timeText))
        {
            timeText += "\n";
        }
        timeText += string.Format(UnitySingleton<DataManager>.Instance.GetString(900365), this.SetLevel(UILevelF.msg.level), UILevelF.msg.curnum, UILevelF.msg.playernum);
        this.labTime.text = timeText;
    }
    /// <summary>
    /// Levels up to 370 use one format with the level itself. Higher levels use another format with
    /// the amount above 370, so 375 formats as 5.
    /// </summary>
    private string SetLevel(int lv)
    {
        if (lv <= 370)
        {
            return string.Format(UnitySingleton<DataManager>.Instance.GetString(500169), lv);
        }
        return string.Format(UnitySingleton<DataManager>.Instance.GetString(500170), lv - 370);
    }
    public override void Hide()
    {
        base.Hide();
    }
    /// <summary>
    /// While counting, updatetime is reset to 60 each time it runs out, and Times drops by 60
    /// seconds. For example, Times 90 becomes 30, then -30. At -30 it is clamped to 0 and redrawn,
    /// which ends the countdown in the same step.
    /// </summary>
    private void FixedUpdate()
    {
        if (this.bUpdateCDT)
        {
            this.updatetime -= Time.deltaTime;
            if (this.updatetime < 0.01f)
            {
                this.updatetime = 60f;
                if (this.Times > 0)
                {
                    this.Times -= 60;
                    this.SetTimeShow();
                }
                if (this.Times <= 0)
                {
                    this.bUpdateCDT = false;
                    this.Times = 0;
                    this.SetTimeShow();
                }
            }
        }
        // Clears the flag before calling Show, so each request refreshes the window once.
        if (UILevelF.IsRefreshUI)
        {
            UILevelF.IsRefreshUI = false;
            this.Show();
        }
    }
}
