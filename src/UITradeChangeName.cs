/*
 * Rename dialog for the player's group. It checks the typed name and sends it as
 * MSGC2S_FAMILY_RENAME, and closes only when it sends.
 */
using UnityEngine;

public class UITradeChangeName : UIWindow 
{
    bool bInit = false;
    UIInput input;

    private void Init()
    {
        if (bInit) return;
        bInit = true;
        input = transform.FindChild("Input").GetComponent<UIInput>();
    }

    public override void Show()
    {
        Init();
        // Clears text left over from the last time the dialog was open.
        input.value = string.Empty;
        base.Show();
    }

    public void _SendMsg()
    {
        // The checks run in this order: length, empty, special characters, blocked words. The
        // first one that fails shows its own tip and keeps the dialog open. Length is
        // string.Length, which counts UTF-16 units, not bytes.
        if (input.value.Length > UnitySingleton<TradeManager>.Instance.tradeConfig.NameLengthLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK,100172);
            return;
        }
        if (string.IsNullOrEmpty(input.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100173);
            return;
        }
        string notOkWord = string.Empty;
        if (MySingleton<Helper>.Instance.CheckStrSpecial(input.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100174);
            return;
        }
        if (MySingleton<Helper>.Instance.CheckWords(input.value, out notOkWord))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100175);
            return;
        }

        MSGC2S_FAMILY_RENAME msg = new MSGC2S_FAMILY_RENAME();
        msg.szName = input.value;
        // The message is serialized and sent, and the dialog hides without waiting for a reply.
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        Hide();
    }

    public override void Hide()
    {

        base.Hide();
    }
}
