/// <summary>
/// Shop ids sent in MSGC2S_SHOPBUY: 0 is the player's own shop (NetManager.OnShopOpen).
/// </summary>
public enum UIShopType
{
    EMS_MAIN = 0,
}
