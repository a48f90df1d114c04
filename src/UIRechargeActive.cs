using UnityEngine;

/// <summary>
/// Recharge-activity window, whose pages are the first-recharge card flip (UIRevelry), the cumulative
/// recharge and cost lists (UIRecActives) and the card-flip activity (UIRollover). The handlers raise
/// bRefreshRed for the open window to redraw its tab red tips; CheckRed works out the window's red tip.
/// </summary>
public class UIRechargeActive : MonoBehaviour
{
    public static bool bRefreshRed = false;
    public static bool HaveRedTip = false;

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
}
