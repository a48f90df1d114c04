/*
 * Handles a join prompt. Any button click destroys the prompt, and Btn_Join first sends
 * MSGC2S_MISC_CHUANSONG with type 3 unless the current map ID is already 1301.
 */
using UnityEngine;

public class UIWorldWard : UIController {

    public override void OnUIEvent(string name, EUIEvent envent)
    {
        switch (name)
        {
            case "Btn_Join":
              JoinActive();
              break;
            case "Btn_Cancel":
            default:
              break;
        }
        Destroy(gameObject);
    }

    private void JoinActive()
    {
        if (SceneManager.CurMapInfo.MapID != 1301)
        {
            MSGC2S_MISC_CHUANSONG msg = new MSGC2S_MISC_CHUANSONG();
            msg.type = 3;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
    }
}
