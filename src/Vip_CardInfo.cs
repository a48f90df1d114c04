/*
 * Fills one VIP card button from a VipCardInfo: its description string, icon sprite and price.
 * Show and ShowRenew share the lazily found labels, and ShowRenew also writes the renewal text.
 */
using UnityEngine;

public class Vip_CardInfo : MonoBehaviour
{
    private UILabel labDesc;
    private UILabel labNum;
    private UISprite Icon;

    private bool bInit = false;
    private void Init()
    {
        if (bInit) { return; } bInit = true;

        labDesc = transform.FindChild("labDes").GetComponent<UILabel>();
        Icon = transform.FindChild("Icon").GetComponent<UISprite>();
        labNum = transform.FindChild("labNum").GetComponent<UILabel>();
    }

    public void Show(VipCardInfo info)
    {
        Init();
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(info.Str);
        Icon.spriteName = info.Icon;
		
        labNum.text = info.Price.ToString();
    }

    public void ShowRenew(VipCardInfo info)
    {
        Init();
        // labRenew is looked up on each call rather than cached in Init, so ShowRenew works only
        // on cards that have that child.
        transform.FindChild("labRenew").GetComponent<UILabel>().text = UnitySingleton<DataManager>.Instance.GetString(info.RenewDes);
        labDesc.text = UnitySingleton<DataManager>.Instance.GetString(info.Str);
        Icon.spriteName = info.Icon;

        labNum.text = info.Price.ToString();
    }
}
