/*
 * A buff row showing an icon, a name and a countdown formatted through a localized pattern, next
 * to an empty buff window type.
 */
using UnityEngine;

public class Item_PBuffInfo : MonoBehaviour
{
    bool bInit;
    UISprite sprIcon;
    UILabel labName;
    UILabel labInfo;
    /// <summary>
    /// The default type of 1 shows no countdown.
    /// </summary>
    int showType = 1;
    uint lastTime = 0;
    int lastNum = 0;
    string strBa = string.Empty;
    void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        sprIcon = transform.FindChild("sprIcon").GetComponent<UISprite>();
        labName = transform.FindChild("Lable_Name").GetComponent<UILabel>();
        labInfo = transform.FindChild("Lable_CurState").GetComponent<UILabel>();
        strBa = UnitySingleton<DataManager>.Instance.GetString(110427);
    }


    public void ReFreshTime()
    {
        // Type 1 and a remaining time of zero both stop the countdown, so the unsigned time never
        // wraps below zero.
        if (showType == 1) return;
        if (lastTime == 0) return;
        lastTime--;

        if (lastTime >= 0)
        {
            labInfo.text = string.Format(strBa, MySingleton<Helper>.Instance.SetLastTimeShow((int)lastTime));
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void InitData(BuffInfoMsg info)
    {
    }
}

public class UIBuffInfo : UIWindow
{

}
