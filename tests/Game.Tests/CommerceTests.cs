/*
 * Each fact builds one command script from the window path constants, runs it against the shared
 * Customer world, and checks the dumped text, the server log and the lack of an exception itself,
 * with no shared helper. Most facts pair an action that succeeds with one refused for its cost.
 * The refusal is read from whichever tip the client uses: the plain tip, the missing-goods tip or
 * a hud label.
 */
using Xunit;

/// <summary>Commerce and billing: the game shop, the recharge window, the lottery and the auction house;
/// each main action is stored by the server, and what the player lacks or gets wrong gets the client's tip.</summary>
public class CommerceTests : IClassFixture<CommerceTests.Customer>
{
    /// <summary>Arden with 1000 gold (three rubies at 300, never five), 195 gems (a lottery draw's missing ticket is
    /// 20, never ten draws' 180 after it; a flash-sale ruby 30, never its box at 800), no lottery ticket and three moon
    /// crystals in the bag's first slot to put up for auction, 100 coupons (a prize-wheel draw is 60, never two; a group-buy
    /// share 10 gems; a mall ruby 30 gems; a crystal dial spin 100 gems giving back 50, never the next at 600: at most 190
    /// gems spent, past the day's 10-gem spending tier, never its 200-gem one), and a moon crystal sold at auction before.</summary>
    public class Customer : World
    {
        /// <summary>
        /// The AuctionLog entry is the sale whose 40 gems the auction record's total-price label
        /// shows in the put-up fact.
        /// </summary>
        public Customer() : base(HeroWith("\"Gold\":1000,\"Gem\":195,\"Coupons\":100,"
            + "\"Items\":[{\"Id\":1,\"Pos\":0,\"Name\":\"moon_crystal\",\"Amount\":3}],"
            + "\"AuctionLog\":[{\"GoodsIndex\":20501,\"Count\":1,\"Gems\":40,\"Time\":1765000000}]")) { }
    }

    /// <summary>
    /// Prefix for a click on a top-right bar button; the caller appends the button name and a
    /// newline.
    /// </summary>
    const string TopRight = "call _UIRoot/TopRight/UITopRight/UITRB UITopRight_Btn _OnClick ";
    const string Lottery = "_UIRoot/Center/UILottery";
    const string Shop = "_UIRoot/Center/UIShop";
    const string Recharge = "_UIRoot/Center/UIRechargeSystem";
    const string Product = Recharge + "/UIRecharge/Panel/Grid/Item_goods(Clone)";
    const string Bag = "_UIRoot/Center/UIRolePackage";
    const string Sell = "_UIRoot/Center/UIAuction/UISell";
    /// <summary>
    /// Dumps the confirmation so its question text lands in the output, then accepts it with
    /// ButtonB.
    /// </summary>
    const string Sure = "wait 1\ndump _UIRoot/Center/UIMessageTip\ncall _UIRoot/Center/UIMessageTip UI_Message _OnClick ButtonB\n";
    /// <summary>
    /// Waits for the plain tip and dumps it; facts whose refusal comes as the missing-goods tip
    /// dump UINoGoodTIp instead.
    /// </summary>
    const string Tip = "wait 0.3\ndump _UIRoot/Center/UINormalTip\n";
    const string Sale = "_UIRoot/Center/UISeckilling";
    const string Wheel = "_UIRoot/Center/UIQmKamPo";
    const string GroupBuy = "_UIRoot/Center/UICloudBuy";
    const string RecActives = "_UIRoot/Center/UIRecActives";
    /// <summary>
    /// Row prefix of the spending-tier list: facts append 1 or 2 for the first or second tier.
    /// </summary>
    const string Tier = RecActives + "/UIRecActives/Panel/Item_Recharge";
    const string Mall = "_UIRoot/Center/UIMall";
    const string Activity = "_UIRoot/Center/UIRechargeActivity";
    const string Dial = Activity + "/UICrystalDial";
    readonly Customer world;

    public CommerceTests(Customer world)
    {
        this.world = world;
    }

