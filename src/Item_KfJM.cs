/*
 * Renders one league in the cross-server league list: family name with grade description, server,
 * member count, and the name of the league it is teamed with. All four labels turn green when this
 * row's ID equals the nUnionID of the player's own entry, and white otherwise. Show stores the
 * entry and calls ShowInfo. _RefreshShow finds the same ID again in
 * TradeManager.tradeLeagueInfoList and shows that copy. ShowDetailed opens the application details
 * panel through static fields, but only when the job value is at least 2 and the league state is
 * 1.
 */
using System.Collections.Generic;
using UnityEngine;

public class Item_KfJM : MonoBehaviour
{
    private bool bInit;
    
    private UILabel labName;

    private UILabel labSever;

    private UILabel labNum;

    private UILabel labTMName;

    private TradeLeagueWarInfo myInfo;

    private void Init()
    {
        if (bInit)
        {
            return;
        }
        bInit = true;
        labName = transform.FindChild("LabName").GetComponent<UILabel>();
        labSever = transform.FindChild("LabSever").GetComponent<UILabel>();
        labNum = transform.FindChild("LabNum").GetComponent<UILabel>();
        labTMName = transform.FindChild("LabTMName").GetComponent<UILabel>();        
    }

    public void Show(TradeLeagueWarInfo info)
    {
        Init();
        // IDs of zero or below are rejected, and the row keeps whatever entry and visibility it
        // had.
        if (info == null || info.nID <= 0)
        {
            return;
        }
        myInfo = info;
        ShowInfo();
        gameObject.SetActive(true);
    }

    public void ShowInfo()
    {
        Init();
        if (myInfo == null || myInfo.nID <= 0)
        {
            return;
        }
        // The player's own league info is needed for the highlight, so without it no label is
        // touched.
        TradeLeagueWarInfo mIInfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
        if (mIInfo == null)
        {
            return;
        }
        // The row highlighted is the one matching the nUnionID of the player's own entry, not the
        // player's own row.
        bool bIsMy = myInfo.nID == mIInfo.nUnionID ? true : false;
        // The family name and grade are joined as name(grade). For example, family A with grade
        // description B becomes A(B).
        string feedStr = myInfo.cFamilyName + "(" + UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(myInfo.nGrade) + ")";
        feedStr =  bIsMy ?  MyColor.GetColor(feedStr, EMyColor.Green) : MyColor.GetColor(feedStr, EMyColor.White);
        labName.text = feedStr;
        labSever.text = bIsMy ? MyColor.GetColor(myInfo.cServerName, EMyColor.Green) : MyColor.GetColor(myInfo.cServerName, EMyColor.White);
        string strShowMem = myInfo.nFamilyNowCount + "/" + myInfo.nFamilyAllCount;
        strShowMem = bIsMy ? MyColor.GetColor(strShowMem, EMyColor.Green) : MyColor.GetColor(strShowMem, EMyColor.White);
        labNum.text = strShowMem;
        TradeLeagueWarInfo tmInfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(myInfo.nUnionID);
        // A nUnionID of 0 shows a fixed text. Any other value looks up the partner league and
        // shows its name(grade).
        string strShowTm = myInfo.nUnionID != 0 ? tmInfo.cFamilyName + "(" + UnitySingleton<TradeManager>.Instance.GetKFttLevelDes(tmInfo.nGrade) + ")" : UnitySingleton<DataManager>.Instance.GetString(532411);
        strShowTm = bIsMy ? MyColor.GetColor(strShowTm, EMyColor.Green) : MyColor.GetColor(strShowTm, EMyColor.White);
        labTMName.text = strShowTm;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    public void ShowDetailed()
    {
        //不是帮主或者副帮主不让点击
        if (UnitySingleton<TradeManager>.Instance.GetMianTradeJob() < 2)
        {
            return;
        }
        // The league state must be 1 as well. If either this check or the job check fails, the
        // click does nothing.
        if (UnitySingleton<TradeManager>.Instance.GetCurrTimeLeagueState() != 1)
        {
            return;
        }
        if (myInfo == null || myInfo.nID <= 0)
        {
            return;
        }
        //跳转查看跨服申请详情      
        UIKfJMInfo.ThisInfo = myInfo;
        UIKfJMInfo.ShowType = 1;
        UIMyTrade.bOpenDetails = true;
    }

    public void _RefreshShow()
    {
        if (myInfo == null || myInfo.nID <= 0)
        {
            return;
        }
        List<TradeLeagueWarInfo> backL = UnitySingleton<TradeManager>.Instance.tradeLeagueInfoList;
        // This is a linear search by ID. If the ID is no longer listed, the row keeps showing its
        // old data.
        for (int refer = 0; refer < backL.Count; refer++)
        {
            if (backL[refer].nID == myInfo.nID)
            {
                Show(backL[refer]);
                return;
            }
        }
    }

    /// <summary>
    /// No button names are handled yet, so every click falls to default.
    /// </summary>
    public void _OnClick(string btnName)
    {
        switch (btnName)
        {

            default:
                break;
        }
    }

    
}
