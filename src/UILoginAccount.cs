/*
 * Account-and-password login form. LoginServer and LoginServer_out both go through Login,
 * differing only in the APPNetType passed to NetManager. Back hides the form and returns to the
 * start screen through UILoginCtrl.bShow.
 */
using UnityEngine;

public class UILoginAccount : MonoBehaviour
{
    private bool bInit;
    private UIInput accid;
    private UIInput password;

    /// <summary>
    /// Login calls Init, not Show, so the input fields are first looked up on the first login
    /// attempt.
    /// </summary>
    void Init()
    {
        if (bInit)
            return;

        bInit = true;
        accid = transform.FindChild("Function/Input_ID").GetComponent<UIInput>();
        password = transform.FindChild("Function/Input_PassWord").GetComponent<UIInput>();
    }


    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    public void Back()
    {
        gameObject.SetActive(false);
        UnitySingleton<UIManager>.Instance.GetUILoginCtrl().bShow(true);
    }

    public void LoginServer()
    {
        Login(APPNetType.Local);
    }
    public void Login(APPNetType type)
    {
        Init();
        // Sends only when both fields are filled, showing the wait indicator first; otherwise a
        // missing account id is reported before a missing password.
        if (!string.IsNullOrEmpty(accid.value) && !string.IsNullOrEmpty(password.value))
        {
            UnitySingleton<UIManager>.Instance.ShowServerWait(true, true);
            UnitySingleton<NetManager>.Instance.LS_login(accid.value, password.value, type);
        }
        else if (string.IsNullOrEmpty(accid.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150020);
            return;
        }
        else if (string.IsNullOrEmpty(password.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150021);
            return;

        }
    }

    public void LoginServer_out()
    {
        Login(APPNetType.Real);
    }
}
