
/*
 * Shows the matchmaking progress window for the match stored in DataManager.battleMatchiInfo. It
 * lists players found over the map's required count, the level range, the map name, and a running
 * timer. The timer starts from the server time elapsed since the match began, then counts up once
 * a second in FixedUpdate. Cancelling sends the cancel request, clears the stored match data, and
 * lets the UI manager update its matching indicator on hide.
 */
using UnityEngine;

public class UIBattleMatch : UIWindow
{
    int curMapID = 0;
    int matchTime = 0;

    UILabel labTime;    
    float updatetime = 1;

    public override void Show()
    {
        // Looked up on every Show because FixedUpdate writes to this label.
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        UpdateData();
        base.Show();
    }

    public void UpdateData()
    {
        MSGS2C_BATTLE_MATCHINFO info = UnitySingleton<DataManager>.Instance.battleMatchiInfo;
        if (info == null)
        {
            return;
        }

        BattleInfo binfo = UnitySingleton<DataManager>.Instance.GetBattleInfoByMapID(info.mapid);
        if (binfo == null)
        {
            return;
        }
        curMapID = info.mapid;
        // ServerTime is divided by 1000 before subtracting begintime. E.g. 1,000,050,000 becomes
        // 1,000,050, and with begintime 1,000,000 the timer starts at 50.
        matchTime = (int)((uint)(Global.ServerTime / 1000) - info.begintime);
        transform.FindChild("Lab_Num").GetComponent<UILabel>().text = info.playernum + "/" + binfo.number;
        transform.FindChild("Lab_Lv").GetComponent<UILabel>().text = info.minlevel + "～" + info.maxlevel;
        transform.FindChild("Lab_Name").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(binfo.NameStringID);
        labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
    }

    public void CancelMatch()
    {
        MSGC2S_BATTLE_CANCELMATCH msg = new MSGC2S_BATTLE_CANCELMATCH();
        msg.mapid = curMapID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        UnitySingleton<DataManager>.Instance.battleMatchiInfo = null;
        UnitySingleton<DataManager>.Instance.battleMapID = 0;
        Hide();
    }

    public override void Hide()
    {
        UnitySingleton<UIManager>.Instance.SetMatchingShow();
        base.Hide();
    }

    void FixedUpdate()
    {
        // Counts down one second of accumulated frame time, then adds one second to the display.
        updatetime -= Time.deltaTime;

        if (updatetime < 0.01f)
        {
            updatetime = 1f;

            matchTime++;
            labTime.text = MySingleton<Helper>.Instance.SetLastTimeShow(matchTime, 2);
        }
    }
}
