/// <summary>
/// String ids handed to UIManager.TryGoodsTip_Coupon: the not-enough-coupons text of a purchase
/// (UISeckilling, UI_HpPool and MyVip pass 160105).
/// </summary>
public enum DyTip
{
    NullCoupon = 160105,
}
