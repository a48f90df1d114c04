/*
 * Holds two UI pieces. UIExperienceBox shows free, gold-paid and gem-paid experience rewards from
 * a server message kept in the static msgInfo, and sends the chosen grade back with that message's
 * script ID. A paid choice checks currency first and otherwise opens a purchase tip that calls
 * back into the same send. Item_GameAT is one entry of a tip list that shows localized texts and,
 * when clicked, follows its stored route and closes the tip window.
 */
using UnityEngine;

public class UIExperienceBox : UIWindow
{
    #region UI组件
    bool bInit = false;

    /// <summary>
    /// One VIP label per reward option: free at 0, gold at 1, gem at 2; ShowOfflineExpInfo blanks
    /// them.
    /// </summary>
    UILabel[] LabVip = new UILabel[3];
    UILabel labExp_N;
    UILabel labExp_G;
    public UILabel labGoldNum;
    UILabel labExp_C;
    public UILabel labCrystalNum;

    #endregion
    /// <summary>
    /// Static, so every instance reads the last stored message; it starts as an empty message
    /// rather than null.
    /// </summary>
    public static MSGS2C_MISC_EXPROOMBOX msgInfo = new MSGS2C_MISC_EXPROOMBOX();
    int costGold = 0;
    int costGem = 0;
    #region 全局静态
    public static void ClearData()
    {
        // After ClearData, ShowOfflineExpInfo leaves the labels unchanged, and SendMsgReceive
        // sends nothing.
        msgInfo = null;
    }
    #endregion

    void Init()
    {
        if (bInit)
        {
            return;

        }
        bInit = true;
        labExp_N = this.transform.FindChild("Item_Active_N/LabExp_N").GetComponent<UILabel>();
        LabVip[0] = this.transform.FindChild("Item_Active_N/LabVip").GetComponent<UILabel>();
        labExp_G = this.transform.FindChild("Item_Active_G/LabExp_G").GetComponent<UILabel>();
        LabVip[1] = this.transform.FindChild("Item_Active_G/LabVip").GetComponent<UILabel>();
        labExp_C = this.transform.FindChild("Item_Active_C/LabExp_C").GetComponent<UILabel>();
        LabVip[2] = this.transform.FindChild("Item_Active_C/LabVip").GetComponent<UILabel>();
        labGoldNum = this.transform.FindChild("Item_Active_G/LabNum").GetComponent<UILabel>();
        labCrystalNum = this.transform.FindChild("Item_Active_C/LabNum").GetComponent<UILabel>();
    }
    public override void Show()
    {
        Init();
        ShowOfflineExpInfo();
        base.Show();
    }

    void ShowOfflineExpInfo()
    {
        if (msgInfo == null)
        {
            return;
        }
        // The costs are cached for the currency checks in _OnClick.
        costGold = msgInfo.costgold;
        costGem = msgInfo.costgem;
     
        labExp_N.text = msgInfo.freeexp.ToString();
        labExp_G.text = msgInfo.goldexp.ToString();
        labExp_C.text = msgInfo.gemexp.ToString();

        labGoldNum.text = NeedNumToString(costGold);
        labCrystalNum.text = NeedNumToString(costGem);
        for (int i = 0; i < 3; i++)
        {
            LabVip[i].text = string.Empty;
        }
    }


    string NeedNumToString(int num)
    {
        if (num >= 10000)
        {
            // The cast runs before the division, so the remainder is kept. For example,
            // 25000 shows "2.5w".
            return ((float)num / 10000) + "w";
        }
        else
        {
            return num.ToString();
        }
    }
    /// <summary>
    /// Reports the choice with the message's script ID: 1 for free, 2 for gold, 3 for gem, and 0
    /// from Hide.
    /// </summary>
    void SendMsgReceive(int grade)
    {
        if (msgInfo == null)
        {
            return;
        }
        MSGC2S_MISC_EXPROOMBOXRETURN send = new MSGC2S_MISC_EXPROOMBOXRETURN();
        send.scriptid = msgInfo.scriptid;
        send.result = grade;

        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }
    void  SendCrystalNum()
    {
        SendMsgReceive(3);
        Hide();
    }

    void SendGoldNum()
    {
        SendMsgReceive(2);
        Hide();
    }

    /// <summary>
    /// Every close sends result 0, including the closes that follow SendGoldNum, SendCrystalNum and
    /// the free button.
    /// </summary>
    public override void Hide()
    {
        SendMsgReceive(0);
        base.Hide();
    }

    public void _OnClick(string Name)
    {
        switch (Name)
        { 
            case "Btn_Get_N":
                {
                    SendMsgReceive(1);
                    Hide();
                }
                break;
            case "Btn_Get_G":
                {
                    // With enough gold the claim is sent at once; otherwise the gold tip gets
                    // SendGoldNum as its callback.
                    if (GameCurrency.Gold >= costGold)
                    {
                        SendGoldNum();
                        return;
                    }
                    UnitySingleton<UIManager>.Instance.TryGoodsTip_Gold(costGold, 0, KeyType.ExpRoomBox, SendGoldNum);
                }
                break;
            case "Btn_Get_C":
                {
                    // The gem option needs both Coupons and Gem to reach costGem; otherwise the
                    // coupon tip gets SendCrystalNum as its callback.
                    if (GameCurrency.Coupons >= costGem && GameCurrency.Gem >= costGem)
                    {       
                        SendCrystalNum();             
                        return;
                    }
                    UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(costGem, 100575, KeyType.ExpRoomBox, SendCrystalNum);
                }
                break;
            case "btn_CloseUI":
                {
                    Hide();
                }
                break;
        }
    }
}

public class Item_GameAT : MonoBehaviour
{
    #region 控件
    UILabel labTip;
    UILabel labType;
    GoWayInfo goWay;
    int roomType = 0;

    #endregion

    bool bInit = false;
    void InitComponent()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;

        labTip = this.transform.FindChild("LabName").GetComponent<UILabel>();
        labType = this.transform.FindChild("LabType").GetComponent<UILabel>();
    }
    public void SetData(GameCanDoInfo gcdi)
    {
        InitComponent();
        // roomType resets to 0 for each entry; only Index 16 and 17 set other values.
        roomType = 0;
        if (gcdi.Index == 16)
        {
            roomType = 2;
        }
        else if (gcdi.Index == 17)
        {
            roomType = 3;
        }
        labTip.text = UnitySingleton<DataManager>.Instance.GetString(gcdi.ShowLanID);
       
        // A tipNameIndex of 0 means the type label stays empty.
        labType.text = (gcdi.tipNameIndex == 0) ? string.Empty : UnitySingleton<DataManager>.Instance.GetString(gcdi.tipNameIndex);
        goWay = gcdi.goWay;

        this.gameObject.SetActive(true);
    }
    public void Hide()
    {
        this.gameObject.SetActive(false);
    }


    public void OnClick()
    {
        // Without a route the click does nothing; otherwise it follows the route and then closes
        // the UIGameATip window.
        if (goWay != null)
        {
            goWay.GoWay(0, null);
            UnitySingleton<UIManager>.Instance.CloseWindowByID(UI_ID_NAME.UIGameATip);
        }
    }
}
