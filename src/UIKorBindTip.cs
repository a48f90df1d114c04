/*
 * Prompt window whose GoBindUI jumps to the bind account window through a GoWayInfo request, then
 * closes itself.
 */
using UnityEngine;

public class UIKorBindTip : UIWindow
{
    public UIKorBindTip()
    {
    }

    public void GoBindUI()
    {
        GoWayInfo goWayInfo = new GoWayInfo();
        goWayInfo.OpenType = (int)eOpenType.JumpUI;
        goWayInfo.UIID = (int)UI_ID_NAME.UIKorBindAcc;
        goWayInfo.SpecialType = (int)eSpecialType.KorBind;
        goWayInfo.GoWay();
        base.Hide();
    }
}
