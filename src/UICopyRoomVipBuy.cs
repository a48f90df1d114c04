/*
 * Shows a purchase panel for extra entries to a copy room, where the button either sends a paid
 * buy or redirects to the VIP recharge page. Init must run first to bind the two labels.
 * ShowBuyInfo then builds the tip text from the room info, the VIP level and the used count, and
 * records BuyState, BuyCost and roomIndex. Clicks arrive through _OnClick, which uses that
 * recorded state to decide between sending a buy message and opening the recharge window.
 */
using UnityEngine;

public class UICopyRoomVipBuy : MonoBehaviour
{
    UILabel labBuyTip;
    UILabel labBtnDes;

    /// <summary>
    /// A value of 1 means no purchase is possible now and the button leads to recharge. A value of
    /// 2 means a purchase can be sent. It starts at 0, which the click handler treats like 1.
    /// </summary>
    int BuyState = 0;
    //购买花费
    int BuyCost = 0;

    /// <summary>
    /// Room index copied from the last info passed to ShowBuyInfo and sent with the buy message.
    /// </summary>
    int roomIndex = 0;

    public UICopyRoomVipBuy()
    {
    }

    public void Init()
    {
        labBuyTip = transform.FindChild("Lab_Tip").GetComponent<UILabel>();
        labBtnDes = transform.FindChild("btn_buy/labDes").GetComponent<UILabel>();
    }

    void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }


    /// <summary>
    /// Dispatches clicks by button name, and any other name is ignored.
    /// </summary>
    public void _OnClick(string _name)
    {
        switch(_name)
        {
            case "btn_BuyClose":
                this.Hide();
                break;
            case "btn_buy":
                this._OnClickBuy();
                break;
        }
    }

    void _OnClickBuy()
    {
        // In state 2 a zero or negative cost just closes the panel instead of sending a request.
        // Every other state, including the initial 0, records reopen data and opens the recharge
        // window on its VIP page.
        if(BuyState == 2)
        {
            //购买次数
            if(BuyCost <= 0)
            {
                Hide();
                return;
            }
            _Sendbuy();
        }
        else
        {
            UIManager.SetUIReOpenData(UI_ID_NAME.UIGameActive, UI_ID_NAME.UIRechargeSystem, null);
            UIRechargeSyetem.wantOpenUI = UIRecSyetem_Type.VIP;
            UnitySingleton<UIManager>.Instance.Open(UI_ID_NAME.UIRechargeSystem);
        }
    }

    void _Sendbuy()
    {
        // The flag is set before the currency check, so it is set even when no request is sent.
        UISweep.showBuyInfo = true;


        // Gems alone or coupons alone must cover the full cost. The shortage tip always names
        // gems.
        if(GameCurrency.GetCurrencyEnough(EMoneyList.EML_GEM,BuyCost) || GameCurrency.GetCurrencyEnough(EMoneyList.EML_COUPONS, BuyCost))
        {
            MSGC2S_COPYROOM_VIPBUYCOUNT msg = new MSGC2S_COPYROOM_VIPBUYCOUNT();
            msg.index=roomIndex;
            
            UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
        }
        else
        {
            UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GEM));
        }
    }

    public void ShowBuyInfo(AcCopyInfo info)
    {
        if(info == null)
            return;
        // Stored first, so a later buy click targets this room.
        roomIndex = info.RoomIndex;
        int vip = MyVip.vipLV;
        Show();

        // Re-enabled on each show because the top-VIP branch below hides it; otherwise a hidden
        // button would stay hidden on the next show.
        transform.FindChild("btn_buy").gameObject.SetActive(true);

        // Players without VIP can never buy here. Their tip is built from the first privilege
        // tier's number and value.
        if(vip == 0)
        {
            BuyState = 1;
            
            int firstPrivilegeNum = UnitySingleton<DataManager>.Instance.GetFirstPrivilegeNum(info.Bvip);
            string strType_1 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531061), firstPrivilegeNum);
            string strType_2 = UnitySingleton<DataManager>.Instance.GetString(531062);
            string strType_3 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531058), firstPrivilegeNum, UnitySingleton<DataManager>.Instance.GetFirstPrivilegeValue(info.Bvip));

            labBuyTip.text = strType_1 + strType_2 + strType_3;
        }
        else
        {
            // curTimes is the count already bought, read by the key the room info supplies.
            // maxTimes is the cap for the current VIP level.
            int curTimes = UnitySingleton<PlayerManager>.Instance.MainPlayer.GetIntData(info.buyData);
            int maxTimes = MyVip.GetVipCountByIndex(info.Bvip);
            int nextPrivilegeNum = UnitySingleton<DataManager>.Instance.GetNextPrivilegeNum(info.Bvip);



            // Example: curTimes 3 with maxTimes 3 lands here with state 1, while curTimes 2 with
            // maxTimes 3 goes to the else branch with state 2. A next-privilege number of 0 is
            // treated as no higher tier, and the count is coloured red in this branch and green in
            // the other.
            if (curTimes >= maxTimes)
            {
                BuyState = 1;
                //原始的购买次数已经打满了
                if(nextPrivilegeNum == 0)
                {
                    //到达顶级VIP
                    string strType_1 = UnitySingleton<DataManager>.Instance.GetString(531060);
                    string strType_2 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vip, MyColor.GetColor(curTimes + "/" + maxTimes, EMyColor.Red));
                    string strType_3 = UnitySingleton<DataManager>.Instance.GetString(531059);
                    labBuyTip.text = strType_1 + strType_2 + strType_3;

                    //隐藏立即购买按钮
                    transform.FindChild("btn_buy").gameObject.SetActive(false);
                }
                else
                {
                    //VIP等级未满
                    string strType_1 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531061), nextPrivilegeNum);
                    string strType_2 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vip, MyColor.GetColor(curTimes + "/" + maxTimes, EMyColor.Red));
                    string strType_3 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531058), nextPrivilegeNum, UnitySingleton<DataManager>.Instance.GetNextPrivilegeValue(info.Bvip));

                    labBuyTip.text = strType_1 + strType_2 + strType_3;
                }
            }
            else
            {
                BuyState = 2;

                // The price is for the next purchase, so with 2 already bought the cost of
                // purchase number 3 is looked up. BuyCost is only updated here and keeps its old
                // value in every other branch.
                BuyCost = info.GetBuyCostByNum(curTimes + 1);
                string strType_1 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531057), BuyCost, UnitySingleton<DataManager>.Instance.GetString(info.NameID));

                //原始购买次数未打满
                if(nextPrivilegeNum == 0)
                {
                    string strType_2 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vip, MyColor.GetColor(curTimes + "/" + maxTimes, EMyColor.Green));
                    string strType_3 = UnitySingleton<DataManager>.Instance.GetString(531059);
                    labBuyTip.text = strType_1 + strType_2 + strType_3;
                }
                else
                {
                    string strType_2 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531056), vip, MyColor.GetColor(curTimes + "/" + maxTimes, EMyColor.Green));
                    string strType_3 = string.Format(UnitySingleton<DataManager>.Instance.GetString(531058), nextPrivilegeNum, UnitySingleton<DataManager>.Instance.GetNextPrivilegeValue(info.Bvip));

                    labBuyTip.text = strType_1 + strType_2 + strType_3;
                }
            }
        }

        // The button caption follows the final state, so it matches what the click handler will
        // do.
        if(BuyState == 2)
        {
            labBtnDes.text = UnitySingleton<DataManager>.Instance.GetString(100132);
        }
        else
        {
            labBtnDes.text = UnitySingleton<DataManager>.Instance.GetString(531070);
        }
    }

}
