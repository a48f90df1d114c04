/*
 * Drives the boss-hunt panel. It reads the owned-boss configuration from TradeManager and the
 * player's goods, food count, weekly hunt count and job, then fills the labels and decides which
 * action buttons show. SetData reduces all entry checks to one ErrorEnterType code. TryToGo then
 * either shows a confirmation dialog or shows the tip for that code, and a confirmed dialog
 * reaches SendToGo through OnMessageEvent. InitComponent must run before SetData because SetData
 * writes to the cached widgets. The static refreshActiveData flag lets other code ask for a
 * redraw, which FixedUpdate carries out.
 */
using UnityEngine;
using System;

public class UITradeHuntBoss : MonoBehaviour
{
    /// <summary>
    /// Static, so any code can request a redraw without holding a reference to the panel;
    /// FixedUpdate clears it and runs SetData once per request.
    /// </summary>
    public static bool refreshActiveData = false;

    UILabel labBossName;
    UILabel labTradeZY;

    UILabel labWeekNum;
    UILabel labTime;

    UILabel labCost;

    Item_Good itemUpG;

    UITradeHuntReward uiReward;

    GameObject objZH;
    GameObject objZHRed;

    GameObject objJoin;
    /// <summary>
    /// Zero means every check in SetData passed; any other value selects the tip TryToGo shows, and
    /// it is only meaningful after SetData has run.
    /// </summary>
    int ErrorEnterType = 0;
    /// <summary>
    /// True when the player owns at least one of the boss's cost goods, as counted in the last
    /// SetData; TryToUp checks it before sending anything.
    /// </summary>
    bool CanUp = false;
    bool bInit = false;
    /// <summary>
    /// Looks up child widgets by fixed names once; the bInit guard makes repeated Show calls cheap,
    /// and later methods assume these references are set.
    /// </summary>
    void InitComponent()
    {
        if (bInit == true)
            return;
        bInit = true;
        labBossName = this.transform.FindChild("LabBossName").GetComponent<UILabel>();
        labTradeZY = this.transform.FindChild("LabTradeMoney").GetComponent<UILabel>();
        labWeekNum = this.transform.FindChild("LabCS").GetComponent<UILabel>();
        labTime = this.transform.FindChild("Lab_ActiveTime").GetComponent<UILabel>();
        labCost = this.transform.FindChild("LabCost").GetComponent<UILabel>();
        itemUpG = this.transform.FindChild("ItemMyGoods").GetComponent<Item_Good>();

        objZH = this.transform.FindChild("Btn_ZH").gameObject;
        objZHRed = objZH.transform.FindChild("Red").gameObject;
        objJoin = this.transform.FindChild("Btn_Join").gameObject;
        itemUpG.Init(GoodsPosType.OtherDefault);
        uiReward = this.transform.FindChild("UIReward").GetComponent<UITradeHuntReward>();
    }

    public void Show()
    {
        InitComponent();
        
        // Draws from the state the managers already hold so the panel fills at once; RequestData
        // only sends the status request to the server.
        SetData();
        RequestData();
        this.gameObject.SetActive(true);
    }
    public void RefreshData()
    {
        SetData();
    }
    public void ShowReward()
    {
        if (uiReward != null)
            uiReward.Show();
    }
    void RequestData()
    {
          UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_FAMILY_HUNT_STATUS>();
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }

    void SetData()
    {
        
        TradeOwnBoss tob = UnitySingleton<TradeManager>.Instance.GetOwnBossInfo();
        labBossName.text =  UnitySingleton<DataManager>.Instance.GetString(tob.nameIndex);

        UInt32 iOwnNum = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetSameGoodsNum(tob.costfoodid);
        CanUp = iOwnNum != 0;

        // Reset first, then each check overwrites the code, so a later check wins: 5 (activity
        // state not 4), then 4 (weekly limit reached), then 3 (too few foods), then 2 (hunt status
        // 1) or else 1 (job below 2). For example, activity closed and weekly limit reached with
        // enough foods, status 0 and job 2 leaves 4.
        ErrorEnterType = 0;

        ZHCost = tob.cost;
        itemUpG.SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(tob.costfoodid));
        itemUpG.SetNumShow(iOwnNum);
        
