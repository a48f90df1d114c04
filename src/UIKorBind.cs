/*
 * Window that offers account binding. Show displays the bind reward item and shows the BindGoogle
 * button only when app config function 47 is enabled. Each bind method starts a custom SDK login
 * with a prefixed login key, then closes the window.
 */
using UnityEngine;
using MiniJSON;

public class UIKorBind : UIWindow
{
    public UIKorBind()
    {
    }

    public override void Show()
    {
        base.Show();
        transform.FindChild("Item_BindReward").GetComponent<Item_Good>().SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(OtherSetting.BindRewardIndex), OtherSetting.BindRewardNum, false);
        transform.FindChild("Btn_BindGoogle").gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(47));
    }

    public void BindGoogle()
    {
        SDKManager.sdk.LoginCustom("5_" + Helper.GetLoginKeyKor());
        base.Hide();
    }

    public void BindFaceBook()
    {
        SDKManager.sdk.LoginCustom("4_" + Helper.GetLoginKeyKor());
        base.Hide();
    }
}
