/*
 * Runs the account registration form. Register checks the name and both password fields, keeps the
 * accepted name and password in static fields and sends the register request. The static
 * SendRegister and Sucess reuse those stored values to send the register command and then log in.
 * Show must run before Register, because Init caches the input fields.
 */
using UnityEngine;

public class UIRegister : MonoBehaviour
{
    private UIInput iName;
    private UIInput iPassword1;
    private UIInput iPassword2;
    bool bInit = false;

    /// <summary>
    /// These fields are static so that the static SendRegister and Sucess can reach the name and
    /// password from the last Register call without an instance.
    /// </summary>
    static string _name = string.Empty;
    static string _password = string.Empty;

    //---------------------------------------------------------------------------------------
    public void Hide()
    {
        gameObject.SetActive(false);
    }

    //---------------------------------------------------------------------------------------
    public void Show()
    {
        Init();
        gameObject.SetActive(true);
    }
    void Init()
    {
        if(bInit)
        {
            return;
        }
        bInit = true;
        iName = transform.FindChild("Function/iName").GetComponent<UIInput>();
        iPassword1 = transform.FindChild("Function/iPassword1").GetComponent<UIInput>();
        iPassword2 = transform.FindChild("Function/iPassword2").GetComponent<UIInput>();
    }

    public void Close()
    {
        Hide();
        UIManager.Instance.GetUILoginCtrl().bShow(true);
    }

    public void Register()
    {
        // Checks run in order, and each failure shows its own message and stops: empty name, then
        // the CheckStrOnlyHaveNumAndEn test, then either password empty, then a mismatch between
        // the two passwords.
        if (string.IsNullOrEmpty(iName.value))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150022, MessageDisposType.NULL);
            return;
        }
        // The entry is rejected when the helper returns true.
        if (Helper.Instance.CheckStrOnlyHaveNumAndEn(iName.value))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150633, MessageDisposType.NULL);
            return;
        }
        if (string.IsNullOrEmpty(iPassword1.value) || string.IsNullOrEmpty(iPassword2.value))
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 150021, MessageDisposType.NULL);
            return;
        }

        if (iPassword1.value != iPassword2.value)
        {
            UIManager.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 160205, MessageDisposType.NULL);
            return;
        }

        // The values are stored before the request is sent, so that SendRegister and Sucess use
        // this name and password.
        _name = iName.value;
        _password = iPassword1.value;
        NetManager.Instance.LS_Register(_name,_password,BaseData.appNetType);
        UIManager.Instance.ShowServerWait(true, true);
    }

    public static void SendRegister()
    {
        UserLoginRegisterCmd send = new UserLoginRegisterCmd();
        send.pstrName = _name;
        send.pstrPassword = _password;
        // The serialized command is sent on the login connection with SendNoCRC.
        NetManager.Instance.GetLoginNet().SendNoCRC(MySerializer.Serialize(send));
    }

    public static void Sucess()
    {
        // Logs in with the stored name and password.
        NetManager.Instance.LS_login(_name, _password,BaseData.appNetType);
    }
}
