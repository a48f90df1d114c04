/*
 * Loads the Check toggle from the player's hot key 9 on show and sends its state back as 1 or 0 on
 * hide.
 */
using UnityEngine;

public class UIGoldIslandHelp : UIWindow
{
    public override void Show()
    {
        transform.FindChild("Check").GetComponent<UIToggle>().Set(UnitySingleton<PlayerManager>.Instance.MainPlayer.HotKey[9] == 1);
        base.Show();
    }
    public override void Hide()
    {
        int check = transform.FindChild("Check").GetComponent<UIToggle>().value == true ? 1 : 0;
        PlayerManager.SendSetKey(9, (uint)check);
        base.Hide();
    }
}
