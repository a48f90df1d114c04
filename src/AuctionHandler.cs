/// <summary>
/// Called by UIAuctionTip after the player confirms the buy, sell or withdraw it shows.
/// </summary>
public delegate void AuctionHandler();
