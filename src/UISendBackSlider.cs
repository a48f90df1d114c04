/*
 * Lets the player pick how many units to retrieve with a slider and plus/minus buttons, shows the
 * resulting gem or gold cost, and sends MSGC2S_RETRIEVE_GETREWARD. ShowBackInfo stores the offer
 * in static fields and must run before Show, which derives the range and starting count from them.
 * Every count change goes through ShowCostLab, so allCost stays in step with BackDisNum.
 * SendBackMsg checks currency against that allCost and, for gem retrieval, asks for confirmation
 * unless the Key_GT setting is stored.
 */
using UnityEngine;

public class UISendBackSlider : UIWindow
{
    const string Key_GT = "bSendBackSlider";
    bool bInit = false;

    UILabel labName;
    UILabel labNum;
    UILabel labCost;
    UISlider sliNum;

    int BackMinDisNum = 0;
    int BackMaxNum = 0;
    int BackDisNum = 0;
    int allCost = 0;
    static int BackDateID = 0;

    /// <summary>
    /// These are static so ShowBackInfo can set them before the window is shown. BackType 1 means
    /// gem pricing, and any other value means gold pricing.
    /// </summary>
    static string BackName = string.Empty;
    static int BackType = 0;
    static int NormalNum = 0;
    static int VipNum = 0;
    static int NormalGemPrice = 0;
    static int NormalGoldPrice = 0;
    static int VipPrice = 0;

    public static void ShowBackInfo(string strName, int btype, int nNum, int vNum, int nGemPrice, int nGoldPrice, int nVipPrice,int nBackDateID)
    {
        BackName = strName;
        BackType = btype;
        NormalNum = nNum;
        VipNum = vNum;
        NormalGemPrice = nGemPrice;
        NormalGoldPrice = nGoldPrice;
        VipPrice = nVipPrice;
        BackDateID = nBackDateID;
    }

    void Init()
    {
        if (bInit)
        {
            return;
        }

        bInit = true;

        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labNum = transform.FindChild("Slider/Thumb/LabNum").GetComponent<UILabel>();
        labCost = transform.FindChild("Lab_Cost").GetComponent<UILabel>();
        sliNum = transform.FindChild("Slider").GetComponent<UISlider>();
    }

    public override void Show()
    {
        Init();

        // The count ranges from 1 to NormalNum + VipNum and starts at NormalNum, or at VipNum when
        // NormalNum is 0. For example, NormalNum 3 and VipNum 2 give range 1..5, start 3 and
        // slider 0.6. If both are 0 the window is hidden, so the slider division never uses a zero
        // maximum.
        BackMaxNum = NormalNum + VipNum;
        BackMinDisNum = 1;
        BackDisNum = NormalNum == 0 ? VipNum : NormalNum;

        if (BackDisNum == 0)
        {
            Hide();
            return;
        }
        labNum.text = BackDisNum.ToString();
        sliNum.value = 1f * BackDisNum / BackMaxNum;

        labName.text = VipNum == 0 ? BackName + string.Format(UnitySingleton<DataManager>.Instance.GetString(531455), NormalNum) : BackName + string.Format(UnitySingleton<DataManager>.Instance.GetString(531456), NormalNum, VipNum);
        ShowCostLab();

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    private void ShowCostLab()
    {
        // Gem cost charges NormalGemPrice for the first NormalNum units and VipPrice for the rest.
        // For example, NormalNum 3, NormalGemPrice 10, VipPrice 20 and count 4 give 3*10 + 1*20 =
        // 50. Gold cost is count times NormalGoldPrice.
        if (BackType == 1)
        {
            if (BackDisNum <= NormalNum)
            {
                allCost = BackDisNum * NormalGemPrice;
            }
            else
            {
                allCost = NormalNum * NormalGemPrice + (BackDisNum - NormalNum) * VipPrice;
            }
        }
        else
        {
            allCost = BackDisNum * NormalGoldPrice;
        }

        // Three formats are used: gold (531457), gem without VIP units (531459) and gem with VIP
        // units (531458).
        labCost.text = BackType != 1 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(531457), allCost, NormalGoldPrice) :
                VipNum == 0 ? string.Format(UnitySingleton<DataManager>.Instance.GetString(531459), allCost, NormalGemPrice) :
                string.Format(UnitySingleton<DataManager>.Instance.GetString(531458), allCost, NormalGemPrice, VipPrice);
    }

