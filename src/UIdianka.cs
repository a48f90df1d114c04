/*
 * Keeps the chosen product id while the panel is open. GoToBuy sends a purchase request with that
 * id and the SDK channel id, sets the recharge window's static wait flag with a wait time of 2,
 * then hides the panel, which clears the id.
 */
using UnityEngine;

public class UIdianka : MonoBehaviour
{
    string curProductId;
    public void Show(string productId)
    {
        gameObject.SetActive(true);

        curProductId = productId;
    }
    public void Hide()
    {
        curProductId = string.Empty;
        gameObject.SetActive(false);
    }
    public void GoToBuy()
    {
        MSGC2S_RECHARGE_BUY msg = new MSGC2S_RECHARGE_BUY();
        msg.productID = curProductId;
        msg.channelID = SDKManager.channelID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));

        UIRecharge.waitTime = 2;
        UIRecharge.bWait = true;

        Hide();
    }
}
