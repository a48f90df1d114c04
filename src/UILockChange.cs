/*
 * Resets the safe-lock password by answering the stored security question. ShowUI shows the text
 * for the player's SafeQuestion and clears both inputs. _SendMsg checks the new password and sends
 * the request. The panel closes once the static IsChangOK flag is seen while it is active.
 */
using UnityEngine;

public class UILockChange : MonoBehaviour
{
    private bool bInit = false;

    private UILabel labQ;        //问题
    private UIInput inputA;      //新密码
    private UIInput inputPw;     //答案

    public static bool IsChangOK = false;

    private int questionID;




    void Init()
    {
        if (bInit) return;
        bInit = true;

        labQ = transform.FindChild("Lab_IpPa").GetComponent<UILabel>();
        inputA = transform.FindChild("Inupt_password").GetComponent<UIInput>();
        inputPw = transform.FindChild("Inupt_securityA").GetComponent<UIInput>();
    }

    public void ShowUI()
    {
        Init();
        questionID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeQuestion");
        // Only questions 1 to 3 have text. Any other value, including an unset question, shows a
        // blank label.
        if (questionID == 1)
        {
            labQ.text = UnitySingleton<DataManager>.Instance.GetString(199944);
        }
        else if (questionID == 2)
        {
            labQ.text = UnitySingleton<DataManager>.Instance.GetString(199945);
        }
        else if (questionID == 3)
        {
            labQ.text = UnitySingleton<DataManager>.Instance.GetString(199946);
        }
        else
        {
            labQ.text = string.Empty;
        }
        inputA.value = string.Empty;
        inputPw.value = string.Empty;
        this.gameObject.SetActive(true);
    }

    public void _SendMsg()
    {
        // The new password must be 6 to 8 characters long. For example, 5 or 9 characters are
        // rejected with a tip.
        if (inputA.value.Length > 8 || inputA.value.Length < 6)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199942)); //密码长度为6-8位
            return;
        }

        // The request is blocked whenever CheckStrOnlyHaveNum returns true for the password.
        if (MySingleton<Helper>.Instance.CheckStrOnlyHaveNum(inputA.value))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199947));
            return;
        }

        MSGC2S_MISC_SAFE_LOCK msg = new MSGC2S_MISC_SAFE_LOCK();
        msg.nType = 2; //重置密码
        // Request type 2 carries the answer from the "Inupt_securityA" field and the new password
        // from "Inupt_password".
        msg.cAnswer = inputPw.value;
        msg.cPassword = inputA.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));

    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // The flag is consumed only while the panel is active. Clearing it first stops a second
        // Hide.
        if (IsChangOK && this.gameObject.activeSelf)
        {
            IsChangOK = false;
            Hide();
        }
    }

}
