
/*
 * Shows the invitation received when a match is found, with a 60-second countdown on its OK
 * button. Show reads the invite from DataManager.battleMatchSuccess and stores its map ID.
 * EnterSelect sends the player's accept or decline for that map, and FixedUpdate counts the button
 * timer down.
 */
using UnityEngine;

public class UIBattleMatchTip : UIWindow
{
    int curMapID = 0;
    int time = 0;

    UILabel label;

    float updatetime = 1;

    public override void Show()
    {
        label = transform.FindChild("Btn_OK/_Label").GetComponent<UILabel>();
        MSGS2C_BATTLE_INVITEENTER msg = UnitySingleton<DataManager>.Instance.battleMatchSuccess;
        // With no invite or no config for its map, Show returns before base.Show, so the window
        // does not open.
        if (msg == null)
        {
            return;
        }
        BattleInfo binfo = UnitySingleton<DataManager>.Instance.GetBattleInfoByMapID(msg.mapid);
        if (binfo == null)
        {
            return;
        }

        curMapID = msg.mapid;
        // Displays the map name with its level range, e.g. "Name(30-40)".
        string battleName = UnitySingleton<DataManager>.Instance.GetString(binfo.NameStringID) + "(" + msg.minlevel + "-" + msg.maxlevel + ")";

        transform.FindChild("Lab_Tip").GetComponent<UILabel>().text = string.Format(UnitySingleton<DataManager>.Instance.GetString(150318), battleName);
        time = 60;
        transform.FindChild("Btn_OK/_Label").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(150086) + "(" + time + ")";

        base.Show();
    }

    public void EnterSelect(string name)
    {
        // Defaults to 0, so an unknown button name is also sent as a decline.
        byte state = 0;
        switch (name)
        {
            case "Btn_OK":
                state = 1;
                // Accepting clears the local matching state and stored map at once. Declining
                // leaves them unchanged.
                UnitySingleton<DataManager>.Instance.matchState = MatchState.MatchState_Free;
                UnitySingleton<DataManager>.Instance.battleMapID = 0;
                break;
            case "Btn_Cancel":
                state = 0;
                break;
        }

        MSGC2S_BATTLE_ENTERSELECT msg = new MSGC2S_BATTLE_ENTERSELECT();
        msg.mapid = curMapID;
        msg.result = state;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        base.Hide();
    }

    void FixedUpdate()
    {
        updatetime -= Time.deltaTime;

        if (updatetime < 0.01f)
        {
            updatetime = 1f;

            // Once the count reaches 0 the window hides without sending any accept or decline
            // message.
            time--;
            if (time <= 0)
            {
                Hide();
            }

            label.text = UnitySingleton<DataManager>.Instance.GetString(150086) + "(" + time + ")";
        }

    }
}
