/*
 * Shows floating property-change text through a HUDText child found on first use; ClearLeftTip
 * checks for null because it can run before ShowProChange has found that child.
 */
using UnityEngine;

public class UIProShow : UIWindow
{
    bool bInit=false;

    HUDText ShowTip; // 属性飘提示

    public UIProShow()
    { }

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        ShowTip = transform.FindChild("showtip").GetComponent<HUDText>();

    }

    public void ShowProChange(string str)
    {
        Init();
        ShowTip.Add(str, EMyColor.White, 0, ShowHUDType.CENTER, 26, null, UIWidget.Pivot.Left);
    }

    // 清除悬浮文本提示
    public void ClearLeftTip()
    {
        if (ShowTip != null)
        {
            ShowTip.ClearAll();
        } 
    }
}
