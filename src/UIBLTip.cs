/*
 * Window that shows centered floating text through a HUDText child named showtip, which is looked
 * up on the first ShowBLTip.
 */
using UnityEngine;

public class UIBLTip : UIWindow {
    HUDText hudText;
    private bool bInit = false;

    private void InitCompent() {
        if (bInit) {
            return;
        }
        bInit = true;
        hudText = transform.FindChild("showtip").GetComponent<HUDText>();
    }

    public void ShowBLTip(string str) {
        InitCompent();
        hudText.Add(str, EMyColor.White, 0, ShowHUDType.CENTER);
    }

    public void ClearBLTip() {
        // The null check covers ClearBLTip running before any ShowBLTip.
        if (hudText != null) {
            hudText.ClearAll();
        }
    }
}
