// Stand-in for the game's server: the shops (MSGC2S_SHOPOPEN, MSGC2S_SHOPBUY), buying an item past its time again (MSGC2S_MISC_GOODS_REBUY) and the commerce systems' setup (Setup/commerce.xml).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace ServerStandIn
{
    /// <summary>
    /// Shops. Opening one (21/1 type 28 {shop id}; 0 the bag's own shop, others UIShop's tabs and
    /// the lottery's shop) answers MSGS2C_SHOPOPEN (20/1 type 68) with the goods the server's setup
    /// gives that shop (Setup/commerce.xml; the client ships no table of them). Buying (21/1 type 202
    /// {shop, goods slot, goods index, amount}) takes the price times the amount in the goods' currency
    /// (<see cref="Wallet"/>), puts the goods in the bag (<see cref="Bag.Give"/>) and answers MSGS2C_SHOPBUY (20/1 type 216).
    /// </summary>
    public class Shop : GameSystem
    {
        /// <summary>PLAYER_EXTEND_ID.PEI_PACKET: the bag.</summary>
        private const byte BagContainer = 1;

        private static readonly Lazy<XElement> setup = new Lazy<XElement>(() =>
            XDocument.Load(Path.Combine(AppContext.BaseDirectory, "Setup", "commerce.xml")).Root);

        /// <summary>The commerce setup's elements of that name, in order.</summary>
        public static IEnumerable<XElement> Setup(string name)
        {
            return setup.Value.Elements(name);
        }

        public override IEnumerable<(byte Param, int Type)> Messages
        {
            get
            {
                yield return Of<MSGC2S_SHOPOPEN>();
                yield return Of<MSGC2S_SHOPBUY>();
                yield return Of<MSGC2S_MISC_GOODS_REBUY>();
            }
        }

        public override void Handle(Client c, byte param, byte type, byte[] body)
        {
            if ((param, type) == Of<MSGC2S_SHOPOPEN>())
            {
                int id = MySerializer.Deserialize<MSGC2S_SHOPOPEN>(body).nShopID;
                XElement shop = Find(id);
                MSGS2C_SHOPOPEN open = new MSGS2C_SHOPOPEN();
                open.nShopID = id;
                open.lMainPriceType1 = (byte)Tables.Int(shop, "PriceType1");
                open.lMainPriceType2 = (byte)Tables.Int(shop, "PriceType2");
                open.lDefaultContainer = BagContainer;
                open.stags = Enumerable.Range(0, 5).Select(i => new ShopTag()).ToArray();
                open.goods = shop.Elements("Goods").Select((g, i) => new ShopGoods
                {
                    nTableID = id,
                    lIdx = (byte)i,
                    dwGoodsIndex = (uint)Tables.Int(g, "Goods"),
                    buyNum = (uint)Tables.Int(g, "Count"),
                    lPriceType = (byte)Tables.Int(g, "PriceType"),
                    dwPrice = (uint)Tables.Int(g, "Price"),
                    nNum = -1,
                }).ToArray();
                open.num = open.goods.Length;
                c.Send(open);
                Log.Info(c.Name, "shop " + id + ": " + open.num + " goods");
                return;
            }
            if ((param, type) == Of<MSGC2S_MISC_GOODS_REBUY>())
            {
                Rebuy(c, MySerializer.Deserialize<MSGC2S_MISC_GOODS_REBUY>(body).nGoodID);
                return;
            }
            MSGC2S_SHOPBUY m = MySerializer.Deserialize<MSGC2S_SHOPBUY>(body);
            XElement goods = Find(m.nShopID).Elements("Goods").ElementAtOrDefault(m.ucIdx);
            if (goods == null || Tables.Int(goods, "Goods") != m.dwIdx)
            {
                Log.Info(c.Name, "shop " + m.nShopID + " sells no goods " + m.dwIdx + " at " + m.ucIdx);
                return;
            }
            if (!Buy(c, goods, (int)m.unAmount, Tables.Int(goods, "Price")))
                return;
            c.Send(new MSGS2C_SHOPBUY());
        }

        /// <summary>
        /// Buying again (UIRebuyGood, from the tip of an item past its time, EGAP_ACTUAL_TIMEOUT): the
        /// item's goods row's XFCost gems (as the window asks) take it out of the bag for a new item of
        /// the row's RebuyGIndex goods (its own when 0), with no time limit.
        /// </summary>
        private static void Rebuy(Client c, uint id)
        {
            ItemRecord item = c.Role.Items.FirstOrDefault(i => i.Id == id);
            XElement row = item == null ? null : Bag.Row(c, item.Name);
            ItemAddon end = item?.Addons.FirstOrDefault(a => a.Type == (int)EGOODS_ADDON_PRO.EGAP_ACTUAL_TIMEOUT);
            XElement again = row == null ? null : Bag.RowByIndex(c, Tables.Int(row, "RebuyGIndex") == 0 ? Tables.Int(row, "Index") : Tables.Int(row, "RebuyGIndex"));
            if (end == null || end.Value > Clock.Unix.ToUnixTimeSeconds() || again == null || !Wallet.Pay(c, EMoneyList.EML_GEM, (uint)Tables.Int(row, "XFCost")))
            {
                Log.Info(c.Name, "buy again item " + id + ": not an item past its time or too few gems");
                return;
            }
            Bag.Take(c, item, item.Amount);
            Bag.Give(c, (string)again.Attribute("OrigName"), 1);
            c.Save();
            Log.Info(c.Name, "bought again '" + item.Name + "' for " + Tables.Int(row, "XFCost") + " gems: a new '" + (string)again.Attribute("OrigName") + "'");
        }

        /// <summary>The setup of that shop (an empty one when the setup has none).</summary>
        private static XElement Find(int id)
        {
            return Setup("Shop").FirstOrDefault(s => Tables.Int(s, "Id") == id) ?? new XElement("Shop");
        }

        /// <summary>
        /// Takes price × amount of the goods row's PriceType and gives Count × amount of its Goods;
        /// false (nothing changed) when the role has less money or the bag has no free slot.
        /// </summary>
        public static bool Buy(Client c, XElement goods, int amount, int price)
        {
            EMoneyList currency = (EMoneyList)Tables.Int(goods, "PriceType");
            uint cost = (uint)(price * amount);
            XElement row = Bag.RowByIndex(c, Tables.Int(goods, "Goods"));
            if (row == null || amount <= 0 || Bag.FreePos(c.Role.Items, c.Role.BagSize) < 0 || !Wallet.Pay(c, currency, cost))
            {
                Log.Info(c.Name, "buy " + amount + " x goods " + Tables.Int(goods, "Goods") + " for " + cost + " of " + currency + ": refused (have " + Wallet.Have(c.Role, currency) + ")");
                return false;
            }
            Bag.Give(c, (string)row.Attribute("OrigName"), Tables.Int(goods, "Count") * amount);
            c.Save();
            Log.Info(c.Name, "bought " + amount + " x goods " + Tables.Int(goods, "Goods") + " for " + cost + " of " + currency + ", " + Wallet.Have(c.Role, currency) + " left");
            return true;
        }
    }
}
