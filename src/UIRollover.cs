using UnityEngine;

/// <summary>
/// Card-flip recharge activity page of UIRecActives. The handlers keep the latest messages here for the page
/// and raise IsRefreshUI / IsRefreshCardInfo while it is open; CheckRed works out the red tip.
/// </summary>
public class UIRollover : MonoBehaviour
{
    public static MSGS2C_MC__FFZ_GOODS_SHOW showGoodsMsg = null;
    public static MSGS2C_MC__FFZ_CUMU_REWARD rewardMsg = null;
    public static MSGS2C_MC_FFZ_RECEIVE cardsInfoMsg = null;
    public static MSGS2C_MC_FFZ_COUNT cardsNumMsg = null;
    public static bool IsRefreshUI = false;
    public static bool IsRefreshCardInfo = false;
    public static bool HaveRedTip = false;

    /// <summary>
    /// Red when a flip is left, or when a cumulative reward tier is reached (its flip count is at most the
    /// flips made) and not yet taken.
    /// </summary>
    public static void CheckRed()
    {
        HaveRedTip = false;
        if (cardsNumMsg == null)
            return;
        if (cardsNumMsg.nCardNum > 0)
        {
            HaveRedTip = true;
            return;
        }
        if (rewardMsg == null || rewardMsg.data == null)
            return;
        for (int i = 0; i < rewardMsg.data.Length; i++)
        {
            if (rewardMsg.data[i].ucIsGet == 0 && rewardMsg.data[i].nCount <= cardsNumMsg.nCurCount)
            {
                HaveRedTip = true;
                return;
            }
        }
    }
}
