/*
 * Confirmation popup for buying more counts. ShowUI puts the given value into text 900397 and
 * shows the popup. _SendMsg sends a buy request with no fields and hides the popup at once,
 * without waiting for a reply.
 */
using UnityEngine;

public class UIFFZBuyCount : MonoBehaviour 
{

    bool bInit = false;
    UILabel labState;

    void Init()
    {
        if (bInit)
            return;

        bInit = true;

        labState = transform.FindChild("Lab_State").GetComponent<UILabel>();
    }

    public void ShowUI(int value)
    {
        Init();

        labState.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(900397), value); 

        gameObject.SetActive(true);
    }

    public void _SendMsg()
    {
        MSGC2S_MC_QUEST_FFZ_BUY_COUNT mSend = new MSGC2S_MC_QUEST_FFZ_BUY_COUNT();
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSend));
        Hide();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

}
