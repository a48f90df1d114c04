/// <summary>
/// msgtype of the auction messages (MSGS2C_AUCTION) that OnAuctionMsg switches on, CMD.cs MSG_LOGIC2C_AUCTION_*
/// (the request return, read without a payload, is UPDATE 2).
/// </summary>
public enum AUCTION
{
    SC_AUCTIONADDLIST = 1,
    SC_AUCTIONRETURN = 2,
    SC_AUCTIONCOMPLETE = 3,
    SC_AUCTIONPERSONALLIST = 4,
    SC_AUCTIONLOG = 5,
    SC_AUCTIONRET = 6,
    SC_AUCTIONPERSONALCOUNT = 7,
    SC_AUCTIONREFERLIST = 8,
}
