/*
 * Lets the player write a message to another league. Show opens the input only when the static
 * nDestID has been set. SendMess checks the text and sends it with the player's own league ID.
 * Hide clears nDestID, so the next open needs a new target.
 */
using UnityEngine;

public class UIKFMessBoard : MonoBehaviour
{
    public static uint nDestID;
    private bool bInit;
    UIInput input;
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        input = transform.FindChild("Input").GetComponent<UIInput>();        
    }

    public void Show()
    {
        Init();
        // nDestID is unsigned, so this only catches 0, which is also the value Hide leaves behind.
        if (nDestID <= 0)
        {
            Hide();
            return;
        }
        // The input is emptied on each open so an earlier draft is not sent.
        input.value = string.Empty;
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        nDestID = 0;
        gameObject.SetActive(false);
    }
    //发送留言
    public void SendMess()
    {        
        if (string.IsNullOrEmpty(input.value))
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532400));
            return;
        }
        //字符串太长				
        if (input.value.Length > 50)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(532401));
            return;
        }
        // Only text of 1 to 50 characters reaches this point. After sending, Hide closes the board
        // and resets the target.
        MSGC2S_LEAGUE_WAR_MESSAGE msg = new MSGC2S_LEAGUE_WAR_MESSAGE();
        msg.nDestID = nDestID;
        msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
        msg.cMessage = input.value;
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_MESSAGE>(msg);
        Hide();
    }
}
