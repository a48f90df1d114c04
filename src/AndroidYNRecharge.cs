/*
 * Recharge window that writes the player's gem count into ObjMyGem/Label_MyGem on Show; each of
 * its two buttons asks SDKManager.sdk to try a named function and then closes the window.
 */
using UnityEngine;

public class AndroidYNRecharge : UIWindow
{
    public override void Show()
    {
        base.Show();
        this.transform.FindChild("ObjMyGem/Label_MyGem").GetComponent<UILabel>().text = GameCurrency.Gem.ToString();
    }

    public void ShowATM()
    {
        SDKManager.sdk.TryCallFunction("YueNanATMCZJK");
        Hide();
    }

    public void SHowSF()
    {
        SDKManager.sdk.TryCallFunction("YueNanDSFCZJK");
        Hide();
    }

    public override void Hide()
    {
        base.Hide();
    }

}
