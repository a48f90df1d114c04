/*
 * Handles a gift-code tab. Its paste button fills the label from the system clipboard, and its
 * redeem button checks the label text and sends it to the server as a card message. Init binds the
 * label once, on the first Show.
 */
using UnityEngine;

public class UIGiftWelfare : MonoBehaviour
{
    /// <summary>
    /// 是否初始化
    /// </summary>
    private bool bInit = false;

    private UILabel inputLab;
    /// <summary>
    /// 初始化组件
    /// </summary>
    void Init()
    {
        // Guarded by bInit, so Show can be called repeatedly without repeating the lookup.
        if (bInit)
        {
            return;
        }
        bInit = true;
        inputLab = transform.FindChild("Input/Label").GetComponent<UILabel>();
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    public void Show()
    {
        Init();
        this.gameObject.SetActive(true);
    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_ZT":
                PasteCode();
                break;
            case "Btn_DH":
                DetectionCode();
                break;
            default:
                break;
        }
    }
    private void SendGetGiftMsg(string myCode)
    {
        MSGC2S_CHECKCARD msgC2S = new MSGC2S_CHECKCARD();
        msgC2S.szCard = myCode;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgC2S));
    }

    /// <summary>
    /// A null label text does nothing. Past the helper check, only codes of 8 to 16 characters
    /// inclusive are sent, and any other length shows a tip.
    /// </summary>
    public void DetectionCode()
    {
        if (inputLab.text == null)
            return;
        if(!Helper.Instance.CheckStrOnlyHaveNumAndEn(inputLab.text))
        {
            if (inputLab.text.Length >= 8 && inputLab.text.Length <= 16)
            {
                SendGetGiftMsg(inputLab.text);
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(102029));
            }
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(102028));
        }
    }

    private void PasteCode()
    {
        // Paste fills editor.text from the system clipboard, and that text is then copied into the
        // label.
        TextEditor editor = new TextEditor();
        editor.OnFocus();
        editor.Paste();
        inputLab.text = null;
        inputLab.text = editor.text;
    }
}
