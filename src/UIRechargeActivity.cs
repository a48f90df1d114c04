/*
 * Hosts a tabbed window with three sub-panels: month card, crystal dial, and the misc panel used
 * for the level fund. Show enables the tabs that function switches allow, picks the month card tab
 * (or the level fund when it is off), works out the red dots and opens the chosen panel. Tabs are
 * known by the leading digit of their button names, which _OnClick turns into openType. Red-dot
 * flags are static so CheckRedTip can work without an open window.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 活动界面，目前有：月卡，水晶幻盘，杂项（杂项功能比较多，随时加）
/// </summary>
public class UIRechargeActivity : UIWindow
{
    /// <summary>
    /// Show always overwrites this with its default tab, so it holds the selection only while the
    /// window is open.
    /// </summary>
    public static RechargeActiveType openType = RechargeActiveType.MonthCard;

    private bool bInit = false;
    UILabel labName;
    private UIMonthCard uiMonthCard;
    private UICrystalDial uiCrystalDial;
    private UIRechargeMisc uiMisc;

    private GameObject objCheck;
    private Transform BtnList;

    //几个tab是否产生红点
    public static bool bRefresh_R = false;
    public static bool bRefresh_C = false;
    public static bool RedTip = false;//主界面红点要用
    public static bool bRefreshRedTip = false;

    /// <summary>
    /// Maps tab button names to their transforms; a name seen twice keeps its first child.
    /// </summary>
    private Dictionary<string, Transform> btnList = new Dictionary<string, Transform>();
    private GameObject objRedTip_LF;
    private GameObject objRedTip_R;
    private GameObject objRedTip_RD;
    private GameObject objRedTip_C;
    private GameObject objRedTip_CD;

    public static bool RedTip_LvFund;
    public static bool RedTip_R;
    public static bool RedTip_RD;
    public static bool RedTip_C;
    public static bool RedTip_CD;

    private void Init()
    {
        if (bInit)
            return;
        bInit = true;
        labName = transform.FindChild("Frame/LabName").GetComponent<UILabel>();
        uiMonthCard = transform.FindChild("UIMonthCard").GetComponent<UIMonthCard>();
        uiCrystalDial = transform.FindChild("UICrystalDial").GetComponent<UICrystalDial>();
        uiMisc = transform.FindChild("UIMisc").GetComponent<UIRechargeMisc>();
        objCheck = transform.FindChild("sprCheck").gameObject;
        BtnList = transform.FindChild("BtnList");
        for (int i = 0; i < BtnList.childCount; i++)
        {
            if(!btnList.ContainsKey(BtnList.GetChild(i).name))
                btnList.Add(BtnList.GetChild(i).name,BtnList.GetChild(i));
        }

        objRedTip_LF = transform.FindChild("BtnList/2_BtnLvl/sprRedTip").gameObject;
        objRedTip_R = transform.FindChild("BtnList/4_BtnRRebate/sprRedTip").gameObject;
        objRedTip_RD = transform.FindChild("BtnList/5_BtnRRebateDay/sprRedTip").gameObject;
        objRedTip_C = transform.FindChild("BtnList/6_BtnCRebate/sprRedTip").gameObject;
        objRedTip_CD = transform.FindChild("BtnList/7_BtnCRebateDay/sprRedTip").gameObject;
    }


    public override void Show()
    {
        Init();
        bRefresh_C = false;
        bRefresh_R = false;

        //开启按钮
        for (int i = 0; i < BtnList.childCount; i++)
        {
            // Child 0 is the monthly card, gated by function 25. Child i is gated by function
            // 18+i: for example, child 1 uses 19, the level-fund switch also checked in
            // CheckRedTip_LF, and children 3 to 6 use 21 to 24, matching the rebate checks.
            if (i == 0)
                BtnList.GetChild(i).gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(25));//月卡功能
            else
                BtnList.GetChild(i).gameObject.SetActive(DataManager.AppConfig.FunctionCanUse(18 + i));
        }
        // Asks the grid to reposition the buttons after their visibility changed.
        BtnList.GetComponent<UIGrid>().repositionNow = true;

        if (DataManager.AppConfig.FunctionCanUse(25))
            openType = RechargeActiveType.MonthCard;
        else
            openType = RechargeActiveType.lvFund;
        CheckRedTip();
        ShowRedTip();
        OpenUI();
        base.Show();
    }

    /// <summary>
    /// 将选中标记移到指定按钮上
    /// </summary>
    private void CheckBtn(string btnName)
    {
        if (btnList.ContainsKey(btnName))
        {
            // Reparents the marker onto the button and centres it there, so it moves with the
            // button wherever the grid places it.
            objCheck.transform.parent = btnList[btnName];
            objCheck.transform.localPosition = Vector3.zero;
        }
    }

    private void CheckBtn(Transform tran)
    {
        objCheck.transform.parent = tran;
        objCheck.transform.localPosition = Vector3.zero;
    }

    private void ShowRedTip()
    {
        objRedTip_LF.SetActive(RedTip_LvFund);
        objRedTip_R.SetActive(RedTip_R);
        objRedTip_RD.SetActive(RedTip_RD);
        objRedTip_C.SetActive(RedTip_C);
        objRedTip_CD.SetActive(RedTip_CD);
    }

    private void HideAll()
    {
        uiMonthCard.Hide();
        uiCrystalDial.Hide();
        uiMisc.Hide();
    }

    private void OpenUI()
    {
        // HideAll runs first so only the chosen panel shows; it also calls UICrystalDial.Hide,
        // which ends a running spin and may show that spin's reward tip.
        HideAll();
        // The tab number must match its child position plus one; for example, tab 2 highlights the
        // second child. Tab numbers without a case below leave every panel hidden and keep the old
        // title text.
        CheckBtn(BtnList.GetChild((int)openType - 1));
        switch (openType)
        {
            case RechargeActiveType.MonthCard:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(150615);
                uiMonthCard.Show();
                break;
            case RechargeActiveType.Dial:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(101500);
                uiCrystalDial.Show();
                break;
            case RechargeActiveType.lvFund:
                labName.text = UnitySingleton<DataManager>.Instance.GetString(150617);
                uiMisc.Show();
                break;
        }
    }

    public void _OnClick(string name)
    {
        // Button names start with their tab number, so "2_BtnLvl" selects tab 2. Only the first
        // character is read, and clicking the tab already open does nothing.
        if (name.IndexOf("_Btn") != -1)
        {
            string useName = name.Substring(0, 1);
            int nowType = int.Parse(useName);
            if ((int)openType == nowType)
                return;
            openType = (RechargeActiveType)nowType;
            OpenUI();
        }
    }
    public override void Hide()
    {
        HideAll();
        base.Hide();
    }

    private void FixedUpdate()
    {
        // This only redraws the dots from the current flags; recomputing them is left to
        // CheckRedTip.
        if (bRefreshRedTip)
        {
            bRefreshRedTip = false;
            ShowRedTip();
        }
    }

    public static bool CheckRedTip()
    {
        // Recomputes all five flags, each false when its function switch is off, and stores their
        // OR in RedTip.
        CheckRedTip_LF();
        CheckRedTip_R();
        CheckRedTip_RD();
        CheckRedTip_C();
        CheckRedTip_CD();
        bool redTip = RedTip_LvFund || RedTip_C || RedTip_CD || RedTip_R || RedTip_RD;
        RedTip = redTip;
        return redTip;
    }
    private static bool CheckRedTip_LF()
    {
        if (!DataManager.AppConfig.FunctionCanUse(19))
            return RedTip_LvFund = false;
        RedTip_LvFund =  false;
        // An empty LvFundGetList gives no dot at all.
        if (UIRechargeMisc.LvFundGetList.Count <= 0)
            return RedTip_LvFund = false;
        LevelFundConfig LvF = UnitySingleton<DataManager>.Instance.miscConfig.LvFund;
        // A dot appears when some level entry at or below the player's level is missing from
        // LvFundGetList. Example: at level 30, with entries 10, 20 and 40 and a list holding 10,
        // entry 20 sets the dot and 40 is skipped.
        for (int i = 0; i < LvF.lvList.Count; i++)
        {
            if (LvF.lvList[i].nID > UnitySingleton<PlayerManager>.Instance.MainPlayer.byLevel)//当前等级不满足，下一个
                continue;
            else if (!UIRechargeMisc.LvFundGetList.Contains(LvF.lvList[i].nID))
            {
                RedTip_LvFund = true;
                break;
            }
        }
        LvF = null;
        return RedTip_LvFund;
    }

    private static bool CheckRedTip_R()
    {
        // This check and the three below share one pattern: false when the function switch is off,
        // otherwise true whenever the matching UIRechargeMisc list has any entry.
        if (!DataManager.AppConfig.FunctionCanUse(21))
            return RedTip_R = false;
        //连续累积充值
        return RedTip_R = UIRechargeMisc.RRebateList.Count > 0;
    }
    /// <summary>
    /// 连续每日达成低档位充值
    /// </summary>
    private static bool CheckRedTip_RD()
    {
        if (!DataManager.AppConfig.FunctionCanUse(22))
            return RedTip_RD = false;
        return RedTip_RD = UIRechargeMisc.RDRebateList.Count > 0;
    }

    private static bool CheckRedTip_C()
    {
        if (!DataManager.AppConfig.FunctionCanUse(23))
            return RedTip_C = false;
        return RedTip_C = UIRechargeMisc.CRebateList.Count > 0;
    }
    /// <summary>
    /// 每日充值返利
    /// </summary>
    private static bool CheckRedTip_CD()
    {
        if (!DataManager.AppConfig.FunctionCanUse(24))
            return RedTip_CD = false;
        return RedTip_CD = UIRechargeMisc.CDRebateList.Count > 0;
    }
}