        if (UnitySingleton<ActiveManager>.Instance.GetActiveState(tob.activeID) == 4)
        {
            labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501635), "[00ff00]" + UnitySingleton<DataManager>.Instance.GetString(tob.TimeDesc));
        }
        else
        {
            ErrorEnterType = 5;
            labTime.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501635), "[ff0000]" + UnitySingleton<DataManager>.Instance.GetString(tob.TimeDesc));
        }
        labCost.text = tob.cost.ToString();
        int curWeekHuntNum = UnitySingleton<TradeManager>.Instance.TradeWeekHuntCount;
        // With weekcount 3 and a count of 3 the test fails, so the code becomes 4 and the count is
        // wrapped in colour tags.
        bool bWeekNumItem = curWeekHuntNum < tob.weekcount;
        if (bWeekNumItem == true )
        {
            labWeekNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501636), curWeekHuntNum, tob.weekcount); 
        }
        else
        {
            ErrorEnterType = 4;
            labWeekNum.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(501636), "[ff0000]"+curWeekHuntNum+"[-]", tob.weekcount);
        }

        UInt32 curTradeMoneyNum = UnitySingleton<TradeManager>.Instance.myTradeInfo.foodscount;
        labTradeZY.text = curTradeMoneyNum.ToString();

        if (curTradeMoneyNum < tob.cost)
            ErrorEnterType = 3;
        if (UnitySingleton<TradeManager>.Instance.TradeHuntStatus == 1)
        {
            ErrorEnterType = 2;
        }
        else if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
        {
            ErrorEnterType = 1;
        }
        // Code 2 swaps the button shown for the join button, and the red marker appears only when
        // code 0 shows that every check passed.
        objZH.SetActive(ErrorEnterType != 2);
        objJoin.SetActive(ErrorEnterType == 2);
        objZHRed.SetActive(ErrorEnterType == 0);
    }

    
    /// <summary>
    /// Relies on CanUp from the most recent SetData, so the result can be stale if goods changed
    /// without a refresh.
    /// </summary>
    public void TryToUp()
    {
        if (CanUp == false)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501639));
            return;
        }
        
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_FAMILY_UPPER_FOODS>();
    }

    /// <summary>
    /// Copied from tob.cost in SetData and used only to format the confirmation text in TryToGo.
    /// </summary>
    int ZHCost = 0;
    public void TryToGo()
    {
        string qrTip = string.Format(UnitySingleton<DataManager>.Instance.GetString(501642), ZHCost);

        // Only code 0 opens the confirmation dialog; the start request is sent later from
        // OnMessageEvent when OK is pressed.
        if (ErrorEnterType == 0)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageCanel, qrTip, MessageDisposType.TradeBossZH, OnMessageEvent);
            return;
        }
        switch (ErrorEnterType)
        {
            case 1:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501637));
                break;
            case 2:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501641));
                break;
            case 3:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501640));
                break;
            case 4:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501638));
                break;
            case 5:
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(501643));
                break;
        }

    }

    void FixedUpdate()
    {
        if (refreshActiveData == true)
        {
            refreshActiveData = false;
            SetData();
        }
    }

    /// <summary>
    /// Acts only on OK for the TradeBossZH dialog; any other button or dialog type does nothing.
    /// </summary>
    public void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.TradeBossZH:
                    SendToGo();
                    break;
            }
        }
    }
    public void SendToGo()
    {
        MSGC2S_FAMILY_HUNT_START pto = new MSGC2S_FAMILY_HUNT_START();
        pto.id = 1;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_HUNT_START>(pto));
    }

    /// <summary>
    /// Same request as SendToGo, except that isDelivery is set to 1.
    /// </summary>
    public void SendToGoT()
    {
        MSGC2S_FAMILY_HUNT_START pto = new MSGC2S_FAMILY_HUNT_START();
        pto.id = 1;
        pto.isDelivery = 1;//战团寻宝的运送
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize<MSGC2S_FAMILY_HUNT_START>(pto));
    }

}
