/*
 * Asks the player to accept entry into the map in the static curMapID, with a 60-second countdown
 * on the OK button. OK sends an enter-select result of 1 and Cancel sends 0. When the countdown
 * reaches zero, FixedUpdate sends 0 by itself. Each of these paths then hides the window.
 */
using UnityEngine;

public class UIArenaMatchTip : UIWindow {

    private float updatetime = 1f;
    private int time;
    private UILabel label;
    public static int curMapID;
    public override void Show() 
    {
        label = transform .FindChild ("Btn_OK/_Label").GetComponent <UILabel >();
        transform.FindChild("Lab_Tip").GetComponent<UILabel>().text =
            string.Format(UnitySingleton<DataManager>.Instance.GetString(150699), UnitySingleton<DataManager>.Instance.GetString(UnitySingleton<SceneManager>.Instance.GetMapName(curMapID)));
        time = 60;
        label.text = UnitySingleton<DataManager>.Instance.GetString(150086) + "(" + time + ")";
        base.Show();
    }

    public void EnterSelect(string name)
    {
        // Defaults to 0, so any name other than Btn_OK is sent as a refusal.
        byte result = 0;
        switch (name)
        {
            case "Btn_OK":
                result = 1;
                break;

            case "Btn_Cancel":
                result = 0;
                break;
        }
        MSGC2S_PVP_ENTERSELECT msg = new MSGC2S_PVP_ENTERSELECT();
        msg.mapid = curMapID;
        msg.result = result;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        this.Hide();
    }


    void FixedUpdate()
    {
        // The counter starts at 1 and steps by the fixed timestep, so time drops by one about once
        // a second; for example, 60 becomes 59.
        updatetime -= Time.deltaTime;
        if (updatetime < 0.01f)
        {
            updatetime = 1f;
            time--;
            if (time <= 0)
            {
                MSGC2S_PVP_ENTERSELECT msg = new MSGC2S_PVP_ENTERSELECT();
                msg.mapid = curMapID;
                msg.result = 0;
                UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
                this.Hide();
            }
            label.text = UnitySingleton<DataManager>.Instance.GetString(150086) + "(" + time + ")";
         
        }
    }
}
