/*
 * Shows PVP matching progress. SetData reads the static msgInfo for the map name, the player count
 * out of 6, and the seconds elapsed since msgInfo.begintime. FixedUpdate adds one to that count
 * each second and re-runs SetData whenever bRefresh is set. Cancel sends a cancel request for the
 * stored map id and hides the window.
 */
using UnityEngine;

public class UIArenaMatch : UIWindow
{
    private float updatetime = 1f;
    private int roomID;
    private int matchTime;
    private UILabel labTime;

    public static bool bRefresh = false;

    /// <summary>
    /// Set by other code before Show or before bRefresh is raised. When it is null, SetData hides
    /// the window.
    /// </summary>
    public static MSGS2C_PVP_MATCHINFO msgInfo;
    public override void Show()
    {
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        SetData();
        base.Show();
    }
    public override void Hide()
    {
        base.Hide();
    }
    public void _OnClick(string name)
    {
        switch (name)
        {
            case "btn_Cancel":
                MSGC2S_PVP_CANCELMATCH msg = new MSGC2S_PVP_CANCELMATCH();
                msg.mapid = roomID;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                Hide();
                break;

            case "btn_Hide":
                UnitySingleton<UIManager>.Instance.SetMatchingShow();
                Hide();
                break;
        }
    }
    public void SetData()
    {
        if (msgInfo == null)
        {
            Hide();
            return;
        }

        if (labTime == null)
        {
            labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        }
        roomID = msgInfo.mapid;

        // ServerTime divided by 1000 is compared with begintime. For example, ServerTime 1,000,000
        // and begintime 940 give 60.
        matchTime = (int)(Global.ServerTime / 1000 - msgInfo.begintime);
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName(roomID));
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = msgInfo.playernum + " / " + 6;
    }

    void FixedUpdate()
    {
        if (bRefresh)
        {
            bRefresh=false;
            SetData();
        }

        // Inside FixedUpdate, Time.deltaTime is the fixed timestep, so the counter starting at 1
        // drops below 0.01 about once a second and the shown time grows by one.
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f)
        {
            updatetime = 1f;
            matchTime += 1;
            labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
        }
    }
}
