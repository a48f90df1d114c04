/*
 * Declares five UIWindow subclasses with no members, apart from UIPayCost's empty ClearItem.
 */
using UnityEngine;

public class UIFirstCharge : UIWindow
{
}
public class UIGoodsOnSale : UIWindow
{
}
public class UIMonthyFirstCharge : UIWindow
{
}
public class UIOnRechargeReward : UIWindow
{
}
public class UIPayCost : UIWindow
{
    public void ClearItem()
    {
    }
}
