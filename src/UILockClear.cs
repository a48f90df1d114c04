/*
 * Clears the safe lock by answering the player's security question. The question is looked up the
 * same way as in the change dialog. The panel closes when the static IsClearOK flag is seen during
 * FixedUpdate while it is active.
 */
using UnityEngine;

public class UILockClear : MonoBehaviour
{
    private bool bInit = false;
    private UILabel labQ;
    private UIInput inputA;
    public static bool IsClearOK = false;
    private int questionID;

    void Init()
    {
        if (bInit) return;
        bInit = true;

        labQ = transform.FindChild("Lab_IpPa").GetComponent<UILabel>();
        inputA = transform.FindChild("Inupt_securityA").GetComponent<UIInput>();
    }

    public void ShowUI()
    {
        Init();
        questionID = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData("SafeQuestion");
        // Questions 1 to 3 map to fixed string ids. Any other value shows a blank label.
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
        this.gameObject.SetActive(true);
    }

    public void _SendMsg()
    {
        // Request type 3 fills in only the answer. No password is set on this message.
        MSGC2S_MISC_SAFE_LOCK msg = new MSGC2S_MISC_SAFE_LOCK();
        msg.nType = 3;
        msg.cAnswer = inputA.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // IsClearOK is read and reset only while this panel is active.
        if (IsClearOK && this.gameObject.activeSelf)
        {
            IsClearOK = false;
            Hide();
        }
    }
}
