/*
 * Detail popup for one recharge product. Show fills up to eight reward slots from a RechargeInfo
 * and stores the ids and the daily limit, and TryToBuy checks the purchase and then sends a buy
 * message. The checks run in order: guest binding restriction, the shared UIRecharge.bWait lock,
 * the daily limit, then an expired offer. Any hit shows a tip or window and stops. A sent request
 * sets the one-second lock and hides the panel.
 */
using System;
using UnityEngine;

/// <summary>
/// 该类主要功能:充值商品详情界面
/// </summary>
public class UIRechargeDetail : MonoBehaviour {

    private bool bInit = false;

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        for (int i = 0; i < 8; i++)
        {
            items[i] = transform.FindChild("Items/ItemGood_" + (i + 1)).GetComponent<Item_Good>();
        }
    }

    private string curProductId;                    //商品id
    private string curBuyScript = string.Empty;     //这个是商品的购买次数标识 nbuy_4
    private int MaxBuyNum = 0;                      //当前道具最大购买数量，为0不限制数量
    private int CurRechargeID = 0;                  //nProductID;
    private Item_Good[] items = new Item_Good[8];

    public void Show(RechargeInfo ri)
    {
        InitComponent();
        CurRechargeID = ri.ProductID;
        curProductId = ri.productName;
        for (int i = 0; i < 8; i++)
        {
            // Rewards beyond the eight slots are not shown, and unused slots show empty.
            if (i < ri.rgi.Count)
            {
                items[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(ri.rgi[i].gIndex), ri.rgi[i].num);
            }
            else
            {
                items[i].ShowEmpty();
            }
        }
        MaxBuyNum = ri.DayMaxBuyNum;
        curBuyScript = ri.BuyScript;
        gameObject.SetActive(true);
    }


    public void TryToBuy()
    {
        if (SDKManager.CurLoginAcc.isGuestAcc && 
            DataManager.AppConfig.FunctionCanUse(45) &&  //绑定限制开关打开，则访客账号不可充值
            BaseData.SDKPlatform == 2)
        {
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIKorBindTip);
            Hide();
            return;
        }
        if (UIRecharge.bWait)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(150799));
            return;
        }
        // A limit of 0 skips the count check; with a limit of 3 and a stored count of 3, the
        // purchase is refused.
        if (MaxBuyNum > 0)
        {
            if (UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(curBuyScript) >= MaxBuyNum)
            {
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(502209));
                return;
            }
        }
        // CurRechargeID, the numeric ProductID, is compared with the server offer, and the
        // purchase is refused when that offer's end time is at or before the server time in
        // seconds.
        if (UnitySingleton<DataManager>.Instance.serverZGMsg != null && UnitySingleton<DataManager>.Instance.serverZGMsg.productId == CurRechargeID && UnitySingleton<DataManager>.Instance.serverZGMsg.nEndTime <= Global.ServerTimeForSecond)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500182));
            return;
        }
        MSGC2S_RECHARGE_BUY msgc = new MSGC2S_RECHARGE_BUY();
        // The request carries the product name string, not the numeric id.
        msgc.productID = curProductId;
        msgc.channelID = SDKManager.channelID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msgc));
        UIRecharge.waitTime = 1f;
        // Set after sending, so further taps within a second hit the bWait check.
        UIRecharge.bWait = true;
        Hide();
    }

    public void Hide()
    {
        // Clears the stored product name on every close.
        curProductId = string.Empty;
        gameObject.SetActive(false);
    }

}
