using System;
using UnityEngine;

/// <summary>
/// Recharge-activity window (UI_ID_NAME.UIRecActives, top-right Btn_RecActives), whose pages are the first-recharge
/// card flip (UIRevelry), the cumulative recharge and cost lists (UIRecActives) and the card-flip activity (UIRollover).
/// Its tabs (Toggles/DayCumulative, CumulativeRecharge, DayCost, TotalCost, named after UIRecAcitve_Type) show the
/// lists of the server's PRE_* messages on the UIRecActives page. The handlers raise bRefreshRed for the open window
/// to redraw its tab red tips; CheckRed works out the window's red tip.
/// </summary>
public class UIRechargeActive : UIWindow
{
    public static bool bRefreshRed = false;
    public static bool HaveRedTip = false;

    private bool bInit;
    private UIRecActives uiRecActives;

    /// <summary>
    /// Red when any page is red; raises bRefreshRed so the open window redraws its tabs.
    /// </summary>
    public static void CheckRed()
    {
        UIRollover.CheckRed();
        HaveRedTip = UIRevelry.HaveRevelryRedTip || UIRecActives.HaveRedTip || UIRollover.HaveRedTip || UIFriendRebate.HaveRedTip;
        bRefreshRed = true;
    }

    /// <summary>
    /// Forgets the pages' server data and red tips (on leaving the game, DataManager clears its data).
    /// </summary>
    public static void ClearAllUIData()
    {
        UIRecActives.UIDayCumu = null;
        UIRecActives.UITotalCumu = null;
        UIRecActives.UIDayCost = null;
        UIRecActives.UITotalCost = null;
        UIRollover.showGoodsMsg = null;
        UIRollover.rewardMsg = null;
        UIRollover.cardsInfoMsg = null;
        UIRollover.cardsNumMsg = null;
        UIRollover.HaveRedTip = false;
        HaveRedTip = false;
        bRefreshRed = false;
    }

    private void InitComponent()
    {
        if (bInit)
            return;
        bInit = true;
        uiRecActives = transform.FindChild("UIRecActives").GetComponent<UIRecActives>();
    }

    public override void Show()
    {
        InitComponent();
        uiRecActives.Show(UIRecAcitve_Type.DayCumulative);
        SetRedShow();
        base.Show();
    }

    /// <summary>
    /// Each tab's red tip is its list's (UIRecActives.CheckAllRed's flags).
    /// </summary>
    private void SetRedShow()
    {
        bool[] reds = { UIRecActives.bDayCumuRed, UIRecActives.bTCumuRed, UIRecActives.bDayCostRed, UIRecActives.bTCostRed };
        for (int i = 0; i < reds.Length; i++)
        {
            transform.FindChild("Toggles/" + (UIRecAcitve_Type)(i + 1) + "/sprRedTip").gameObject.SetActive(reds[i]);
        }
    }

    public override void Hide()
    {
        uiRecActives.Hide();
        base.Hide();
    }

    /// <summary>
    /// A tab's name is its UIRecAcitve_Type (the page's lists, 1 to 4); other names are ignored.
    /// </summary>
    public void _OnClick(string btnName)
    {
        UIRecAcitve_Type sType;
        if (Enum.TryParse(btnName, out sType) && sType >= UIRecAcitve_Type.DayCumulative && sType <= UIRecAcitve_Type.TotalCost)
        {
            uiRecActives.Show(sType);
        }
    }

    private void FixedUpdate()
    {
        if (bRefreshRed && bInit)
        {
            bRefreshRed = false;
            SetRedShow();
        }
    }
}
