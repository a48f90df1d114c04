using UnityEngine;

public class UIKorBindTip : UIWindow
{
    public UIKorBindTip()
    {
    }

    public void GoBindUI()
    {
        GoWayInfo goWayInfo = new GoWayInfo();
        goWayInfo.OpenType = eOpenType.JumpUI;
        goWayInfo.UIID = UI_ID_NAME.UILianJie;
        goWayInfo.SpecialType = eSpecialType.KorBind;
        goWayInfo.GoWay();
        base.Hide();
    }
}
