/*
 * Window subclass whose Show and Hide only call the UIWindow versions.
 */
using UnityEngine;

public class UIFindKey : UIWindow
{
    public void InitCompnent()
    {
    }

    public override void Hide()
    {
        base.Hide();
    }

    public override void Show()
    {
        base.Show();
    }
}
