/*
 * Mirrors a checkbox to a player hotkey setting: Show ticks it when HotKey[9] is 1, and Hide sends
 * the box's state as 1 or 0 through PlayerManager.SendSetKey with key 10.
 */
using UnityEngine;

public class UIBloodyBattleHelp : UIWindow {

    public override void Show()
    {
        transform.FindChild("Check").GetComponent<UIToggle>().Set(UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[9] == 1);
        base.Show();
    }

    public override void Hide()
    {
        int ioo = transform.FindChild("Check").GetComponent<UIToggle>().value ? 1 : 0;
        PlayerManager.SendSetKey(10, (uint)ioo);
        base.Hide();
    }
}
