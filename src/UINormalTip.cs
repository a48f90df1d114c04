/// <summary>
/// Floating tip display with three HUDText channels, which are looked up on first use. System tips
/// go to sysBase, other normal tips go to showPropChange, and ShowNewTip writes to newTip. ClearTip
/// empties all three.
/// </summary>
public class UINormalTip : UIWindow
{
    protected HUDText newTip;
    protected HUDText sysBase;
    protected HUDText showPropChange;

    private bool bInit = false;

    /// <summary>
    /// Both show methods call this first, so callers need no setup step.
    /// </summary>
    private void InitCompent()
    {
        if (bInit)
            return;
        bInit = true;
        sysBase = transform.FindChild("sysBase").GetComponent<HUDText>();
        showPropChange = transform.FindChild("showProp").GetComponent<HUDText>();
        newTip = transform.FindChild("tipNew").GetComponent<HUDText>();
    }

    public void ShowNormalTip(bool bSystem, string str, EMyColor color, float dTime = 0f, ShowHUDType sType = ShowHUDType.CENTER)
    {
        InitCompent();
        if (bSystem)
        {
            sysBase.Add(str, color, dTime, sType, 24, null, UIWidget.Pivot.Center);
        }
        else
        {
            showPropChange.Add(str, color, dTime, sType, 24, null, UIWidget.Pivot.Center);
        }
    }

    public void ShowNewTip(string str, EMyColor color, float dTime = 0f, ShowHUDType sType = ShowHUDType.CENTER)
    {
        InitCompent();
        newTip.Add(str, color, dTime, sType, 24, null, UIWidget.Pivot.Center);
    }

    public void ClearTip()
    {
        // Before the first tip is shown the channel references are unset, so clearing is skipped.
        if (!bInit)
            return;
        sysBase.ClearAll();
        newTip.ClearAll();
        showPropChange.ClearAll();
    }

}
