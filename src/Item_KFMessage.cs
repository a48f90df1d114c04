/*
 * Shows one received message in the cross-server message list. Show resolves the sender's league
 * entry from the message's nFromID and formats it with the message text and a UTC timestamp. It
 * keeps that entry and the message ID for the three buttons. Two buttons only set static fields
 * and flags that other panels read: one opens the sender's details and one opens the message board
 * aimed at the sender. The third asks the server to delete this message.
 */
using UnityEngine;

public class Item_KFMessage : MonoBehaviour
{
    private bool bInit;

    private UILabel labDes;

    private UILabel labTime;

    private TradeLeagueWarInfo myInfo;

    private uint messID;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labDes = transform.FindChild("LabDes").GetComponent<UILabel>();
        labTime = transform.FindChild("LabTime").GetComponent<UILabel>();
    }

    public void Show(TradeLeagueWarMessageInfo mID)
    {
        Init();
        // messID is stored before the sender lookup, so it changes even when the lookup fails and
        // the row is otherwise left as it was.
        messID = mID.nMessageID;
        myInfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(mID.nFromID);
        if (myInfo == null || myInfo.nID == 0)
        {
            return;
        }       
        //{0}服{1}公会 : {2}
        labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532398), myInfo.cServerName, myInfo.cFamilyName, mID.cMessage);
        // HH gives a 24-hour clock, so a message sent at 1 pm shows 13 in the hour field.
        labTime.text = Helper.GetUTCTime(mID.nTime).ToString("yyyy-MM-dd HH:mm:ss");
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        // The entry is replaced with a freshly constructed one instead of null, so the button
        // cases still have an object to read after Hide.
        myInfo = new TradeLeagueWarInfo();
        messID = 0;
        gameObject.SetActive(false);
    }

    void FixedUpdate()
    {

    }

    public void _OnClick(string btnName)
    {
        switch (btnName)
        {
            case "Btn_1":
                // ShowType 0 is used here and 1 in Item_KfJM.ShowDetailed. The details panel
                // itself opens when UIMyTrade sees bOpenDetails.
                UIKfJMInfo.ThisInfo = myInfo;
                UIKfJMInfo.ShowType = 0;
                UIMyTrade.bOpenDetails = true;
                break;
            case "Btn_2":                
                // The board's Show closes itself again unless nDestID is non-zero, so this target
                // must be set before the flag is read.
                UIKFMessBoard.nDestID = myInfo.nID;              
                UIMyTrade.bOpenKFmess = true;
                break;
            case "Btn_3":
                MSGC2S_LEAGUE_WAR_DELETE_MESSAGE msg = new MSGC2S_LEAGUE_WAR_DELETE_MESSAGE();
                msg.nMessageID = messID;
                msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID;
                UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_DELETE_MESSAGE>(msg);
                break;
            default:
                break;
        }
    }



}
