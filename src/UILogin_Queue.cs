/*
 * Shows the login queue screen with the player's rank, an estimated wait and a loading tip. Queue
 * data is passed in through the static LQueueInfo. Show renders it at once, and FixedUpdate
 * renders any newer value that arrives later, then clears it so each update is drawn only once.
 * Cancelling removes the login pet and the main player, closes the game connection and returns to
 * the server list.
 */
using UnityEngine;

public class UILogin_Queue : UIWindow
{
    /// <summary>
    /// Show reads this field without a null check, so it must be set before Show is called.
    /// </summary>
    public static SendRankListWaiting LQueueInfo;
    private UILabel lab_QueueNum;       //当前玩家排队人数
    private UILabel lab_QueueTime;      //预计排队时间
    private UILabel lab_GameTips;       //游戏tips
    /// <summary>
    /// Has no guard, so the labels are looked up again each time Show runs.
    /// </summary>
    void Init()
    {
        lab_QueueNum = transform.FindChild("Lab_QueueNum").GetComponent<UILabel>();
        lab_QueueTime = transform.FindChild("Lab_QueueTime").GetComponent<UILabel>();
        lab_GameTips = transform.FindChild("Lab_GameTips").GetComponent<UILabel>();
    }

    public override void Show()
    {
        Init();
        base.Show();
        UIManager.Instance.ShowServerWait(false, true);
        ShowQueueInfo();
    }

    /// <summary>
    /// 当前信息显示
    /// </summary>
    void ShowQueueInfo()
    {
        lab_QueueNum.text = string.Format(DataManager.Instance.GetString(190203),LQueueInfo.rank.ToString());
        // The wait is cut to an int and divided by 60 with integer division, so 150 gives 2. Below
        // 60 shows string 190204. From 60 up to 3659 it shows the minute count, and 3659 gives 60.
        // From 3660 on, the value is 61 or more and string 190206 is shown instead.
        int time = (int)LQueueInfo.waittime;
        if ((time / 60) < 1)
        {
            lab_QueueTime.text = DataManager.Instance.GetString(190204);
        }
        else
        {
            if((time / 60) <= 60)
                lab_QueueTime.text = string.Format(DataManager.Instance.GetString(190205), (time / 60).ToString());
            else
                lab_QueueTime.text = DataManager.Instance.GetString(190206);
        }
        SetTip();
    }

    void SetTip()
    {
        string lastTips = DataManager.Instance.GetLoadingTips();
        // If DataManager has no loading tip, the tip from the app config is used.
        if (lastTips == string.Empty)
        {
            lastTips = DataManager.AppConfig._LoadingTips.Str;
        }
        lab_GameTips.text = lastTips;
    }
    /// <summary>
    /// 点击按钮事件
    /// </summary>
    public void _OnClick(string name)
    {
        if (name == "Btn_CancelQueue")
        {
            // Pet and player cleanup runs before the game connection is closed and the server list
            // is reopened.
            Hide();
            UnitySingleton<PetManager>.Instance.ClearLoginPet();
            UnitySingleton<PlayerManager>.Instance.DelPlayer(UnitySingleton<PlayerManager>.Instance.MainPlayerID);
            UnitySingleton<NetManager>.Instance.GetGameNet().Quit();
            UnitySingleton<UIManager>.Instance.GetUILoginCtrl().ShowServer();
        }
    }

    /// <summary>
    /// Polls the static field so that queue updates set from elsewhere reach the labels on the next
    /// physics tick.
    /// </summary>
    void FixedUpdate()
    {
        if(LQueueInfo != null)
        {
            ShowQueueInfo();
            LQueueInfo = null;
        }
    }
}
