/*
 * Fills its labels from DataManager when shown, then keeps the elapsed-time label running on its
 * own one-second tick.
 */
using UnityEngine;

/// <summary>
/// Waiting window of a dungeon room's match (DataManager.UpdateMatchTime): the room, the roles
/// waiting and the time waited; cancel leaves the queue, hide leaves the bottom match button.
/// </summary>
public class UIRoomMatch : UIWindow
{
    int matchTime = 0;

    UILabel labTime;
    float updatetime = 1;

    public override void Show()
    {
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        TeamTargetInfo info = UnitySingleton<DataManager>.Instance.GetTeamInfoByRoomIndex(UnitySingleton<DataManager>.Instance.matchRoomID);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = info != null ? UnitySingleton<DataManager>.Instance.GetString(info.DesID) : string.Empty;
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.playerNum.ToString();
        // Elapsed seconds since the match began: the difference is divided by 1000, so a
        // difference of 95000 shows as 95 seconds.
        matchTime = (int)((Global.ServerTime - UnitySingleton<DataManager>.Instance.matchBeginTime) / 1000);
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
        base.Show();
    }

    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btn_Cancel":
                MSGC2S_MATCHROOM_CANCEL msg = new MSGC2S_MATCHROOM_CANCEL();
                msg.index = UnitySingleton<DataManager>.Instance.matchRoomID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                Hide();
                break;

            case "btn_Hide":
                // Only btn_Cancel sends a cancel for matchRoomID; this button calls
                // SetMatchingShow and closes the window while the match keeps running.
                UnitySingleton<UIManager>.Instance.SetMatchingShow();
                Hide();
                break;
        }
    }

    /// <summary>
    /// After Show the count advances locally by one per second of game time instead of being
    /// recomputed from server time.
    /// </summary>
    void FixedUpdate()
    {
        updatetime -= Time.deltaTime;

        if (updatetime < 0.01f)
        {
            updatetime = 1f;

            matchTime++;
            labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
        }
    }
}
