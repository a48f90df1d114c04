/*
 * Provides two parts of the trade entry screen. Item_tradeList shows one recommended trade as a
 * list row and sends a join request for it. UICreateTrade shows the gold and level needed to
 * create a trade, checks the typed name, and sends a create request. Both find their child widgets
 * once, on first use. UICreateTrade.Show must run before TryToCreate, because Show works out the
 * gold or level error that TryToCreate checks first.
 */
using UnityEngine;

//列表
public class Item_tradeList : MonoBehaviour
{
    UILabel labName;
    UILabel labLv;
    UILabel labNum;
    UILabel labLeader;
    UILabel labGrade;
    private bool bInit = false;
    /// <summary>
    /// Id of the trade this row shows. It is 0 once the row is hidden.
    /// </summary>
    private uint tradeID = 0;
    bool isSend = false;
    string strnotice = string.Empty;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Lab_Name").GetComponent<UILabel>();
        labLv = transform.FindChild("Lab_LV").GetComponent<UILabel>();
        labNum = transform.FindChild("Lab_Num").GetComponent<UILabel>();
        labLeader = transform.FindChild("Lab_Leader").GetComponent<UILabel>();
        labGrade = transform.FindChild("LabGrade").GetComponent<UILabel>();
    }
    public string GetNotice()
    {
        return strnotice;
    }
    public uint GetTradeID()
    {
        return tradeID;
    }
    /// <summary>
    /// Clears the id and the notice as well as hiding the row, so a hidden row reports 0 and an
    /// empty notice.
    /// </summary>
    public void Hide()
    {
        tradeID = 0;
        strnotice = string.Empty;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Sends a join request for this row's trade id.
    /// </summary>
    public void TryToSend()
    {
        if (isSend)
        {
            UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System,UnitySingleton<DataManager>.Instance.GetString(180041));
            return;
        }
        MSGC2S_FAMILY_APPLYJOIN send = new MSGC2S_FAMILY_APPLYJOIN();
        send.familyid = tradeID;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(send));
    }
    public void SetData(RecommendTrade rTI)
    {
        // SetData can be the first call on a row, so it finds the widgets first.
        InitComponent();
        gameObject.SetActive(true);
        tradeID = rTI.familyid;
        strnotice = rTI.notice;
        labName.text = rTI.familyName;
        labLv.text = rTI.familylevel.ToString();
        labNum.text = rTI.number.ToString() + "/" + rTI.maxnumber.ToString();
        labLeader.text = rTI.szLeaderName;
        if (rTI.knightID != 0)
        {
            // When a knight id is set, the knight's name follows the leader name after a middle
            // dot.
            labLeader.text += "·" + UnitySingleton<DataManager>.Instance.GetKnightName((int)rTI.knightID);
        }
        // A grade of 0 shows the fight power through a format string; any other grade shows the
        // league name for that grade.
        if (rTI.TradeGrade == 0)
            labGrade.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(500041), rTI.FightPower);
        else
            labGrade.text = UnitySingleton<TradeManager>.Instance.GetTradeLeagueMatchName((int)rTI.TradeGrade);
    }
}

//创建
public class UICreateTrade : MonoBehaviour
{
    UIInput inputName;
    private bool bInit = false;
    /// <summary>
    /// 0 means creation is allowed, 1 means not enough gold, and 2 means the level is too low.
    /// </summary>
    int ErrorType = 0;
    void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        inputName = transform.FindChild("Input_CreateName").GetComponent<UIInput>();
    }
    public void Show()
    {
        InitComponent();
        int reGold =  UnitySingleton<TradeManager>.Instance.tradeConfig.CreatGold;
        int NeedLV =  UnitySingleton<TradeManager>.Instance.tradeConfig.CreateLimitLv;
        ErrorType = 0;
        transform.FindChild("Lab_GoldTip").GetComponent<UILabel>().text =
            string.Format(UnitySingleton<DataManager>.Instance.GetString(100170), reGold);
        transform.FindChild("Lab_LvTip").GetComponent<UILabel>().text =
            string.Format(UnitySingleton<DataManager>.Instance.GetString(100171), NeedLV);
        transform.FindChild("sprGoldFull").GetComponent<UISprite>().spriteName = 
            GameCurrency.Gold < reGold ? "close_btn_00" : "agree_btn_00";
        transform.FindChild("sprLvFull").GetComponent<UISprite>().spriteName =
            UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < NeedLV ? "close_btn_00" : "agree_btn_00";
        if (UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel < NeedLV)
        {
            ErrorType = 2;
        }
        // The gold check comes after the level check, so when both fail the error is 1, the gold
        // shortage.
        if (GameCurrency.Gold < reGold)
        {
            ErrorType = 1;
        }
        // Clears any name left from an earlier opening.
        inputName.value = string.Empty;
        gameObject.SetActive(true);
    }
    public void Hide()
    {
        ErrorType = 0;
        gameObject.SetActive(false);
    }
    public void TryToCreate()
    {
        // An error from Show stops creation before the name is checked.
        if (ErrorType > 0)
        {
            if (ErrorType == 1)
                UnitySingleton<UIManager>.Instance.ShowNoGoodTip(GameCurrency.GetCurrencyGoodsIndex((int)EMoneyList.EML_GOLD), 0, null);
            else if (ErrorType == 2)
                UnitySingleton<UIManager>.Instance.ShowTip(TIPS_TYPE._System, UnitySingleton<DataManager>.Instance.GetString(500140));
            return;
        }
        //请求创建
        if (inputName.value.Length > UnitySingleton<TradeManager>.Instance.tradeConfig.NameLengthLimit)
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100172,
                MessageDisposType.NULL, null, null);
            return;
        }
        if(string.IsNullOrEmpty(inputName.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100173,
                MessageDisposType.NULL, null, null);
            return;
        }
        string badstr = string.Empty;
        if (MySingleton<Helper>.Instance.CheckStrSpecial(inputName.value))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100174,
                MessageDisposType.NULL, null, null);
            return;
        }
        if (MySingleton<Helper>.Instance.CheckWords(inputName.value, out badstr))
        {
            UnitySingleton<UIManager>.Instance.ShowMyMessageTip(MessageTipType.MessageOK, 100175,
                MessageDisposType.NULL, null, null);
            return;
        }
        // The request is sent only after every check has passed.
        MSGC2S_FAMILY_CREATE msg = new MSGC2S_FAMILY_CREATE();
        msg.szFamilyName = inputName.value;
        UnitySingleton<NetManager>.Instance.GetGameNet().Send(MySerializer.Serialize(msg));
    }
}