    [Fact]
    public void TheShopSellsARubyForGold_AndFiveAreTooDear()
    {
        // The ruby is bought once for 300 of the 1000 gold. The second try asks for 5, which costs
        // 1500 gold against the 700 left, so it gets the gold tip.
        string output = world.Run(TopRight + "Btn_Lottery\nwait 1\ncall " + Lottery + " UILottery _OnClick Btn_shop\nwait 1\n"
            + "call " + Shop + " UIShop _OnClick ToggleBuy_1_3\nwait 1\nclick " + Shop + "/Panel/Item_Shop_B_1/ItemShop2\nwait 0.5\n"
            + "call " + Shop + " UIShop _OnClick btn_Buy\n" + Sure + "wait 1\nclick " + Shop + "/Panel/Item_Shop_B_1/ItemShop2\nwait 0.5\n"
            + "type " + Shop + "/ObjShop/Item_UseNum/InputNum 5\ncall " + Shop + " UIShop OnBuyNumChange\n"
            + "call " + Shop + " UIShop _OnClick btn_Buy\n" + Tip
            + "call " + Shop + " UIShop _OnClick btn_Close\ncall " + Lottery + " UILottery Hide\n");

        Assert.Contains("Lab_Tip  [label \"Spend 300Gold on 1 x [55ff55]Ruby[-]?\"]", output);
        Assert.Contains("bought 1 x goods 20101 for 300", world.Game.ServerLog);
        Assert.Contains("Not enough gold.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AProductMakesAnUnpaidOrder_AndASecondClickWaitsForIt()
    {
        // The product is clicked twice, 0.3 seconds apart. The first click places an order that
        // stays unpaid and adds no gems. The second, made while that order is pending, gets the
        // waiting tip, which is dumped 0.1 seconds later.
        string output = world.Run(TopRight + "Btn_Recharge\nwait 1\nclick " + Product + "\nwait 0.3\nclick " + Product + "\nwait 0.1\n"
            + "dump _UIRoot/Center/UINormalTip\ncall " + Recharge + " UIRechargeSyetem Hide\n");

        Assert.Contains("recharge order", world.Game.ServerLog);
        Assert.Contains("unpaid (no gems)", world.Game.ServerLog);
        Assert.Contains("Your order is on its way, please wait.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void ADrawWithoutATicketAsksForGems_AndDraws_NotTenForTooFew()
    {
        // A single draw without a ticket asks to pay 20 gems for it, and accepting draws once. Ten
        // draws are logged as 180 gems lacking, more than the 175 left even if no other fact spent
        // gems, so that confirmation ends in the gems hud.
        string output = world.Run(TopRight + "Btn_Lottery\nwait 1\ncall " + Lottery + " UILottery _OnClick Lottery_Equip_1\n" + Sure
            + "wait 2\ndump " + Lottery + "/UIGoods\ncall " + Lottery + " UILottery _OnClick Btn_CloseUI\n"
            + "call " + Lottery + " UILottery _OnClick Lottery_Equip_10\n" + Sure + "wait 1\ndump _UIRoot/Center/UINormalTip\ncall " + Lottery + " UILottery Hide\n");

        Assert.Contains("Lab_Tip  [label \"Not enough Lottery Ticket: spend 20 gems for the 1 missing?\"]", output);
        Assert.Contains("lottery 101 x1", world.Game.ServerLog);
        Assert.Contains("lottery 101: 0/9 lottery_ticket, 180 gems lacking", world.Game.ServerLog);
        Assert.Contains("sysBase  [hud \"Not enough gems.\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void AnItemIsPutUpForGems_NotForOne()
    {
        // The bag's first item, the three moon crystals, is put up at 1 gem and refused below the
        // minimum of 2. It is then put up at 90 through the auction tip's SendMsg, and the record
        // tab is dumped after.
        string output = world.Run("call _UIRoot/Bottom/UIBottom UIBottom_new _OnClick Btn_Package\nwait 1\n"
            + "click " + Bag + "/UIPackage/ItemsInPackage/Item_Goods1\nwait 0.5\ncall _UIRoot/Center/UIGoodTip UIGoodsTips _OnClick Btn_PM\nwait 1\n"
            + "type " + Sell + "/InputCost 1\ncall " + Sell + " UIAuctionSell _OnClick Btn_Auction\n" + Tip
            + "type " + Sell + "/InputCost 90\ncall " + Sell + " UIAuctionSell _OnClick Btn_Auction\nwait 0.5\n"
            + "call _UIRoot/Center/UIAuction/UITip UIAuctionTip SendMsg\nwait 1\n"
            + "call _UIRoot/Center/UIAuction UIAuction _OnClick Btn_Record\nwait 1\ndump _UIRoot/Center/UIAuction/UIBuy/Panel_Log\n"
            + "call _UIRoot/Center/UIAuction UIAuction _OnClick Btn_Close\ncall " + Bag + " UIRolePackage Hide\n");

        Assert.Contains("The price must be between 2 and 9999999 gems.", output);
        Assert.Contains("x moon_crystal put up for 90 gems", world.Game.ServerLog);
        // The sale record's row: no tax, so its unit price reads the client's text for none.
        Assert.Contains("Label_totalprice  [label \"40\"]", output);
        Assert.Contains("Label_unitprice  [label \"None\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheFlashSaleSellsARubyForGems_NotTheBoxForTooFew()
    {
        // The default ruby is bought before the first row is dumped, so its limit label shows the
        // counts after the purchase, the same as the log. Choosing the second row then tries the
        // 800-gem box.
        string output = world.Run(TopRight + "Btn_Seckilling\nwait 1\ncall " + Sale + " UISeckilling _OnClick btn_Buy\nwait 1\n"
            + "dump " + Sale + "/Panel/Grid/Item_SeckGoods1\ncall " + Sale + " UISeckilling _OnClick Item_SeckGoods2\n"
            + "call " + Sale + " UISeckilling _OnClick btn_Buy\nwait 0.5\ndump _UIRoot/Center/UINoGoodTIp\n"
            + "call _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\ncall " + Sale + " UISeckilling _OnClick btn_Close\n");

        Assert.Contains("flash sale 1: bought 1, 2 left for the role, 49 in the server", world.Game.ServerLog);
        Assert.Contains("LabLimit  [label \"You may buy 2, 49 left on the server\"]", output);
        Assert.Contains("Lab_GTip  [label \"Not enough [5599ff]Gems[-].\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheWheelDrawsAPotionForCoupons_NotASecondForTooFew()
    {
        // The first spin costs 60 of the 100 coupons and wins two potions. The second, with 40
        // coupons left, is confirmed and then refused with the coupons tip.
        string output = world.Run(TopRight + "Btn_LuckyDial\nwait 1\ncall " + Wheel + " UIQmKamPo _OnClick Btn_Start\n" + Sure + "wait 2\n"
            + "dump " + Wheel + "\ncall " + Wheel + " UIQmKamPo _OnClick Btn_Start\n" + Sure + "wait 0.5\ndump _UIRoot/Center/UINoGoodTIp\n"
            + "call _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\ncall " + Wheel + " UIQmKamPo _OnClick Btn_Close\n");

        Assert.Contains("lucky dial draw 1: 2 x goods 10001, luck 25/100", world.Game.ServerLog);
        Assert.Contains("Reduced_value  [label \"25/100\"]", output);
        Assert.Contains("Lab_Log(Clone)  [label \"Arden won [ffffff]Healing Potion[-] x2\"]", output);
        Assert.Contains("Lab_GTip  [label \"Not enough [55ff55]Coupons[-].\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheGroupBuySellsAShareForGems_AndHasNoWinnersYet()
    {
        // The reward list is asked for before any round is drawn and gets the no-round tip. Then
        // one share is bought for 10 gems, and the window is dumped with the role's share count
        // and the buy log.
        string output = world.Run(TopRight + "Btn_CloudBuy\nwait 1\ncall " + GroupBuy + " UICloudBuy ShowRewardList\n" + Tip
            + "call " + GroupBuy + " UICloudBuy TryToBuy\nwait 1\ndump " + GroupBuy + "\ncall " + GroupBuy + " UICloudBuy Hide\n");

        Assert.Contains("group buy share 1 for 10, the role has 1, 2 left in the round", world.Game.ServerLog);
        Assert.Contains("Lab_BuyNum  [label \"Your shares: 1\"]", output);
        Assert.Contains("LabBuyLog  [label \"Arden bought a share\"]", output);
        Assert.Contains("No round has been drawn yet.", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void GemsSpentInTheMallReachTheDaysFirstSpendingTier_NotTheSecond()
    {
        // Tier 1's GoToMall opens the mall, where the 30-gem ruby is bought. The tier tab is
        // reopened so the first row shows its claim button, and both tier rows then send a claim:
        // 30 gems pass tier 1's 10 but not tier 2's 200, so only the first pays out.
        string output = world.Run(TopRight + "Btn_RecActives\nwait 1\ncall " + RecActives + " UIRechargeActive _OnClick DayCost\nwait 1\n"
            + "call " + Tier + "1 Item_RecActive GoToMall\nwait 1\ncall " + Mall + " UIMall _OnClick Item_MallGoods2\n"
            + "call " + Mall + " UIMall _OnClick btn_Buy\nwait 1\ncall " + Mall + " UIMall Hide\nwait 1\n"
            + "call " + RecActives + " UIRechargeActive _OnClick DayCost\nwait 1\ndump " + Tier + "1\n"
            + "call " + Tier + "1 Item_RecActive SendGetMsg\ncall " + Tier + "2 Item_RecActive SendGetMsg\nwait 1\n"
            + "dump " + Tier + "1\ncall " + RecActives + " UIRechargeActive Hide\n");

        Assert.Contains("LabRechargeInfo  [label \"Gems spent today: [96ff00]", output);
        Assert.Contains("Btn_GetReward", output);
        Assert.Contains("Cost milestone 301 (type 1, 10 gems) claimed: 2 x goods 10001, 1 x goods 20002", world.Game.ServerLog);
        // Tier 1's row, dumped after the claim, carries IsGet.
        Assert.Contains("IsGet", output);
        Assert.Contains("Cost milestone 302: none, claimed, not reached or a full bag", world.Game.ServerLog);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheCrystalDialSpinsForGems_NotTheNextForTooFew()
    {
        // The spin is confirmed at 100 gems, and the ten-second wait comes before the dial's
        // result is dumped. After ShowNext, the second TrySendGet asks for 600 gems, beyond the at
        // most 145 left (195 - 100 + 50), so it gets the gems tip.
        string output = world.Run(TopRight + "Btn_RechargeActivity\nwait 1\ncall " + Activity + " UIRechargeActivity _OnClick 3_BtnDial\n"
            + "call " + Dial + " UICrystalDial TrySendGet\n" + Sure + "wait 10\ndump " + Dial + "\ncall " + Dial + " UICrystalDial ShowNext\n"
            + "call " + Dial + " UICrystalDial TrySendGet\nwait 0.5\ndump _UIRoot/Center/UINoGoodTIp\n"
            + "call _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\ncall " + Activity + " UIRechargeActivity Hide\n");

        Assert.Contains("Lab_Tip  [label \"Spend 100 gems for a spin of the crystal dial?\"]", output);
        Assert.Contains("crystal dial spin 1 for 100 gems: slot 1, 50 gems", world.Game.ServerLog);
        Assert.Contains("LabResult  [label \"50\"]", output);
        Assert.Contains("Lab_GTip  [label \"Not enough [5599ff]Gems[-].\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }

    [Fact]
    public void TheLevelFundsRowsBeforeBuyingShowNoClaim()
    {
        // The level fund is not bought, so its reward rows must show neither a claim button nor a
        // claimed mark.
        string output = world.Run(TopRight + "Btn_RechargeActivity\nwait 1\ncall " + Activity + " UIRechargeActivity _OnClick 2_BtnLvFund\nwait 1\n"
            + "dump " + Activity + "/UIMisc/PanelReward\ncall " + Activity + " UIRechargeActivity Hide\n");

        Assert.Contains("Label_Des  [label \"Reach level 10\"]", output);
        Assert.DoesNotContain("btn_Get", output);
        Assert.DoesNotContain("sprIsGet", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}

/// <summary>The VIP card, in its own world: the gems it spends would reach the commerce world's spending tiers.</summary>
public class VipCardTests : IClassFixture<VipCardTests.Buyer>
{
    /// <summary>Arden with 150 gems: never a month card (300), a week card (100).</summary>
    public class Buyer : World
    {
        /// <summary>
        /// With 150 gems, the month card (300) is refused first, then the week card (100) is
        /// bought, leaving 50.
        /// </summary>
        public Buyer() : base(HeroWith("\"Gem\":150")) { }
    }

    readonly Buyer world;

    public VipCardTests(Buyer world)
    {
        this.world = world;
    }

    [Fact]
    public void AMonthCardIsTooDear_AWeekCardIsBoughtForGems()
    {
        const string Vip = "_UIRoot/Center/UIRechargeSystem/UIVip";
        // The month card is picked and refused with the gems tip before the week card is picked
        // and bought; the VIP panel and the top-left badge are dumped after.
        string output = world.Run("call _UIRoot/TopLeft/UITopLeft UITopLeft_New ShowVIP\nwait 1\ncall " + Vip + " UIVipSystem _OnClick BtnCard_2\n"
            + "call " + Vip + " UIVipSystem _OnClick Btn_dredge\nwait 0.5\ndump _UIRoot/Center/UINoGoodTIp\ncall _UIRoot/Center/UINoGoodTIp UINoGoodTip Hide\n"
            + "call " + Vip + " UIVipSystem _OnClick BtnCard_1\ncall " + Vip + " UIVipSystem _OnClick Btn_dredge\nwait 1\n"
            + "dump " + Vip + "/HaveVip\ndump _UIRoot/TopLeft/UITopLeft/Btns/Btn_VIP\ncall _UIRoot/Center/UIRechargeSystem UIRechargeSyetem Hide\n");

        Assert.Contains("VIP card 1 bought: VIP 100", world.Game.ServerLog);
        // The VIP time running (green) and the VIP level on the top-left badge.
        Assert.Contains("LabCountdown  [label \"[55ff55]", output);
        Assert.Contains("LvL  [label \"1\"]", output);
        // The growth lines read vip.xml's GrowUpInfo.
        Assert.Contains("LabGrowUp  [label \"Grows 10 a day\"]", output);
        Assert.Contains("Lab_GTip  [label \"Not enough [5599ff]Gems[-].\"]", output);
        Assert.DoesNotContain("EXCEPTION", output);
    }
}
