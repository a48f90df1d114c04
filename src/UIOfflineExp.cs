/*
 * Offers three ways to claim offline experience: normal, paid with gold, or paid with coupons.
 * Show fills the labels from the static MsgForOfflineExp and the OfflineInfo config. The gold and
 * coupon amounts are the base multiplied by the Gold and Crystal ratios, and the prices are stored
 * in costGold and costGem. Click handlers check the player's currency against those prices and
 * send claim type 0, 1 or 2. When coupons are short, the coupon tip gets SendCrystalNum as its
 * callback, which sends type 2.
 */
using UnityEngine;

public class UIOfflineExp : UIWindow
{
    bool bInit;
    UILabel lab_ShouldExp;
    UILabel labExp_N;
    UILabel labExp_G;
    public UILabel labGoldNum;
    UILabel labExp_C;
    public UILabel labCrystalNum;
    private UILabel[] LabVip = new UILabel[3];

    /// <summary>
    /// The base experience, set from outside this class. ClearData resets it to 0.
    /// </summary>
    public static int MsgForOfflineExp;
    private int costGold;
    private int costGem;

    public static void ClearData()
    {
        MsgForOfflineExp = 0;
    }
    void Init()
    {
        if (bInit) { return; }
        bInit = true;

        lab_ShouldExp = this.transform.FindChild("lab_ShouldExp").GetComponent<UILabel>();
        labExp_N = transform.FindChild("Item_Active_N/LabExp_N").GetComponent<UILabel>();
        LabVip[0] = transform.FindChild("Item_Active_N/LabVip").GetComponent<UILabel>();
        labExp_G = transform.FindChild("Item_Active_G/LabExp_G").GetComponent<UILabel>();
        LabVip[1] = transform.FindChild("Item_Active_G/LabVip").GetComponent<UILabel>();
        labExp_C = transform.FindChild("Item_Active_C/LabExp_C").GetComponent<UILabel>();
        LabVip[2] = transform.FindChild("Item_Active_C/LabVip").GetComponent<UILabel>();

        labGoldNum = transform.FindChild("Item_Active_G/LabNum").GetComponent<UILabel>();
        labCrystalNum = transform.FindChild("Item_Active_C/LabNum").GetComponent<UILabel>();
    }

    public override void Show()
    {
        this.Init();
        this.ShowOfflineExpInfo();
        base.Show();
    }

    private void ShowOfflineExpInfo()
    {
        OfflineInfo info = UnitySingleton<DataManager>.Instance.GetOfflineInfo();
        if (info == null)
        {
            // With no config the method returns early. costGold and costGem then keep their
            // earlier values, which are 0 on the first show.
            return;
        }
        costGem = info.CrystalNum;
        costGold = info.GoldNum;
        lab_ShouldExp.text = MsgForOfflineExp.ToString();
        labExp_N.text = MsgForOfflineExp.ToString();
        // The int cast truncates, so 1000 × 1.5 gives 1500 and 333 × 1.5 gives 499.
        labExp_G.text = ((int)(MsgForOfflineExp*info.Gold)).ToString();
        labExp_C.text = ((int)(MsgForOfflineExp * info.Crystal)).ToString();
        labGoldNum.text = NeedNumToString(info.GoldNum);
        labCrystalNum.text = NeedNumToString(info.CrystalNum);

        int vipLv = DataManager.Instance.GetOfflineNum();
        // A zero result logs an error and leaves the VIP labels unchanged. Any other value clears
        // all three.
        if (vipLv == 0)
        {
            Debug.LogError("配置表错误配置OfflineExp错误");
            return;
        }
        VipInfo vip = DataManager.GetVipInfo(vipLv);
        for (int i = 0; i < 3; i++)
        {
            LabVip[i].text = string.Empty;
        }
    }

    /// <summary>
    /// 将显示的数字转换成"w"显示
    /// </summary>
    /// <param name="num"></param>
    /// <returns></returns>
    private string NeedNumToString(int num)
    {
        // Values from 10000 up are divided by 10000: 25000 becomes "2.5w", 10000 becomes "1w" and
        // 9999 stays "9999".
        if ( num >= 10000)
        {
            return (num / 10000f).ToString() + "w";
        }
        return num.ToString();
    }

    private void SendMsgReceive(int grade)
    {
        MSGC2S_MISC_OFFLINEFOREXP_ADDEXP msg = new MSGC2S_MISC_OFFLINEFOREXP_ADDEXP();
        msg.nType = grade;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
    void SendCrystalNum()
    {
        this.SendMsgReceive(2);
    }

    public void _OnClick(string Name)
    {
        switch (Name)
        {
            case "Btn_Get_N":
                SendMsgReceive(0);
                break;
            case "Btn_Get_G":
                // Gold is widened through ulong to long before being compared with the int cost.
                if ((long)(ulong)GameCurrency.Gold >= costGold)
                {
                    SendMsgReceive(1);
                }
                else
                {
                    UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(190757));
                }
                break;
            case "Btn_Get_C":
                if ((long)(ulong)GameCurrency.Coupons >= costGem)
                {
                    SendMsgReceive(2);
                }
                else
                {
                    // When coupons are short, the tip gets text 190767 and SendCrystalNum as the
                    // callback that claims type 2.
                    UnitySingleton<UIManager>.Instance.TryGoodsTip_Coupon(costGem, 190767, KeyType.OfflineExp, SendCrystalNum);
                }
                break;
            case "btn_CloseUI":
                Hide();
                break;
            default:
                break;
        }
    }
}
