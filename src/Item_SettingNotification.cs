/*
 * Shows one push-notification row. SetData fills the name, weekday and time labels from a
 * NotificationInfo, reads the locally stored on/off state keyed by the info's script string, and
 * picks the matching toggle sprite. ChangeTogState flips that state, swaps the sprite and writes
 * the state back under the same key, so SetData has to run first to set that key. Hide clears the
 * key and deactivates the row.
 */
using System.Text;
using UnityEngine;

/// <summary>
/// 推送通知内容
/// </summary>
public class Item_SettingNotification : MonoBehaviour
{
    private UILabel labName;
    private UILabel labWeek;
    private UILabel labTime;
    private UISprite sprTog;

    private bool bTipOn;     //本地存储的信息
    private string strThisScript;

    private bool bInit;
    /// <summary>
    /// Child lookups happen only on the first call; later calls return early, so SetData can be
    /// called again and again on a reused row.
    /// </summary>
    private void InitComponent()
    {
        if (bInit)
            return;

        bInit = true;
        labName = transform.FindChild("Lab_ActiveName").GetComponent<UILabel>();
        labWeek = transform.FindChild("Lab_Week").GetComponent<UILabel>();
        labTime = transform.FindChild("Lab_Time").GetComponent<UILabel>();
        sprTog = transform.FindChild("Toggle_O").GetComponent<UISprite>();
    }
    public void SetData(NotificationInfo ni)
    {
        InitComponent();
        
        labName.text = UnitySingleton<DataManager>.Instance.GetString(ni.DescID);
        labWeek.text = UnitySingleton<DataManager>.Instance.GetString(ni.TimeDesc);
        labTime.text = ni.TimeShow;
        strThisScript = ni.scriptStr;
        bTipOn = LocalSetting.GetActiveNotificationState(ni.scriptStr);
        sprTog.spriteName = bTipOn == false ? "kaiguan_01" : "kaiguan_00";
        

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        strThisScript = string.Empty;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// 在按钮上点击推送状态
    /// </summary>
    public void ChangeTogState()
    {
        bTipOn = !bTipOn;
        sprTog.spriteName = bTipOn == false ? "kaiguan_01" : "kaiguan_00";
        LocalSetting.SetActiveNotificationState(strThisScript, bTipOn);
    }
   
}
