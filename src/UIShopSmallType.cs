/// <summary>
/// Goods index within the player's own shop (MSGC2S_SHOPBUY.ucIdx) used by the experience room buy
/// buttons: the first two entries.
/// </summary>
public enum UIShopSmallType
{
    EMS_MAIN = 0,
    EMS_ITEM = 1,
}
