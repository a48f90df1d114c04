/*
 * Shows one cumulative-recharge reward tier. SetData stores the tier id, required amount and
 * claimed flag. It then sets the claimed marker, claim button and recharge button from that flag
 * and the player's current total, colours the progress text and fills five reward slots.
 * SendGetMsg requests the reward by tier id, and MakeGet marks the row claimed when given its id.
 * SetNewRecharNum reapplies the visibility and text from the values SetData stored, so SetData
 * must run first, because the widgets are cached only there.
 */
using UnityEngine;

public class Item_CumulativeR : MonoBehaviour
{
    bool bInit;
    bool isGet = false;
    uint NRecharge;
    int aumulativeID;
    UILabel labInfo;
    GameObject objIsGet;
    GameObject objRecharge;
    GameObject objGet;
    Item_Good[] items = new Item_Good[5];
    void InitComponent()
    {
        if (bInit) return;
        bInit = true;

        labInfo = transform.FindChild("LabRechargeInfo").GetComponent<UILabel>();
        objIsGet = transform.FindChild("IsGet").gameObject;
        objRecharge = transform.FindChild("Btn_Recharge").gameObject;
        objGet = transform.FindChild("Btn_GetReward").gameObject;

        for (int i = 0; i < 5; i++)
        {
            items[i] = transform.FindChild("ItemRW_" + (i + 1)).GetComponent<Item_Good>();
        }
    }
    public void SetData(AccumulateInfo ai,uint nowRecharge)
    {
        InitComponent();
        aumulativeID = ai.nID;
        objIsGet.SetActive(ai.flag == 1);
        isGet = (ai.flag == 1);
        NRecharge = ai.nNeedRecharge;
        // The claim button appears only when the total reaches the requirement and the flag is not
        // 1.
        objGet.SetActive(nowRecharge >= ai.nNeedRecharge && !(ai.flag == 1));
        objRecharge.SetActive(nowRecharge < ai.nNeedRecharge);

        string currText = string.Empty;

        // Progress is green once the requirement is reached and red before it. Example: 300 of 500
        // gives "[ff0000]300/500[-]", where [-] closes the NGUI colour tag.
        if(nowRecharge >= ai.nNeedRecharge)
        {
            currText = "[96ff00]";
        }
        else
        {
            currText = "[ff0000]";
        }
        currText += nowRecharge + "/" + ai.nNeedRecharge + "[-]";

        labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502200), currText); // 累计充值{0}元

        for (int i = 0; i < 5; i++)
        {
            if (ai.nGoodsIndex[i] == 0)
            {
                items[i].ShowEmpty(null);
            }
            else
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)ai.nGoodsIndex[i]), (int)ai.nGoodsCount[i], false);
            }
        }
        gameObject.SetActive(true);
    }
    public void SendGetMsg()
    {
        MSGC2S_CFG_GETCUMURECHARGEREWARD msg = new MSGC2S_CFG_GETCUMURECHARGEREWARD();
        msg.nID = aumulativeID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    /// <summary>
    /// Rows whose id differs ignore the call, so one claimed id can be passed to every row.
    /// </summary>
    public void MakeGet(int aID)
    {
        if (aID == aumulativeID)
        {
            isGet = true;
            objIsGet.SetActive(true);
            objGet.SetActive(false);
            objRecharge.SetActive(false);
        }
    }
    // 充值时刷新 自己的数据
    public void SetNewRecharNum(uint nowRecharge)
    {
        objIsGet.SetActive(isGet);
        objGet.SetActive(nowRecharge >= NRecharge && !isGet);
        objRecharge.SetActive(nowRecharge < NRecharge);

        string currText = string.Empty;

        if (nowRecharge >= NRecharge)
        {
            currText = "[96ff00]";
        }
        else
        {
            currText = "[ff0000]";
        }
        currText += nowRecharge + "/" + NRecharge + "[-]";

        labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502200), currText); // 累计充值{0}元
    }
    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
