/*
 * Shows one league row: family name, score, allied league, declared-war target, up to two grade
 * rewards and a check marker. Show stores the entry and its nID, and ShowInfo then renders it
 * against the player's own league from TradeManager. RefreshShow finds the same nID in the list
 * for the player's grade and calls Show again. ShowCheck compares the stored nID with the static
 * UIKfbxzlb.checkRoleID.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_Kfbxzlb : MonoBehaviour
{
    bool bInit = false;
    /// <summary>
    /// Two reward slots, bound in Init to the children ItemGoods1 and ItemGoods2.
    /// </summary>
    Item_Good[] item_Good = new Item_Good[2];

    /// <summary>
    /// The entry on display; Show replaces it and Hide swaps in a fresh instance.
    /// </summary>
    TradeLeagueWarInfo myInfo = new TradeLeagueWarInfo();
    UILabel labName;
    UILabel labIntegral;
    UILabel labTMName;
    UILabel labXZName;
    GameObject objCheck;

    /// <summary>
    /// Copy of the displayed nID that ShowCheck compares against the selected id.
    /// </summary>
    public uint myNid = 0;

    void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = this.transform.FindChild("LabName").GetComponent<UILabel>();
        labIntegral = this.transform.FindChild("LabIntegral").GetComponent<UILabel>();
        labTMName = this.transform.FindChild("LabTMName").GetComponent<UILabel>();
        labXZName = this.transform.FindChild("LabXZName").GetComponent<UILabel>();
        for (int i = 0; i < 2; i++)
        {
            item_Good[i] = this.transform.FindChild("ItemGoods" + (i+1).ToString()).GetComponent<Item_Good>();
        }
        objCheck = this.transform.FindChild("check").gameObject;
    }
    public void Show(TradeLeagueWarInfo LInfo)
    {
        Init();
        // An entry with nID 0 is ignored, which leaves the row's previous content and visibility
        // as they were.
        if (LInfo == null || LInfo.nID <= 0)
            return;
        myInfo = LInfo;
        myNid = LInfo.nID;
        ShowInfo();
        this.gameObject.SetActive(true);
    }

    public void ShowInfo()
    {
        if (myInfo == null || myInfo.nID <= 0)
            return;
        TradeLeagueWarInfo Zinfo = UnitySingleton<TradeManager>.Instance.myTradeLWInfo;
        if (Zinfo == null)
            return;
        // Every text label on the player's own row is wrapped in green; other rows keep plain
        // text.
        bool bIsMe = (myInfo.nID == Zinfo.nID);
        labName.text = (bIsMe) ? MyColor.GetColor(myInfo.cFamilyName, EMyColor.Green) : myInfo.cFamilyName;
        labIntegral.text = (bIsMe) ? MyColor.GetColor(myInfo.nIntegral.ToString(), EMyColor.Green) : myInfo.nIntegral.ToString();
        // Localized fallback text, replaced by the allied league's family name when the lookup
        // returns an entry with a positive nID; the war-target name below follows the same
        // pattern.
        string tmname = UnitySingleton<DataManager>.Instance.GetString(532411);
        if (myInfo.nUnionID > 0)
        {
            TradeLeagueWarInfo tmInfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(myInfo.nUnionID);
            if (tmInfo.nID > 0)
                tmname = tmInfo.cFamilyName;
        }
        labTMName.text = (bIsMe) ? MyColor.GetColor(tmname, EMyColor.Green) : tmname;

        string xzname = UnitySingleton<DataManager>.Instance.GetString(532391);
        if (myInfo.nDeclareWarID > 0)
        {
            TradeLeagueWarInfo xzInfo = UnitySingleton<TradeManager>.Instance.GetTradeLeagueInfoByID(myInfo.nDeclareWarID);
            if (xzInfo.nID > 0)
                xzname = xzInfo.cFamilyName;
        }

        labXZName.text = (bIsMe) ? MyColor.GetColor(xzname, EMyColor.Green) : xzname;

        // Both slots are hidden, then filled from the grade's fight-time rewards; only the first
        // two are used, so three rewards fill slots 0 and 1.
        for (int i = 0; i < 2; i++)
        {
            item_Good[i].gameObject.SetActive(false);
        }
        KFGHZFightTimeInfo kfof = UnitySingleton<TradeManager>.Instance.GetKFZFightTimeInfoByID((int)myInfo.nGrade);
        List<CallWarReward> rList = kfof.Reward;

        for (int i = 0; i < rList.Count; i++)
        {
            if(i <2)
                item_Good[i].SetData(UnitySingleton<GoodsManager>.Instance.GetGoods(rList[i].Index), rList[i].Count);
        }
        ShowCheck();

    }

    public void RefreshShow()
    {
        if (myInfo == null || myInfo.nID <= 0)
            return;

        // Searches only the list for the player's own grade, so a row from another grade is not
        // updated.
        List<TradeLeagueWarInfo> trList = UnitySingleton<TradeManager>.Instance.GetTLWListByLv(UnitySingleton<TradeManager>.Instance.myTradeLWInfo.nGrade);

        for (int i = 0; i < trList.Count; i++)
        {
            if (trList[i].nID == myInfo.nID)
            {
                Show(trList[i]);
                break;
            }
        }
    }

    public void ShowCheck()
    {
        Init();
        if (myInfo == null)
        {
            objCheck.SetActive(false);
            return;
        }
        // The marker shows when this row's nID is the one selected in UIKfbxzlb.
        objCheck.SetActive(myNid == UIKfbxzlb.checkRoleID);
    }

    public void Hide()
    {
        myInfo = new TradeLeagueWarInfo();
        this.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
    }

    static Dictionary<string, int> hm = null;
    public void _OnClick(string btnName)
    {
        if (null == btnName)
            return;
        if (null == hm)
        {
            hm = new Dictionary<string, int>();
        }
        int _switch;
        if (hm.TryGetValue(btnName, out _switch))
        {
            switch (_switch)
            {
            }
        }
    }
}
