/*
 * Sets up the safe lock for the first time. The player picks one of three questions from a
 * dropdown, enters a password and an answer, and sends them as request type 1. ShowUI clears the
 * inputs and resets the question to none. The "ItemChose" button opens and closes the dropdown,
 * and buttons named "Btn_Q<n>" choose question n. FixedUpdate applies the chosen question again
 * and hides the panel once the static IsSetOK flag is set.
 */
using System;
using UnityEngine;

public class UILockSet : MonoBehaviour
{
    private bool bInit = false;
    private UIInput inputPW;
    private UIInput inputA;
    private UILabel labQ;
    private UIPanel panel;
    private GameObject objChose;
    private GameObject objOpera;
    private UISprite sprQ;
    public static bool IsSetOK = false;
    /// <summary>
    /// 0 means no question has been chosen. CheckMyQuestion sets it to 1, 2 or 3, and _SendMsg
    /// refuses to send while it is 0.
    /// </summary>
    private uint questionID = 0;
    /// <summary>
    /// The number of the last question button pressed. FixedUpdate uses it to apply the question
    /// again.
    /// </summary>
    private int index = 0;
    private bool IsRefreshQuestion = false;

    void Init()
    {
        if (bInit) return;
        bInit = true;
        inputPW = transform.FindChild("Inupt_password").GetComponent<UIInput>();
        inputA = transform.FindChild("Inupt_securityA").GetComponent<UIInput>();
        panel = transform.FindChild("panel").GetComponent<UIPanel>();
        objChose = panel.transform.FindChild("ItemChose").gameObject;
        objOpera = panel.transform.FindChild("ObjOpera").gameObject;
        labQ = panel.transform.FindChild("ItemChose/LabDes").GetComponent<UILabel>();
        sprQ = panel.transform.FindChild("ItemChose/sprFZ").GetComponent<UISprite>();
    }

    public void ShowUI()
    {
        Init();
        inputPW.value = string.Empty;
        inputA.value = string.Empty;
        // The label and the chosen question are cleared together.
        labQ.text = string.Empty;
        questionID = 0;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// Values outside 1 to 3 change nothing, so the previous label and questionID stay.
    /// </summary>
    public void CheckMyQuestion(int index)
    {
        switch (index)
        {
            case 1:
                labQ.text = UnitySingleton<DataManager>.Instance.GetString(199944);
                questionID = 1;
                break;
            case 2:
                labQ.text = UnitySingleton<DataManager>.Instance.GetString(199945);
                questionID = 2;
                break;
            case 3:
                labQ.text = UnitySingleton<DataManager>.Instance.GetString(199946);
                questionID = 3;
                break;
        }
    }

    public void _OnClick(string name)
    {
        if (name.StartsWith("Btn_Q"))
        {
            // For example, "Btn_Q2" becomes "2" and then 2. int.Parse throws if the suffix is not
            // an integer.
            index = int.Parse(name.Replace("Btn_Q", string.Empty));
            objOpera.SetActive(false);
            sprQ.flip = UIBasicSprite.Flip.Nothing;
            // Choosing a question also closes the dropdown and resets the arrow sprite. The
            // question is applied now and again on the next FixedUpdate.
            CheckMyQuestion(index);
            IsRefreshQuestion = true;
        }
        else
        {
            switch (name)
            {
                case "Btn_OK":
                    {
                        // The checks run in order: password length 6 to 8, the CheckStrOnlyHaveNum
                        // test, then answer length 1 to 10. The first failure shows its tip and
                        // stops. For example, an 11-character answer is rejected.
                        if (inputPW.value.Length > 8 || inputPW.value.Length < 6)
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199942)); //密码长度为6-8位
                            return;
                        }

                        if (MySingleton<Helper>.Instance.CheckStrOnlyHaveNum(inputPW.value))
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(199947));
                            return;
                        }

                        if (inputA.value.Length > 10 || inputA.value.Length < 1)
                        {
                            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900211));  //答案长度为1-10
                            return;
                        }
                        _SendMsg();
                    }
                    break;
                case "ItemChose":
                    {
                        // Toggles the dropdown. The arrow sprite is flipped horizontally while the
                        // dropdown is open and not flipped while it is closed.
                        if (!objOpera.activeSelf)
                        {
                            objOpera.SetActive(true);
                            sprQ.flip = UIBasicSprite.Flip.Horizontally;
                        }
                        else
                        {
                            objOpera.SetActive(false);
                            sprQ.flip = UIBasicSprite.Flip.Nothing;
                        }

                    }
                    break;
            }
        }
    }

    private void _SendMsg()
    {
        // Because ShowUI resets questionID to 0, pressing OK without choosing a question ends here
        // with a tip.
        if (questionID == 0 || inputA.value == string.Empty)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(900207)); //未选择问题或未填写答案
            return;
        }
        MSGC2S_MISC_SAFE_LOCK msg = new MSGC2S_MISC_SAFE_LOCK();
        // Unlike types 2 and 3, type 1 carries the password, the question id and the answer
        // together.
        msg.nType = 1;
        msg.cPassword = inputPW.value;
        msg.nQuestion = questionID;
        msg.cAnswer = inputA.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().SendNoCRC(MySerializer.Serialize(msg));
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        if (IsRefreshQuestion)
        {
            IsRefreshQuestion = false;
            CheckMyQuestion(index);
        }

        if (IsSetOK && this.gameObject.activeSelf)
        {
            IsSetOK = false;
            Hide();
        }
    }
}
