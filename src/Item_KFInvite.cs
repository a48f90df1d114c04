/*
 * Displays one cross-server union invitation. Show looks up the league entry by ID through
 * TradeManager, fills the description label and stores the entry's ID in currID. The accept and
 * decline handlers then send a union operation that names currID as the other side and the
 * player's own league ID as the sender.
 */
using UnityEngine;

public class Item_KFInvite : MonoBehaviour
{
    private bool bInit;
    
    private UILabel labDes;

    private uint currID;
    
    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        // The label is fetched only on the first call, because bInit is set just above.
        labDes = transform.FindChild("LabDes").GetComponent<UILabel>();
    }

    public void Show(uint mID)
    {
        Init();      
        TradeLeagueWarInfo info = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(mID);
        // A missing entry or an ID of 0 returns early, so the label, currID and visibility stay as
        // they were.
        if (info == null || info.nID == 0)
        {
            return;
        }
        currID = info.nID;
        // 你是{0}服 {1}公会 等级Lv.{2} 成员数{3}  段位等级{4}  帮主{5}
        labDes.text = string.Format(UnitySingleton<DataManager>.Instance.GetString(532397), info.cServerName, info.cFamilyName, info.nFamilyLevel, info.nFamilyNowCount + "/" + info.nFamilyAllCount, UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(info.nGrade), info.cChairName);
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void _NoTeam()
    {
        SendMSG(2);
    }

    public void _YesTeam()
    {
        
        // _YesTeam sends type 1 and _NoTeam sends type 2. Accepting also raises UIKFInvite.bHide,
        // which UIKFInvite.FixedUpdate reads to close the list on its next fixed step.
        TradeManager.CurrKFZRefreshID = 1;
        SendMSG(1);
        UIKFInvite.bHide = true;        //不关闭会导致返回出现BUG
    }

    void SendMSG(int type)
    {
        MSGC2S_LEAGUE_WAR_UNION_OPERATE msg = new MSGC2S_LEAGUE_WAR_UNION_OPERATE();
        msg.nType = type;
        msg.nMineID = UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nID; //我的ID
        msg.nUnionID = currID;                          //对方的ID
        UnitySingleton<NetManager>.Instance.SendMsg<MSGC2S_LEAGUE_WAR_UNION_OPERATE>(msg);
    }
}
