/*
 * Shows one accumulated-total reward row. type 1–2 is treated as recharge (recharge button,
 * recharge-claim message) and type 3 or more as spending (mall button, cost-claim message).
 * SetData fills everything and stores the id, threshold, claimed flag and type. MakeGet and
 * SetNewRecharNum use these later without finding the widgets again, so SetData must come first.
 */
using UnityEngine;

public class Item_RecActive : MonoBehaviour 
{

    private bool bInit = false;
    private UILabel labInfo;
    private GameObject objIsGet;
    private GameObject objRecharge;
    private GameObject objToMall;
    private GameObject objGet;
    private bool isGet = false;
    private uint NRecharge = 0;
    private int aumulativeID;
    private int type = 0;

    /// <summary>
    /// Five goods slots, filled from children ItemRW_1 to ItemRW_5.
    /// </summary>
    Item_Good[] items = new Item_Good[5];

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labInfo = transform.FindChild("LabRechargeInfo").GetComponent<UILabel>();
        objIsGet = transform.FindChild("IsGet").gameObject;
        objRecharge = transform.FindChild("Btn_Recharge").gameObject;
        objGet = transform.FindChild("Btn_GetReward").gameObject;
        objToMall = transform.FindChild("Btn_GoMall").gameObject;
        for (int i = 0; i < 5; i++)
        {
            items[i] = transform.FindChild("ItemRW_" + (i+1)).GetComponent<Item_Good>();
        }
    }

    public void SetData(AccumulateInfo ai, uint  nowNum, int ctype)
    {
        InitComponent();

        aumulativeID = ai.nID;

        objIsGet.SetActive(ai.flag == 1);
        isGet = ai.flag == 1;
        type = ctype;
        NRecharge = ai.nNeedRecharge;

        // The claim button shows when the total is reached and flag is not 1. Below the total,
        // type ≤2 shows the recharge button and type ≥3 the mall button. Example: need 100, now
        // 60, type 3 shows the mall button and red "60/100".
        objGet.SetActive(nowNum >= ai.nNeedRecharge && (ai.flag != 1));
        objRecharge.SetActive(nowNum < ai.nNeedRecharge && !(type > 2));
        objToMall.SetActive(nowNum < ai.nNeedRecharge && !(type < 3));


        string str = string.Empty;
        if(nowNum >= ai.nNeedRecharge)
        {
            str = "[96ff00]";
        }
        else
        {
            str = "[ff0000]";
        }

        str = str + nowNum + "/" + ai.nNeedRecharge + "[-]";

        // The format string id is 502210 + type − 1, so type 1 uses 502210 and type 3 uses 502212.
        labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502210 + type-1), str);

        for (int i = 0; i < 5; i++)
        {
            // An index of 0 shows an empty slot. nGoodsIndex and nGoodsCount need at least five
            // entries each.
            if (ai.nGoodsIndex[i] == 0)
            {
                items[i].ShowEmpty();
            }
            else
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods((int)ai.nGoodsIndex[i]), ai.nGoodsCount[i],false);
            }
        } 

        gameObject.SetActive(true);
    }

    public void SendGetMsg()
    {
        // Both messages carry only this row's id. The type decides which claim request is sent.
        if(type <= 2)
        {
            MSGC2S_PRE_GETCUMURECHARGEREWARD mSend = new MSGC2S_PRE_GETCUMURECHARGEREWARD();
            mSend.nID = aumulativeID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSend));
        }
        else if(type >= 3)
        {
            MSGC2S_PRE_GETCUMUCOSTREWARD mSend = new MSGC2S_PRE_GETCUMUCOSTREWARD();
            mSend.nID = aumulativeID;
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(mSend));
        }
    }

    public void MakeGet(int aID)
    {
        // Any other id is ignored, so the same call can go to every row and only the match
        // changes. It hides all three buttons and shows the claimed marker.
        if(aID == aumulativeID)
        {
            isGet = true;
            objIsGet.SetActive(true);
            objGet.SetActive(false);
            objRecharge.SetActive(false);
            objToMall.SetActive(false);
        }
    }

    public void GoTorecharge()
    {
        UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.RECHARGE;
        // Registers UIRecActives with the recharge window through SetUIReOpenData before opening
        // it, with the recharge tab chosen first.
        UIManager.SetUIReOpenData(UI_ID_NAME.UIRecActives, UI_ID_NAME.UIRechargeSystem);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
    }

    public void GoToMall()
    {
        UIManager.SetUIReOpenData(UI_ID_NAME.UIRecActives, UI_ID_NAME.UIMall);
        UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIMall);
    }

    public void SetNewRecharNum(uint nowRecharge)
    {
        // The claimed flag set by SetData or MakeGet decides whether the claim button can come
        // back.
        objIsGet.SetActive(isGet);
        objGet.SetActive(nowRecharge >= NRecharge && !isGet);
        objRecharge.SetActive(nowRecharge < NRecharge && type < 3);
        objToMall.SetActive(nowRecharge < NRecharge && !(type < 3));
        string str = string.Empty;
        if (nowRecharge >= NRecharge)
        {
            str = "[96ff00]";
        }
        else
        {
            str = "[ff0000]";
        }
        str = str + nowRecharge + "/" + NRecharge;
        // The fixed string 502200 is used here whatever the type, unlike the per-type id in
        // SetData.
        labInfo.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(502200), str);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
