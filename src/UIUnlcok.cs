/*
 * Safe lock unlock prompt. Show fills the password input with a localized DataManager string.
 * _SendMsg refuses an empty input or that unchanged string; otherwise it sends
 * MSGC2S_MISC_SAFE_UNLOCK with the typed text. The window closes when other code sets the static
 * IsUnLockOK, which FixedUpdate polls and resets.
 */
using UnityEngine;

public class UIUnlcok : UIWindow
{
    private bool bInit;
    private UIInput inputPassword;
    private GameObject objTip;

    public static bool IsUnLockOK = false;
    private void InitCompent()
    {
        if (bInit) return;
        bInit = true;
        inputPassword = transform.FindChild("Inupt_password").GetComponent<UIInput>();
    }

    public override void Show()
    {
        InitCompent();
        inputPassword.value = DataManager.Instance.GetString(199951);
        transform.localPosition = new Vector3(0, 0, -1000);
        base.Show();
    }

    public void _SendMsg()
    {
        if (inputPassword.value == string.Empty || inputPassword.value == DataManager.Instance.GetString(199951))
        {
            UIManager.Instance.ShowTip(TIPS_TYPE._System, DataManager.Instance.GetString(900208));
            return;
        }
        MSGC2S_MISC_SAFE_UNLOCK msg = new MSGC2S_MISC_SAFE_UNLOCK();
        msg.cPassword = inputPassword.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize((object)msg));
    }

    public override void Hide()
    {
        base.Hide();
    }

    void FixedUpdate()
    {
        if (IsUnLockOK)
        {
            IsUnLockOK = false;
            Hide();
        }
    }
}