    public void OnMySliderValueChange()
    {
        float value = sliNum.value;
        // Rounds the slider position to a count. With BackMaxNum 5, value 0.5 gives (int)3.0 = 3,
        // and value 0 gives 0, which is then raised to the minimum of 1.
        int newDis = (int)(value * BackMaxNum + 0.5);
        if (newDis == BackDisNum)
        {
            return;
        }
        if (newDis < BackMinDisNum)
        {
            newDis = BackMinDisNum;
        }

        labNum.text = newDis.ToString();
        BackDisNum = newDis;

        //判定花费的变动

        ShowCostLab();
    }
    public void AddOne()
    {
        // Clamped to BackMaxNum and written back to the slider; at 4 of 5, for example, it becomes
        // 5 with slider value 1.
        int newDis = BackDisNum + 1;
        if (newDis > BackMaxNum)
        {
            newDis = BackMaxNum;
        }

        if (newDis == BackDisNum)
        {
            return;
        }

        labNum.text = newDis.ToString();
        BackDisNum = newDis;
        sliNum.value = 1f * BackDisNum / BackMaxNum;
        ShowCostLab();
    }
    public void SubOne()
    {
        // Never goes below 1, so a click at the minimum returns without changes.
        int newDis = BackDisNum - 1;
        if (newDis < BackMinDisNum)
        {
            newDis = BackMinDisNum;
        }

        if (newDis == BackDisNum)
        {
            return;
        }

        labNum.text = newDis.ToString();
        BackDisNum = newDis;
        sliNum.value = 1f * BackDisNum / BackMaxNum;
        ShowCostLab();
    }

    private void _SendGetBack()
    {
        MSGC2S_RETRIEVE_GETREWARD newmsg = new MSGC2S_RETRIEVE_GETREWARD();
        newmsg.seqid = BackDateID;
        if (BackType == 1)
        {
            newmsg.type = (int)RetrieveType.RETRIEVE_T_GEM;
        }
        else
        {
            newmsg.type = (int)RetrieveType.RETRIEVE_T_GOLD;
        }
        newmsg.count = BackDisNum;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(newmsg));
    }

    /// <summary>
    /// Acts only on the OK button of a BackSlider prompt. A ticked check box stores Key_GT as 1, so
    /// later gem retrievals skip the prompt.
    /// </summary>
    private void OnMessageEvent(MessageDisposType messageType, bool bCheck, EBtnType Event)
    {
        if (Event == EBtnType.OK)
        {
            switch (messageType)
            {
                case MessageDisposType.BackSlider:
                    {
                        if (bCheck)
                        {
                            LocalSetting.SetOnlineSetting(Key_GT, 1);
                        }
                        _SendGetBack();
                    }
                    break;
            }
        }
    }

    public void SendBackMsg()
    {
        if (BackType == 1)
        {
            // Gem retrieval passes when either Coupons or Gem alone covers allCost; the two
            // balances are not added.
            if ((GameCurrency.Coupons >= allCost) || (GameCurrency.Gem >= allCost))
            {
                if (LocalSetting.GetOnlineSetting(Key_GT) > 0)
                {
                    _SendGetBack();
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.TipCanel, string.Format(UnitySingleton<DataManager>.Instance.GetString(530524), allCost), MessageDisposType.BackSlider, OnMessageEvent);
                }
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EnumCurrencyType.Gem));
            }
        }
        else
        {
            if (GameCurrency.Gold >= allCost)
            {
                _SendGetBack();
            }
            else
            {
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EnumCurrencyType.Gold));
            }
        }
    }
}
