/// <summary>
/// Payment channels of a recharge offer (RechargeInfo.RechargeType, 1 by default). Offers above
/// ZhenggPoint (the point cards, type 3 in Item_Recharge) need the ZhengGang money switch.
/// </summary>
public enum RechargeType
{
    ZhenggPoint = 2,
}
